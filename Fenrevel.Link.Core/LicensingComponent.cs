/*
 * On initialization, requests a license and hands the license server to the controller for
 * disposal. If no license is held, it runs registration; if that fails, it shows a message and
 * throws AppProcessExitException. Otherwise it registers the view-license and register commands.
 */
using Fenrevel.Core.App;
using Fenrevel.Licensing;
using Fenrevel.Localization;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Wpf.Controls;
using Fenrevel.RennoVex.Wpf.Licensing.ViewModels;

namespace Fenrevel.Link.Core
{
    public sealed class LicensingComponent : IAppComponent
    {
        private readonly IAppController _app;

        public LicensingComponent(IAppController app) => _app = app;
        
        public LicenseServer Server { get; private set; }
        public bool IsNewlyRegistered { get; private set; }
        
        void IAppComponent.Initialize()
        {
            Server = new LicenseServer(_app.Product);
            SoftwareLicense license = Server.RequestLicense();
            // Disposal is registered before the license check and its possible exit throw.
            _app.OnDispose(Server);
            Registration registration = new Registration(Server);
            if (!license.HasLicense)
            {
                if (!registration.Register())
                {
                    Prompt.Show(Resources.This_software_does_not_have_a_valid_license_Please_contact_your_dealer, _app.ProductProperties.Name);
                    throw new AppProcessExitException();
                }

                // Marks that the license was obtained during this start rather than found already
                // in place.
                IsNewlyRegistered = true;
            }

            _app.Commands.Register(AppCommandId.ViewLicense, new ViewLicenseCommand(Server));
            _app.Commands.Register(AppCommandId.Register, new RegisterCommand(registration));
        }
    }
}
