/*
 * Maps pane type ids to pane types, comparing ids ordinally and therefore case-sensitively.
 * Resolve yields null for an id that was never registered.
 */
using System;
using System.Collections.Generic;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class PaneTypeCatalog
    {
        private Dictionary<string, IPaneType> PaneTypes { get; } =
            new Dictionary<string, IPaneType>(StringComparer.Ordinal);

        public IPaneType Register(IPaneType paneType)
        {
            // Registering another type with the same Id goes through AddOrReplace rather than Add.
            PaneTypes.AddOrReplace(paneType.Id, paneType);
            return paneType;
        }

        public IPaneType Resolve(string paneTypeId)
        {
            return PaneTypes.GetValueOrDefault(paneTypeId);
        }
    }
}
