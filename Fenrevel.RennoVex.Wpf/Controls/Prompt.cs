using System.Windows;

namespace Fenrevel.RennoVex.Wpf.Controls
{
    /// <summary>
    /// A message box owned by the active window.
    /// </summary>
    public static class Prompt
    {
        /// <summary>
        /// Shows the message and waits for the answer: true for OK or Yes, false for No. Without
        /// buttons only OK is offered.
        /// </summary>
        public static bool? Show(string message, string caption, PromptButtons buttons = null)
        {
            var result = MessageBox.Show(message, caption, buttons?.IsYesNo == true ? MessageBoxButton.YesNo : MessageBoxButton.OK);
            return result == MessageBoxResult.OK || result == MessageBoxResult.Yes;
        }
    }

    /// <summary>
    /// The buttons a prompt offers.
    /// </summary>
    public sealed class PromptButtons
    {
        private PromptButtons(bool isYesNo) => IsYesNo = isYesNo;

        internal bool IsYesNo { get; }

        public static PromptButtons YesNo() => new PromptButtons(true);
    }
}
