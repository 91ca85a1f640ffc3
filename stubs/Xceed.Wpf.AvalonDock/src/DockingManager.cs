// Stands in for Xceed AvalonDock's DockingManager (Extended WPF Toolkit, Xceed.Wpf.AvalonDock),
// which NuGet here does not serve. Only the members the project's code and XAML use: a control
// that holds a layout; it draws no docking UI.
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Controls")]

namespace Xceed.Wpf.AvalonDock
{
    public class DockingManager : Control
    {
        private LayoutRoot _layout = new LayoutRoot();

        /// <summary>
        /// Raised after Layout is replaced.
        /// </summary>
        public event EventHandler LayoutChanged;

        public LayoutRoot Layout
        {
            get => _layout;
            set
            {
                _layout = value;
                LayoutChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object ActiveContent { get; set; }
    }
}
