using System.Windows;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Wpf.Licensing.Views;

namespace Fenrevel.RennoVex.Wpf.Licensing.ViewModels
{
    public sealed class Registration
    {
        private readonly ILicenseServer _licenseServer;


        public Registration(ILicenseServer licenseServer)
        {
            _licenseServer = licenseServer;
        }


        /// <summary>
        /// Shows the registration window modally. Returns true only after a successful
        /// registration, and in that case requests the licence from the server again first.
        /// </summary>
        public bool Register()
        {
            var viewModel = new RegistrationViewModel(_licenseServer, _licenseServer.License);
            var registrationWindow = new RegistrationWindow(viewModel);
            registrationWindow.ShowDialog();
            if (viewModel.HasChanged)
            {
                _licenseServer.RequestLicense();
            }
            return viewModel.HasChanged;
        }
    }
}
