/*
 * Identifies a pane by its type id plus arguments, and converts it to and from a single
 * multi-value string, which is the content id stored in saved layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel.Core.App;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class PaneId
    {
        public PaneId(string paneTypeId, params string[] arguments)
        {
            PaneTypeId = paneTypeId;
            Arguments = arguments ?? System.Array.Empty<string>();
        }

        public string PaneTypeId { get; }
        public IEnumerable<string> Arguments { get; }

        public static PaneId FromString(string id)
        {
            var items = MultiValueString.Create(id).GetValues().ToList();
            // The first value becomes the type id and the remaining values become the arguments,
            // which reverses ToString. A string that yields no values makes items[0] throw.
            return new PaneId(items[0], items.Skip(1).ToArray());
        }

        public override string ToString()
        {
            return (string) MultiValueString.Create(PaneTypeId.ToEnumerable().Concat(Arguments).ToArray());
        }
    }
}
