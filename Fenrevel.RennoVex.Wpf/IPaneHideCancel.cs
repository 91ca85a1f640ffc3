using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Runs when the user hides a pane; the pane stays shown when Command gives false. A null
    /// Command lets the pane hide.
    /// </summary>
    public interface IPaneHideCancel
    {
        IPredicateCommand Command { get; }
    }
}
