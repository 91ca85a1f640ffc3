// Stands in for Xceed AvalonDock's layout model (Xceed.Wpf.AvalonDock.Layout): the element and
// container interfaces, the element base and Descendents(). Only the members the project uses.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public interface ILayoutElement : INotifyPropertyChanged
    {
    }

    public interface ILayoutContainer : ILayoutElement
    {
        IEnumerable<ILayoutElement> Children { get; }
    }

    public interface ILayoutPanelElement : ILayoutElement
    {
        bool IsVisible { get; }
    }

    public interface ILayoutAnchorablePane : ILayoutPanelElement
    {
    }

    public abstract class LayoutElement : DependencyObject, ILayoutElement
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public static class LayoutExtensions
    {
        /// <summary>
        /// Every element below this one, depth first; the element itself is not included.
        /// </summary>
        public static IEnumerable<ILayoutElement> Descendents(this ILayoutElement element)
        {
            var container = element as ILayoutContainer;
            if (container == null)
            {
                return Enumerable.Empty<ILayoutElement>();
            }

            return container.Children.SelectMany(c => c.ToEnumerable().Concat(c.Descendents()));
        }

        private static IEnumerable<ILayoutElement> ToEnumerable(this ILayoutElement element)
        {
            yield return element;
        }
    }
}
