/*
 * Edits the IP address, user code and serial number of one panel row through validating property
 * view models, and may first fetch the panel's configuration over the network. SaveAsync validates
 * and fetches at most once per IP and user-code pair. Save then writes the values to the row and
 * its configuration and sets IsSaved, and EditEnded is raised; callers read IsSaved to learn
 * whether the edit was accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Fenrevel.Core.App;
using Fenrevel.Localization;
using Fenrevel.RennoVex.Panels;
using Fenrevel.RennoVex.Wpf.Controls;
using Fenrevel.RennoVex.Wpf.ViewModels;
using Fenrevel.Wpf;
using Fenrevel.Wpf.ViewModels;

namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    public sealed class PanelImportEditorViewModel : BindableBase
    {
        private readonly PanelImportViewModel _panel;
        private readonly IPanelConfigurationRetriever _retriever;
        /// <summary>
        /// Keys of IP and user-code pairs already tried over the network; a pair in here is never
        /// fetched again, so a repeated save falls through to requiring a serial number.
        /// </summary>
        private readonly HashSet<string> _tftpAttempts;
        private PanelConfigurationWrapper? _panelConfiguration;
        private bool _isImporting;

        public PanelImportEditorViewModel(IPanelConfigurationRetriever retriever, bool isNew, PanelImportViewModel panel, IReadOnlyCollection<IPanelId> allPanels)
        {
            IsNew = isNew;
            _panel = panel;
            _retriever = retriever;
            _panelConfiguration = _panel.Configuration.Data;
            _tftpAttempts = new HashSet<string>();

            UserCode = new PanelUserCodeViewModel(panel.UserCode);
            // Uniqueness is checked against every other panel's address, excluding this row by
            // reference so an unchanged value does not clash with itself; the serial number below
            // works the same way.
            IPAddress = new IPAddressViewModel(panel.IPAddress, () => allPanels.Where(p => p != panel).Select(p => p.IPAddress!), () => IPAddress.Validate());
            SerialNumber = new PanelSerialNumberViewModel(panel.SerialNumber, () => allPanels.Where(p => p != panel).Select(p => p.SerialNumber!), () => SerialNumber.Validate());

            SaveCommand = new AsyncDelegateCommand(SaveAsync);
        }

        public event EventHandler? EditEnded;

        public PanelUserCodeViewModel UserCode { get; }

        public IPAddressViewModel IPAddress { get; }

        public PanelSerialNumberViewModel SerialNumber { get; }

        public ICommand SaveCommand { get; }

        public bool IsNew { get; }

        public bool HasConfiguration => _panelConfiguration != null;

        public bool IsImporting
        {
            get { return _isImporting; }

            set { SetProperty(ref _isImporting, value); }
        }

        public bool HasAttemptedAnyTftp => _tftpAttempts.Any();

        public bool IsSaved { get; private set; }

        public bool IsValid()
        {
            // Every property is validated first so each one shows its errors, rather than stopping
            // at the first invalid one as All would.
            new IPropertyViewModel[] { IPAddress, UserCode, SerialNumber }.ForEach(p => p.Validate());

            return new IPropertyViewModel[] { IPAddress, UserCode, SerialNumber }.All(p => p.IsValid);
        }

        private async Task SaveAsync()
        {
            if (!IPAddress.Validate() || !UserCode.Validate())
            {
                return;
            }

            var importConfiguration = !HasConfiguration && (IPAddress.HasChanges || UserCode.HasChanges) && !_tftpAttempts.Contains(CreateConnectionKey(IPAddress, UserCode));
            // The serial number is required up front only when no import will supply it.
            if (!importConfiguration && !SerialNumber.Validate())
            {
                return;
            }

            if (importConfiguration)
            {
                // The attempt is recorded before the await, so a failed fetch also counts and the
                // next save asks for the serial number, as the error prompt says.
                _tftpAttempts.Add(CreateConnectionKey(IPAddress, UserCode));
                IsImporting = true;
                var configuration = await _retriever.FromNetworkAsync(UserCode, IPAddress);
                IsImporting = false;
                RaisePropertyChanged(nameof(HasAttemptedAnyTftp));

                if (configuration == null)
                {
                    Prompt.Show(Fenrevel.Localization.Resources.Failed_to_retrieve_the_panel_configuration_file_The_panel_serial_number_is_required_to_add_this_panel, Fenrevel.Localization.Resources.Error);

                    return;
                }

                _panelConfiguration = new PanelConfigurationWrapper(configuration, null, null);
                RaisePropertyChanged(nameof(HasConfiguration));
                SerialNumber.Value = _panelConfiguration.SerialNumber.GetDefaultIfEmpty(SerialNumber.Value);

                if (!SerialNumber.Validate())
                {
                    return;
                }
            }

            Save();
            EditEnded?.Invoke(this, EventArgs.Empty);
        }

        private void Save()
        {
            _panel.IPAddress = IPAddress;
            _panel.SerialNumber = SerialNumber;
            _panel.UserCode = UserCode;

            if (_panelConfiguration != null)
            {
                _panel.Configuration.Data = _panelConfiguration;
                _panel.Configuration.Data.SerialNumber = SerialNumber;
                _panel.Configuration.Data.IPAddress = IPAddress;
                _panel.Configuration.Data.UserCode = UserCode;
            }
            IsSaved = true;
        }

        /// <summary>
        /// The property view models are passed here, and assigned in Save, as strings through their
        /// conversion to string.
        /// </summary>
        private static string CreateConnectionKey(string ip, string userCode)
        {
            return (string)MultiValueString.Create(ip, userCode);
        }
    }
}
