using System.ComponentModel;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// The text on a pane's tab; a change of Title is shown on the tab.
    /// </summary>
    public interface IPaneTitle : INotifyPropertyChanged
    {
        string Title { get; }
    }
}
