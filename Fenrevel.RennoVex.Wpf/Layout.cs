/*
 * Describes pane layouts as data and builds or restores them on an AvalonDock DockingManager. A
 * LayoutDefinition lists document pane factories plus left and right anchored groups of tab
 * groups, and Load(LayoutDefinition) clears the manager and creates every pane from those
 * factories. A saved layout is restored from a file: each stored content id is parsed back into a
 * PaneId, and the matching pane type is looked up in the PaneTypeCatalog. Bind must be called
 * before any other member, because each of them uses the bound manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Fenrevel.Core.App;
using Fenrevel.Wpf;
using Fenrevel.Wpf.Displays;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Represents the layout of panes.
    /// </summary>
    public sealed class LayoutDefinition
    {
        /// <summary>
        /// Splited horizontal.
        /// </summary>
        public static LayoutDefinition HorizontalSplit => new LayoutDefinition()
        {
            RightAnchoredWidth = new GridLength(Main.Bounds.Width / 2),
        };

        /// <summary>
        /// Width of the right side anchorable pane group.
        /// </summary>
        public GridLength RightAnchoredWidth { get; set; } = new GridLength(260, GridUnitType.Pixel);

        /// <summary>
        /// Width of the left side anchorable pane group.
        /// </summary>
        public GridLength LeftAnchoredWidth { get; set; } = new GridLength(260, GridUnitType.Pixel);

        /// <summary>
        /// Width of the left center anchorable pane group.
        /// </summary>
        public GridLength LeftCenterAnchoredWidth { get; set; } = new GridLength(260, GridUnitType.Pixel);

        /// <summary>
        /// Panes.
        /// </summary>
        public ICollection<PaneFactory> DocumentPanes { get; } = new List<PaneFactory>();

        /// <summary>
        /// Panes in the left side anchored pane group.
        /// </summary>
        public ICollection<PaneFactoryAnchorableGroup> LeftAnchoredPanes { get; } = new List<PaneFactoryAnchorableGroup>();

        /// <summary>
        /// Panes in the right side anchored pane group.
        /// </summary>
        public ICollection<PaneFactoryAnchorableGroup> RightAnchoredPanes { get; } = new List<PaneFactoryAnchorableGroup>();
    }

    public sealed class Layout : ILayoutController
    {
        /// <summary>
        /// Created the default layout engine implementation.
        /// </summary>
        public Layout(PaneTypeCatalog paneTypeCatalog)
        {
            PaneTypeCatalog = paneTypeCatalog;
        }

        /// <summary>
        /// Gets the docking manager instance.
        /// </summary>
        private DockingManager DockingManager { get; set; }

        private PaneTypeCatalog PaneTypeCatalog { get; }

        public void Bind(DockingManager dockingManager)
        {
            DockingManager = dockingManager;
        }

        public void Save(string filePath)
        {
            DockingManager.SaveLayout(filePath);
        }

        /// <summary>
        /// Returns false if the clear or the load throws. The manager is cleared first, so a
        /// failure does not bring back the previous layout.
        /// </summary>
        public bool Load(string filePath)
        {
            try
            {
                DockingManager.Clear();
                DockingManager.LoadLayout(filePath, idText =>
                {
                    var id = PaneId.FromString(idText);
                    // For an unknown pane type id, Resolve returns null and this callback returns
                    // null instead of a pane. The id is parsed as a full PaneId, so arguments
                    // stored by documents and by Add come back on reload.
                    return PaneTypeCatalog.Resolve(id.PaneTypeId)?.CreatePane(id.Arguments.ToArray());
                });
            }
            catch
            {
                return false;
            }

            return true;
        }

        public void Load(LayoutDefinition layout)
        {
            // Content is created in a fixed order: left anchored groups first, then documents,
            // then right anchored groups.
            DockingManager.Clear();

            foreach (var anchorableGroup in layout.LeftAnchoredPanes)
            {
                CreateAnchoredPaneGroup(anchorableGroup, layout.LeftAnchoredWidth);
            }

            foreach (var paneFactory in layout.DocumentPanes)
            {
                var pane = paneFactory.Create();
                // Documents are keyed by the full PaneId string, which holds the type id and the
                // arguments together.
                DockingManager.Add(pane.View, pane.Title, pane.HideCancel, pane.Id.ToString());
            }

            foreach (var anchorableGroup in layout.RightAnchoredPanes)
            {
                CreateAnchoredPaneGroup(anchorableGroup, layout.RightAnchoredWidth);
            }

            (DockingManager.GetContents().FirstOrDefault(c => c.ContentId.Equals("automation groups", StringComparison.OrdinalIgnoreCase)) as LayoutAnchorable)?.Hide();
        }

        public void Add(Pane pane)
        {
            var paneId = pane.Id.ToString();
            // Content ids are compared case-insensitively. An existing match that is a
            // LayoutAnchorable is reused, while a match of any other type falls through to adding
            // new content.
            if (DockingManager.GetContents().FirstOrDefault(c => c.ContentId.Equals(paneId, StringComparison.OrdinalIgnoreCase)) is LayoutAnchorable anchorable)
            {
                // PaneReopened is raised only when the existing anchorable was hidden. Re-adding a
                // pane that is already showing just shows it and makes it active.
                if (anchorable.Content is IPaneView pv && anchorable.IsHidden)
                {
                    pv.PaneReopened();
                }

                anchorable.Show();
            }
            else
            {
                anchorable = DockingManager.Add(pane.View, pane.Title, pane.HideCancel, pane.Id.ToString());
                if (anchorable.Content is IPaneView pv)
                {
                    // A newly added pane gets PaneOpened instead, so each call notifies the view
                    // of either an open or a reopen, never both.
                    pv.PaneOpened();
                }
            }

            DockingManager.ActiveContent = anchorable;
        }

        private void CreateAnchoredPaneGroup(PaneFactoryAnchorableGroup factoryAnchoredPaneGroup, GridLength dockWidth)
        {
            // Each anchored group becomes one vertical pane group, appended to the root panel with
            // the given dock width. Each tab group inside it becomes one anchorable pane within
            // that group.
            var anchorableGroup = new LayoutAnchorablePaneGroup
            {
                DockWidth = dockWidth,
                Orientation = System.Windows.Controls.Orientation.Vertical,
            };
            DockingManager.Layout.RootPanel.Children.Add(anchorableGroup);

            foreach (PaneFactoryTabGroup anchoredPaneGroup in factoryAnchoredPaneGroup)
            {
                var anchorablePane = new LayoutAnchorablePane();
                anchorableGroup.Children.Add(anchorablePane);

                foreach (var paneFactory in anchoredPaneGroup)
                {
                    var pane = paneFactory.Create();
                    // Anchorables built here get only the pane type id as their content id, not
                    // the full PaneId string that documents and Add use.
                    anchorablePane.Children.Add(DockingManager.CreateLayoutAnchorable(
                        pane.Id?.PaneTypeId,
                        pane.Title,
                        pane.HideCancel,
                        pane.View));
                }
            }
        }
    }
}
