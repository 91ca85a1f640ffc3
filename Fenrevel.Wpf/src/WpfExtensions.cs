using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Fenrevel
{
    /// <summary>
    /// Extension methods on WPF windows and the application.
    /// </summary>
    public static class WpfExtensions
    {
        /// <summary>
        /// The window a new window should be owned by: the application's active window, else its
        /// main window; only a shown window other than this one qualifies, so the result can be
        /// null.
        /// </summary>
        public static Window GetDefaultOwner(this Window window)
        {
            var shown = Application.Current.Windows.OfType<Window>().Where(w => w != window && w.IsVisible).ToList();
            return shown.FirstOrDefault(w => w.IsActive) ?? shown.FirstOrDefault(w => w == Application.Current.MainWindow);
        }

        /// <summary>
        /// Runs the action on the application's UI thread once the dispatcher is idle; returns at
        /// once.
        /// </summary>
        public static void OnIdle(this Application application, Action action)
        {
            application.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, action);
        }
    }
}
