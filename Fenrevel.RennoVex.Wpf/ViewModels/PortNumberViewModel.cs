/*
 * Validates a port number: 1 through 65535 pass, so 0 or 65536 gives the range error.
 */
namespace Fenrevel.RennoVex.Wpf.ViewModels
{
    public sealed class PortNumberViewModel : PropertyViewModel<int>
    {
        public PortNumberViewModel(int value)
            : base(value, null)
        {
        }

        protected override string GetError(int value) =>
            value < 1 || value > 65535 ? "Enter a port number from 1 to 65535." : null;
    }
}
