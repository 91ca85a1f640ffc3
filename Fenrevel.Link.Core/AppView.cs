/*
 * Holds a pane type catalog and a layout built on it. It turns a two-sided default layout into a
 * layout definition. Pane types are registered into the catalog, LoadDefault loads the current
 * Left and Right panes, and Bind connects the layout to an AvalonDock docking manager.
 */
using System.Windows;
using Fenrevel.RennoVex.Wpf;
using Xceed.Wpf.AvalonDock;

namespace Fenrevel.Link.Core
{
    public sealed class AppView
    {
        private readonly PaneTypeCatalog _paneTypes = new PaneTypeCatalog();
        private readonly Layout _layout;

        public DefaultLayout DefaultLayout { get; } = new DefaultLayout();
        
        public AppView() => _layout = new Layout(_paneTypes);

        public void RegisterPaneType(string defaultName, IPaneType paneType) => _paneTypes.Register(paneType);

        /// <summary>
        /// Left and Right are read when this runs, so they must be set beforehand.
        /// </summary>
        public void LoadDefault() => _layout.Load(DefaultLayout.ToLayoutDefinition());

        public void Bind(DockingManager dockingManager) => _layout.Bind(dockingManager);
    }

    public sealed class DefaultLayout
    {
        public IPaneType Left { get; set; }
        public IPaneType Right { get; set; }

        /// <summary>
        /// Both sides get one star unit, so they split the width equally. Each side holds a single
        /// pane inside one tab group.
        /// </summary>
        public LayoutDefinition ToLayoutDefinition() => new LayoutDefinition
        {
            LeftAnchoredWidth = new GridLength(1, GridUnitType.Star),
            RightAnchoredWidth = new GridLength(1, GridUnitType.Star),
            LeftAnchoredPanes =
            {
                new PaneFactoryAnchorableGroup(new PaneFactoryTabGroup(new PaneFactory(Left)))
            },
            RightAnchoredPanes =
            {
                new PaneFactoryAnchorableGroup(new PaneFactoryTabGroup(new PaneFactory(Right)))
            }
        };
    }
}
