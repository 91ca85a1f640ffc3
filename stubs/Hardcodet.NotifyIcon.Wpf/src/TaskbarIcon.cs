// Stands in for Hardcodet.NotifyIcon.Wpf's TaskbarIcon (the WPF tray icon), which NuGet here does
// not serve. Only the members the project's code and XAML use; it puts no icon in the tray.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.hardcodet.net/taskbar", "Hardcodet.Wpf.TaskbarNotification")]

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// The tray icon element.
    /// </summary>
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        /// <summary>
        /// The real icon leaves the tray here; this stand-in never put one there.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
