using Fenrevel.Link.Core;
using Fenrevel.Link.Core.Xml;

namespace Fenrevel.RennoVex.IntelliViewLink.ViewModels
{
    /// <summary>
    /// Builds the link view model with the app's Register and View commands.
    /// </summary>
    sealed class LinkViewModelCreator : DeviceViewModelCreator
    {
        readonly DeviceCommands _deviceCommands;
        readonly AppCommands _appCommands;

        public LinkViewModelCreator(DeviceCommands deviceCommands, AppCommands appCommands)
        {
            _deviceCommands = deviceCommands;
            _appCommands = appCommands;
        }

        /// <summary>
        /// The model is cast to Xml.Link, so this creator must only be given link devices; each
        /// link view model gets the Import device command.
        /// </summary>
        public override DeviceViewModel Create(Device model, DeviceViewModel? parent) => new IntelliViewLinkViewModel((Xml.Link)model, _appCommands.Get(AppCommandId.Register), _appCommands.Get(AppCommandId.ViewLicense))
        {
            Commands =
            {
                _deviceCommands.Get(DeviceCommandType.Import)
            }
        };
    }
}
