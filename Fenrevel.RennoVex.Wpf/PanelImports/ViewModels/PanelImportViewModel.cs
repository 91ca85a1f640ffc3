/*
 * Holds the serial number, IP address and user code of one panel awaiting import, raising change
 * notifications, alongside the configuration it came from.
 */
using Fenrevel.RennoVex.Panels;
using Fenrevel.Wpf;

namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    public class PanelImportViewModel : BindableBase, IPanelId
    {
        private string? _serialNumber;
        private string? _ipAddress;
        private string? _userCode;

        public PanelImportViewModel(PanelConfigurationViewModel configuration)
        {
            Configuration = configuration;

            // Values are copied once here, so a null Data leaves all three null, and later changes
            // reach Data only through the editor's Save.
            _serialNumber = configuration.Data?.SerialNumber;
            _ipAddress = configuration.Data?.IPAddress;
            _userCode = configuration.Data?.UserCode;
        }

        public PanelConfigurationViewModel Configuration { get; }

        public string? UserCode
        {
            get { return _userCode; }

            set { SetProperty(ref _userCode, value); }
        }

        public string? IPAddress
        {
            get { return _ipAddress; }

            set { SetProperty(ref _ipAddress, value); }
        }

        public string? SerialNumber
        {
            get { return _serialNumber; }

            set { SetProperty(ref _serialNumber, value); }
        }
    }
}
