/*
 * Behaviour for a floating anchorable window control that keeps the IsOnlyPane flag on the
 * window's model in step with the window's content. The flag is computed on attach and again
 * whenever the model reports an IsSinglePane change, until detach removes the handler.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Interactivity;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class TrackIsOnlyPane : Behavior<LayoutAnchorableFloatingWindowControl>
    {
        protected override void OnAttached()
        {
            SetIsOnlyPane((LayoutAnchorableFloatingWindow) AssociatedObject.Model);
            AssociatedObject.Model.PropertyChanged += OnPanePropertyChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Model.PropertyChanged -= OnPanePropertyChanged;
        }

        private void OnPanePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LayoutAnchorableFloatingWindow.IsSinglePane))
            {
                SetIsOnlyPane((LayoutAnchorableFloatingWindow) AssociatedObject.Model);
            }
        }

        /// <summary>
        /// A null model or an invalid window is skipped and keeps its previous flag.
        /// </summary>
        private static void SetIsOnlyPane(LayoutAnchorableFloatingWindow window)
        {
            if (window != null && window.IsValid)
            {
                bool isOnlyPane = false;

                if (window.IsSinglePane)
                {
                    //
                    // Ensure this is the visible pane.
                    //

                    var pane = window.RootPanel.Descendents().OfType<ILayoutAnchorablePane>()
                            .FirstOrDefault(p => p.IsVisible) as LayoutAnchorablePane;
                    // True only when the first visible anchorable pane is a LayoutAnchorablePane
                    // with exactly one visible child. Two visible tabs, or a pane of another type,
                    // give false.
                    isOnlyPane = (pane != null) && pane.Children.Count(c => c.IsVisible) == 1;
                }

                DockingManagerProperties.SetIsOnlyPane(window, isOnlyPane);
            }
        }
    }
}
