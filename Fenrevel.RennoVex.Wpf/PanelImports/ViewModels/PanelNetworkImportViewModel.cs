/*
 * Fetches every panel of one panel network using the entered user code and network number, and
 * builds a configuration wrapper for each panel with an IP address derived from the network number
 * and the panel's index. SaveAsync marks the import as saved and raises Exit only when at least
 * one panel came back; otherwise it shows an error and returns. Callers read IsSaved and Panels
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Fenrevel.Localization;
using Fenrevel.RennoVex.Panels;
using Fenrevel.RennoVex.Wpf.Controls;
using Fenrevel.RennoVex.Wpf.ViewModels;
using Fenrevel.Wpf;
using Fenrevel.RennoVex.Wpf;

namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    public sealed class PanelNetworkImportViewModel : BindableBase
    {
        private readonly IPanelConfigurationRetriever _retriever;
        private bool _isImporting;
        /// <summary>
        /// Kept from the running import so Cancel can stop it.
        /// </summary>
        private INetworkFeedbackExtended? _feedback;

        public PanelNetworkImportViewModel(IPanelConfigurationRetriever retriever)
        {
            _retriever = retriever;

            UserCode = new PanelUserCodeViewModel(string.Empty);
            SaveCommand = new AsyncDelegateCommand(SaveAsync);
        }

        public event EventHandler? Exit;

        public ICommand SaveCommand { get; }

        public PanelUserCodeViewModel UserCode { get; }

        public int NetworkNumber { get; set; }

        public bool IsSaved { get; private set; }

        public bool IsImporting
        {
            get { return _isImporting; }

            set { SetProperty(ref _isImporting, value); }
        }

        public ICollection<PanelConfigurationWrapper> Panels { get; } = new List<PanelConfigurationWrapper>();

        public void Cancel()
        {
            // Outside an import there is nothing to cancel, so the call does nothing.
            if (IsImporting)
            {
                _feedback?.Cancel();
                IsImporting = false;
            }
        }

        private async Task SaveAsync()
        {
            if (!UserCode.Validate())
            {
                return;
            }

            IsImporting = true;
            _feedback = new NetworkFeedback(NetworkNumber);
            var container = await _retriever.FromNetworkAsync(_feedback, UserCode, null);
            // A null container is treated as no buildings, which ends in the error prompt below.
            var buildings = container?.Buildings ?? Array.Empty<Fenrevel.Panel.Database.BuildingData>();
            foreach (var building in buildings)
            {
                for (int i = 0; i < building.Panels.Length; i++)
                {
                    // Addresses is indexed in step with Panels, so each panel's entry must sit at
                    // the same position.
                    var ipAddress = await NetworkNumber.GetIPAddressFromNetworkAsync(building.Addresses[i].PanelIndex);
                    Panels.Add(new PanelConfigurationWrapper(building.Panels[i], UserCode, ipAddress));
                }
            }

            IsImporting = false;

            if (Panels.Count < 1)
            {
                Prompt.Show("Failed retrieving panel network.", Fenrevel.Localization.Resources.Error);
                return;
            }

            IsSaved = true;
            Exit?.Invoke(this, EventArgs.Empty);
        }
    }
}
