// Stands in for Xceed AvalonDock's LayoutAnchorableFloatingWindow (Xceed.Wpf.AvalonDock.Layout),
// the model of a floating window of anchorables. Only the members the project uses; the stand-in
// DockingManager never floats a pane.
using System.Collections.Generic;
using System.Linq;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutAnchorableFloatingWindow : LayoutElement, ILayoutContainer
    {
        public LayoutAnchorablePaneGroup RootPanel { get; set; }

        public bool IsValid => RootPanel != null;

        /// <summary>
        /// True when exactly one anchorable pane in the window is visible.
        /// </summary>
        public bool IsSinglePane => RootPanel != null && RootPanel.Descendents().OfType<ILayoutAnchorablePane>().Count(p => p.IsVisible) == 1;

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
}
