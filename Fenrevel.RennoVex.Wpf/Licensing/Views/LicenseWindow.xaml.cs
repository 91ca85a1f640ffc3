using Fenrevel.RennoVex.Wpf.Licensing.ViewModels;

namespace Fenrevel.RennoVex.Wpf.Licensing.Views
{
    public sealed partial class LicenseWindow
    {
        /// <summary>
        /// Closing the window stops the view model's refresh timer.
        /// </summary>
        public LicenseWindow(LicenseViewModel viewModel)
        {
            DataContext = viewModel;
            Owner = this.GetDefaultOwner();
            Closed += (_, __) => viewModel.UnloadCommand.Execute(null);
            InitializeComponent();
        }
    }
}
