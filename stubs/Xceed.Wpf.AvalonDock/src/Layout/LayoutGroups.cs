// Stands in for Xceed AvalonDock's layout groups (Xceed.Wpf.AvalonDock.Layout): root, panel,
// anchorable pane group and anchorable pane. Only the members the project uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>
    /// An element holding children of type T.
    /// </summary>
    public abstract class LayoutGroup<T> : LayoutElement, ILayoutContainer where T : ILayoutElement
    {
        public ObservableCollection<T> Children { get; } = new ObservableCollection<T>();

        IEnumerable<ILayoutElement> ILayoutContainer.Children => Children.Cast<ILayoutElement>();
    }

    public class LayoutRoot : LayoutElement, ILayoutContainer
    {
        public LayoutPanel RootPanel { get; set; } = new LayoutPanel();

        IEnumerable<ILayoutElement> ILayoutContainer.Children
        {
            get
            {
                if (RootPanel != null)
                {
                    yield return RootPanel;
                }
            }
        }
    }

    public class LayoutPanel : LayoutGroup<ILayoutPanelElement>, ILayoutPanelElement
    {
        public bool IsVisible => Children.Any(c => c.IsVisible);
    }

    public class LayoutAnchorablePaneGroup : LayoutGroup<ILayoutAnchorablePane>, ILayoutAnchorablePane
    {
        public GridLength DockWidth { get; set; } = new GridLength(1, GridUnitType.Star);

        public Orientation Orientation { get; set; }

        public bool IsVisible => Children.Any(c => c.IsVisible);
    }

    /// <summary>
    /// A tab pane of anchorables.
    /// </summary>
    public class LayoutAnchorablePane : LayoutGroup<LayoutAnchorable>, ILayoutAnchorablePane
    {
        public bool IsVisible => Children.Any(c => c.IsVisible);
    }
}
