/*
 * Builds a loading window that binds to its own header and message text and blocks Alt+Space and
 * Alt+F4, so neither its system menu nor a keyboard close is available.
 */
using System.Windows;
using System.Windows.Input;

namespace Fenrevel.RennoVex.Wpf.Controls
{
    public sealed partial class LoadingWindow
    {
        public LoadingWindow(string header, string loadingMessage)
        {
            Owner = this.GetDefaultOwner();
            Header = header;
            LoadingMessage = loadingMessage;
            // Set before InitializeComponent so markup bindings find these properties at once.
            DataContext = this;
            InitializeComponent();
            KeyDown += OnKeyDown;
        }


        public string Header { get; }

        public string LoadingMessage { get; }


        private static void OnKeyDown(object sender, KeyEventArgs e) =>
            e.Handled = e.Key == Key.System && e.SystemKey.In(Key.Space, Key.F4);
    }
}
