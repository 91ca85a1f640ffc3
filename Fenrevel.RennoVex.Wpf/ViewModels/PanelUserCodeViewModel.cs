/*
 * Validates a panel user code: any non-blank text passes, and the field is created with no change
 * callback.
 */
namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class PanelUserCodeViewModel : PropertyViewModel<string>
    {
        public PanelUserCodeViewModel(string value)
            : base(value, null)
        {
        }

        protected override string GetError(string value) =>
            value.IsNullOrWhiteSpace() ? "A user code is required." : null;
    }
}
