using System.ComponentModel;
using Fenrevel.Link.Core;
using Fenrevel.RennoVex.IntelliViewLink.ViewModels;

namespace Fenrevel.RennoVex.IntelliViewLink.Views
{
    /// <summary>
    /// The configuration window: the device tree and properties panes, and the service state.
    /// Closing it only hides it; the tray icon shows it again.
    /// </summary>
    sealed partial class ConfigurationWindow : IConfigurationWindow
    {
        public ConfigurationWindow(ConfigurationViewModel viewModel, AppView view)
        {
            DataContext = viewModel;
            InitializeComponent();
            view.Bind(DockingManager);
            view.LoadDefault();
            viewModel.Hide += (_, __) => Hide();
        }

        public void ForceShow()
        {
            Show();
            Activate();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
