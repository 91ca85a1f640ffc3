/*
 * Device command that imports panels through a configuration dialog while keeping within the
 * licensed number of panel connections. When it runs, it takes a limit from the license and counts
 * the panel view models already in the device cache. It opens the dialog only if there is room,
 * and feeds the dialog's result back into the cache through Update.
 */
using System;
using System.Linq;

using Fenrevel.Licensing;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.PanelImports.ViewModels;
using Fenrevel.RennoVex.Wpf.Controls;

using LocalizedResources = Fenrevel.Localization.Resources;

namespace Fenrevel.Link.Core.ViewModels
{
    public sealed class ImportPanelsCommand : DeviceCommand
    {
        private readonly LicenseServer _licenseServer;

        private readonly IPanelConfigurationDialog _dialog;
        private readonly ITrackedConnectionCount<IntelliViewLinkFeatures> _licensedConnection;
        private readonly DeviceViewModelCache _devices;

        public ImportPanelsCommand(
            IPanelConfigurationDialog dialog,
            ITrackedConnectionCount<IntelliViewLinkFeatures> licensedConnection,
            LicenseServer licenseServer,
            DeviceViewModelCache devices)
            : base(LocalizedResources.Add_Panels, DeviceCommandType.Import)
        {
            _dialog = dialog;
            _devices = devices;
            _licensedConnection = licensedConnection;
            _licenseServer = licenseServer;
        }

        protected override void Execute()
        {
            // Without the PanelConnections feature the limit stays at int.MaxValue, so the count
            // check never blocks.
            var limit = int.MaxValue;
            if (_licenseServer.License.HasFeature(IntelliViewLinkFeatures.PanelConnections))
            {
                // A null tracked count becomes 0, which blocks every import; with a count of 5,
                // importing is allowed while fewer than 5 panels exist.
                limit = _licensedConnection.Count ?? 0;
            }

            // Only PanelViewModel entries count, so with a limit of 5 and 4 panels the dialog
            // opens, and at 5 it refuses.
            if (_devices.Where(d => d is PanelViewModel).ToList().Count < limit)
            {
                // The dialog gets the same limit plus a callback it can invoke when a network
                // import would go over it.
                _devices.Update(_dialog.GetConfigurations(limit, () =>
                {
                    Prompt.Show("Cannot import network. Importing this network would exceed your allowed number of panels. Try adding the panels individually.",
                        "IntelliView Link");
                }));
            }
            else
            {
                Prompt.Show("Additional connections are not available for this license. Please verify the license information and contact customer service if necessary.",
                    "IntelliView Link");
            }
        }
    }
}
