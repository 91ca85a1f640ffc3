using Fenrevel.RennoVex.PanelImports.ViewModels;

namespace Fenrevel.RennoVex.PanelImports.Views
{
    public sealed partial class PanelNetworkImportWindow
    {
        /// <summary>
        /// The window closes when the import has found panels; closing it stops an import still
        /// running.
        /// </summary>
        public PanelNetworkImportWindow(PanelNetworkImportViewModel viewModel)
        {
            DataContext = viewModel;
            Owner = this.GetDefaultOwner();
            viewModel.Exit += (_, __) => DialogResult = true;
            Closing += (_, __) => viewModel.Cancel();
            InitializeComponent();
        }
    }
}
