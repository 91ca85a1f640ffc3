// Stands in for Xceed AvalonDock's LayoutAnchorableFloatingWindowControl
// (Xceed.Wpf.AvalonDock.Controls), the window that shows a floating anchorable model. Only the
// members the project uses; the stand-in DockingManager never creates one.
using System.Windows;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    public class LayoutAnchorableFloatingWindowControl : Window
    {
        internal LayoutAnchorableFloatingWindowControl(LayoutAnchorableFloatingWindow model)
        {
            Model = model;
        }

        public ILayoutElement Model { get; }
    }
}
