namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// A kind of pane, known by its ID, that builds panes from string arguments.
    /// </summary>
    public interface IPaneType
    {
        string Id { get; }

        Pane CreatePane(params string[] args);
    }
}
