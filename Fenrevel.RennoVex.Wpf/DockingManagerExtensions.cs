using System;
using System.Collections.Generic;
using System.Linq;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Layout.Serialization;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Layout operations on a DockingManager, in terms of panes: each content is named by its pane
    /// ID and follows the pane's title and hide cancel.
    /// </summary>
    public static class DockingManagerExtensions
    {
        /// <summary>
        /// Every content in the layout, hidden ones included.
        /// </summary>
        public static IEnumerable<LayoutContent> GetContents(this DockingManager dockingManager)
        {
            return dockingManager.Layout.Descendents().OfType<LayoutContent>();
        }

        /// <summary>
        /// Starts an empty layout.
        /// </summary>
        public static void Clear(this DockingManager dockingManager)
        {
            dockingManager.Layout = new LayoutRoot();
        }

        /// <summary>
        /// Writes the arrangement and the content IDs; the views are not saved.
        /// </summary>
        public static void SaveLayout(this DockingManager dockingManager, string filePath)
        {
            new XmlLayoutSerializer(dockingManager).Serialize(filePath);
        }

        /// <summary>
        /// Replaces the layout with the saved one. createPane turns each saved content ID back
        /// into a pane; a content for which it gives null is left out.
        /// </summary>
        public static void LoadLayout(this DockingManager dockingManager, string filePath, Func<string, Pane> createPane)
        {
            var serializer = new XmlLayoutSerializer(dockingManager);
            serializer.LayoutSerializationCallback += (sender, e) =>
            {
                var pane = createPane(e.Model.ContentId);
                if (pane == null)
                {
                    e.Cancel = true;
                    return;
                }

                Attach((LayoutAnchorable)e.Model, pane.Title, pane.HideCancel);
                e.Content = pane.View;
            };
            serializer.Deserialize(filePath);
        }

        /// <summary>
        /// Adds the view in a pane of its own after the panes already in the layout.
        /// </summary>
        public static LayoutAnchorable Add(this DockingManager dockingManager, object view, IPaneTitle title, IPaneHideCancel hideCancel, string contentId)
        {
            var anchorable = dockingManager.CreateLayoutAnchorable(contentId, title, hideCancel, view);
            var pane = new LayoutAnchorablePane();
            pane.Children.Add(anchorable);
            dockingManager.Layout.RootPanel.Children.Add(pane);
            return anchorable;
        }

        public static LayoutAnchorable CreateLayoutAnchorable(this DockingManager dockingManager, string contentId, IPaneTitle title, IPaneHideCancel hideCancel, object view)
        {
            var anchorable = new LayoutAnchorable { ContentId = contentId, Content = view };
            Attach(anchorable, title, hideCancel);
            return anchorable;
        }

        /// <summary>
        /// The tab shows the title and follows its changes; hiding runs the hide cancel's command
        /// and is cancelled when that gives false.
        /// </summary>
        private static void Attach(LayoutAnchorable anchorable, IPaneTitle title, IPaneHideCancel hideCancel)
        {
            anchorable.Title = title?.Title;
            if (title != null)
            {
                title.PropertyChanged += (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IPaneTitle.Title))
                    {
                        anchorable.Title = title.Title;
                    }
                };
            }

            anchorable.Hiding += (sender, e) => e.Cancel = hideCancel?.Command != null && !hideCancel.Command.Execute();
        }
    }
}
