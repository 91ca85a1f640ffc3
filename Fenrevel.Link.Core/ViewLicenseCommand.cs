/*
 * Opens a modal license window for the given license server. Execute does not return until the
 * window closes, because ShowDialog is modal.
 */
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Wpf.Licensing.ViewModels;
using Fenrevel.RennoVex.Wpf.Licensing.Views;
using Fenrevel.Wpf;

namespace Fenrevel.Link.Core
{
    public sealed class ViewLicenseCommand : CommandBase
    {
        private readonly ILicenseServer _server;

        public ViewLicenseCommand(ILicenseServer server) => _server = server;
        
        protected override void Execute() => new LicenseWindow(new LicenseViewModel(_server)).ShowDialog();
    }
}
