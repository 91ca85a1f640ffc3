/*
 * Validates a name field: a null, empty or whitespace-only value gives the required error, and any
 * other passes.
 */
using System;

namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class NameViewModel : PropertyViewModel<string>
    {
        public NameViewModel(string value, Action changed = null)
            : base(value, changed)
        {
        }

        protected override string GetError(string value) =>
            value.IsNullOrWhiteSpace() ? "A name is required." : null;
    }
}
