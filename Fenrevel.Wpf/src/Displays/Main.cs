using System.Windows;

namespace Fenrevel.Wpf.Displays
{
    /// <summary>
    /// The main (primary) display.
    /// </summary>
    public static class Main
    {
        /// <summary>
        /// The primary display's area in device-independent units, from its top-left corner.
        /// </summary>
        public static Rect Bounds => new Rect(0, 0, SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
    }
}
