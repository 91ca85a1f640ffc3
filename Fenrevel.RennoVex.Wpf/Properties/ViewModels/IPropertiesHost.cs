namespace Fenrevel.RennoVex.Wpf.Properties.ViewModels
{
    /// <summary>
    /// An item whose properties the properties pane shows.
    /// </summary>
    public interface IPropertiesHost
    {
        string Id { get; }

        /// <summary>
        /// The kind of item, shown in the pane's title.
        /// </summary>
        string DataType { get; }

        string DisplayName { get; }

        /// <summary>
        /// Keeps the edits made in the pane; called when the pane moves to another item.
        /// </summary>
        void Save();
    }
}
