using System;
using System.Windows;

namespace Fenrevel.RennoVex.Wpf.Controls
{
    /// <summary>
    /// Asks for one line of text and keeps asking until the text is accepted or the user cancels.
    /// </summary>
    public sealed partial class TextInput
    {
        private readonly Func<string, string> _validate;

        private TextInput(string message, string title, string label, int maxLength, Func<string, string> validate)
        {
            _validate = validate;
            Owner = this.GetDefaultOwner();
            InitializeComponent();
            Title = title;
            MessageText.Text = message;
            LabelText.Text = label;
            InputBox.MaxLength = maxLength;
        }

        /// <summary>
        /// validate gives null to accept the text, otherwise the message shown under it. True when
        /// a text was accepted.
        /// </summary>
        public static bool ShowDialog(string message, string title, string label, int maxLength, Func<string, string> validate)
        {
            return new TextInput(message, title, label, maxLength, validate).ShowDialog() == true;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            ErrorText.Text = _validate(InputBox.Text);
            if (ErrorText.Text.IsNullOrEmpty())
            {
                DialogResult = true;
            }
        }
    }
}
