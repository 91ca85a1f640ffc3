using Xceed.Wpf.AvalonDock;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Builds, saves and restores the panes of a DockingManager.
    /// </summary>
    public interface ILayoutController
    {
        void Bind(DockingManager dockingManager);

        void Save(string filePath);

        bool Load(string filePath);

        void Load(LayoutDefinition layout);

        void Add(Pane pane);
    }
}
