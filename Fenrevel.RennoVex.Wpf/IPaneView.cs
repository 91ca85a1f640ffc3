namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// A pane's view that wants to know when Layout.Add shows it.
    /// </summary>
    public interface IPaneView
    {
        /// <summary>
        /// The pane was added to the layout for the first time.
        /// </summary>
        void PaneOpened();

        /// <summary>
        /// The pane was hidden and is shown again.
        /// </summary>
        void PaneReopened();
    }
}
