/*
 * Validates a password field: only null or empty is rejected, so a whitespace-only password counts
 * as given.
 */
using System;

namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class PasswordViewModel : PropertyViewModel<string>
    {
        public PasswordViewModel(string value, Action changed = null)
            : base(value, changed)
        {
        }

        protected override string GetError(string value) =>
            value.IsNullOrEmpty() ? "A password is required." : null;
    }
}
