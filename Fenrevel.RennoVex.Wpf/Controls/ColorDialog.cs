/*
 * Gives WPF code one shared Windows Forms color picker, converting colors by copying their alpha,
 * red, green and blue channels.
 */
using System.Drawing;
using System.Windows.Forms;
using WinColor = System.Windows.Media.Color;

namespace Fenrevel.RennoVex.Wpf.Controls
{
    public static class ColorDialog
    {
        /// <summary>
        /// Shared across calls, so each opening starts from the last color that was set or picked.
        /// </summary>
        private static readonly System.Windows.Forms.ColorDialog _dialog = new System.Windows.Forms.ColorDialog();


        public static WinColor Color
        {
            get => WinColor.FromArgb(_dialog.Color.A, _dialog.Color.R, _dialog.Color.G, _dialog.Color.B);
            set => _dialog.Color = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
        }


        public static bool ShowDialog() => _dialog.ShowDialog() == DialogResult.OK;
    }
}
