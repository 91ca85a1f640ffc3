using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock;

namespace Fenrevel.RennoVex.Wpf.Behaviors
{
    /// <summary>
    /// Keeps the user from resizing the docking manager's panes: a press on one of the layout's
    /// own splitters is swallowed, while thumbs inside the panes' views keep working.
    /// </summary>
    public sealed class ResizeLayoutLock : Behavior<DockingManager>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Walks up from the pressed element to the manager; the press is a splitter's when a
        /// thumb lies on that way and no pane view does.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var views = AssociatedObject.GetContents().Select(c => c.Content).ToList();
            var onThumb = false;
            for (var element = e.OriginalSource as DependencyObject; element != null && element != AssociatedObject; element = GetParent(element))
            {
                if (views.Contains(element))
                {
                    return;
                }

                onThumb |= element is Thumb;
            }

            e.Handled = onThumb;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            return element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
    }
}
