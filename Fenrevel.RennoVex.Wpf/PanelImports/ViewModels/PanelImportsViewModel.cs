/*
 * Collects the panels to import before they are saved: added one at a time in an editor, fetched
 * as a whole network, or read from configuration files picked in a dialog or dropped. Every
 * addition is checked against a limit that counts the panels from the getPanels delegate plus
 * those in Panels. Panels that fail validation are handed to the EditPanel handler to be fixed or
 * dropped. The add commands disable themselves through CanAdd, which is re-evaluated after each
 * import and removal, and Save turns the list into Result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Fenrevel.Core.Files;
using Fenrevel.Core.Extensions;
using Fenrevel.Localization;
using Fenrevel.Panels.Configuration;
using Fenrevel.RennoVex.Panels;
using Fenrevel.Wpf;
using Fenrevel.RennoVex.Wpf;

namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    public sealed class PanelImportsViewModel : BindableBase
    {
        private readonly IFileDialog _panelFileSelector;
        private readonly IPanelConfigurationRetriever _retriever;
        /// <summary>
        /// Supplies panels that exist outside this list; they count towards the limit and take part
        /// in duplicate checks.
        /// </summary>
        private readonly Func<IReadOnlyCollection<IPanelId>> _getPanels;
        private readonly Action _limitExceededPrompt;
        private readonly int _panelLimit;

        public PanelImportsViewModel(IPanelConfigurationRetriever retriever, IFileDialog panelFileSelector, Func<IReadOnlyCollection<IPanelId>> getPanels, int panelLimit, Action limitExceededPrompt)
        {
            _panelFileSelector = panelFileSelector;
            _retriever = retriever;
            _getPanels = getPanels;
            _panelLimit = panelLimit;
            _limitExceededPrompt = limitExceededPrompt;

            AddSinglePanelCommand = new DelegateCommand(Add, CanAdd);
            AddPanelNetworkCommand = new DelegateCommand(AddPanelNetwork, CanAdd);
            EditCommand = new DelegateCommand<PanelImportViewModel>(Edit);
            BrowseCommand = new AsyncDelegateCommand(BrowseAsync, CanAdd);
            // The dropped file list plays no part in whether a drop is allowed; only the panel
            // limit does.
            DropCommand = new AsyncDelegateCommand<IEnumerable<string>>(DropAsync, _ => CanAdd());
            SaveCommand = new DelegatePredicateCommand(Save);
            RemoveCommand = new DelegateCommand<PanelImportViewModel>(panel =>
            {
                Panels.Remove(panel);
                RaiseCommandChanged();
            });

            // Re-evaluating the add commands after each import lets them disable once the limit is
            // reached.
            ImportCompleted += (_, __) => RaiseCommandChanged();
        }

        public ObservableCollection<PanelImportViewModel> Panels { get; } = new ObservableCollection<PanelImportViewModel>();

        public IEnumerable<PanelConfigurationWrapper> Result { get; private set; } = Enumerable.Empty<PanelConfigurationWrapper>();

        public event EventHandler? ImportCompleted;

        public event EventHandler<PanelImportEditorViewModel>? EditPanel;

        public event EventHandler<PanelNetworkImportViewModel>? ImportNetwork;

        public event EventHandler<string>? Error;

        public ICommand EditCommand { get; }

        public ICommand RemoveCommand { get; }

        public IPredicateCommand SaveCommand { get; }

        public DelegateCommand AddSinglePanelCommand { get; }

        public DelegateCommand AddPanelNetworkCommand { get; }

        public AsyncDelegateCommand BrowseCommand { get; }

        public AsyncDelegateCommand<IEnumerable<string>> DropCommand { get; }

        private bool CanAdd()
        {
            // For example, with a limit of 10, six outside panels and four in the list give 10, so
            // adding is disabled.
            return GetPanelCount() < _panelLimit;
        }

        private void RaiseCommandChanged()
        {
            AddSinglePanelCommand?.RaiseCanExecuteChanged();
            AddPanelNetworkCommand?.RaiseCanExecuteChanged();
            BrowseCommand?.RaiseCanExecuteChanged();
            DropCommand?.RaiseCanExecuteChanged();
        }

        private void Add()
        {
            var panel = new PanelImportViewModel(new PanelConfigurationViewModel());
            var editor = new PanelImportEditorViewModel(_retriever, true, panel, GetPanels());
            // The editor is read right after the event returns, so the handler must finish the
            // edit before returning; the row is kept only if the editor was saved.
            EditPanel?.Invoke(this, editor);

            if (editor.IsSaved)
            {
                Panels.Add(panel);

                ImportCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        private void AddPanelNetwork()
        {
            var viewModel = new PanelNetworkImportViewModel(_retriever);
            ImportNetwork?.Invoke(this, viewModel);

            if (viewModel.IsSaved)
            {
                // A network import is taken whole or not at all: if its panels would exceed the
                // limit, none are added.
                if (!ValidateImportDoesNotExceedPanelLimit(viewModel.Panels.Count))
                {
                    return;
                }

                foreach (var config in viewModel.Panels)
                {
                    var importedPanel = new PanelImportViewModel(new PanelConfigurationViewModel(config, null));
                    // Panels that fail validation and are not saved in the editor are skipped,
                    // while the rest of the network is still added.
                    if (ValidateImportedPanel(importedPanel))
                    {
                        Panels.Add(importedPanel);
                    }
                }

                ImportCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Edit(PanelImportViewModel panel)
        {
            // Editing changes the row in place, so the list count stays the same and no
            // ImportCompleted is raised.
            var editor = new PanelImportEditorViewModel(_retriever, false, panel, GetPanels());
            EditPanel?.Invoke(this, editor);
        }

        private bool Save()
        {
            // The Select is deferred, so Result reflects Panels when it is enumerated, and a row
            // without configuration gets a fresh wrapper, with port 32000 and its serial number as
            // name, on each enumeration.
            Result = Panels.Select(p =>
            {
                var config = p.Configuration.Data;
                if (config == null)
                {
                    config = new PanelConfigurationWrapper()
                    {
                        SerialNumber = p.SerialNumber,
                        IPAddress = p.IPAddress,
                        PortNumber = 32000,
                        UserCode = p.UserCode,
                        Name = p.SerialNumber,
                    };
                }
                return config;
            });

            return true;
        }

        private async Task DropAsync(IEnumerable<string> files)
        {
            // Paths are wrapped and materialised before loading, so the drop list is read once.
            await LoadFilesAsync(files.Select(f => new FilePath(f)).ToList());
        }

        private async Task BrowseAsync()
        {
            await LoadFilesAsync(_panelFileSelector.SelectFiles());
        }

        private async Task LoadFilesAsync(IEnumerable<IFilePath> files)
        {
            var hasImported = false;
            // Only files whose extension is in the dialog's extension list are read, and the
            // filtered list is materialised before any await.
            foreach (var file in files.Where(f => _panelFileSelector.Extensions.Contains(f.Extension)).ToList())
            {
                var container = await _retriever.FromFileAsync(file.FullPath);
                if (container == null)
                {
                    // A file the retriever cannot read is skipped without a message.
                    continue;
                }

                var configurations = new List<PanelConfigurationWrapper>();

                // A container whose single building carries the non-networked name is treated as
                // one panel, so only its first panel is taken and one slot is checked.
                if (container.Buildings.Length == 1 && container.Buildings.First().Name == Fenrevel.Panel.Database.DBFetcher.NonNetworkedBuildingName)
                {
                    if (!ValidateImportDoesNotExceedPanelLimit(1))
                    {
                        // Exceeding the limit ends the whole load, including any files still to
                        // come; panels added from earlier files stay.
                        break;
                    }

                    configurations.Add(new PanelConfigurationWrapper(container.Buildings.First().Panels.First(), null, null));
                }
                else
                {
                    if (!ValidateImportDoesNotExceedPanelLimit(
                            container.Buildings
                            .SelectMany(b => b.Panels)
                            .ToList()
                            .Count))
                    {
                        break;
                    }

                    foreach (var building in container.Buildings)
                    {
                        for (int i = 0; i < building.Panels.Length; i++)
                        {
                            var panel = building.Panels[i];
                            // Each panel's IP address is derived from its network id and the
                            // address entry at the same index, so Addresses must line up with
                            // Panels.
                            var ipAddress = await panel.GetStruct<Fenrevel.Panels.Configuration.PanelFlash.SystemOptions>().NetworkId.GetIPAddressFromNetworkAsync(building.Addresses[i].PanelIndex);

                            configurations.Add(new PanelConfigurationWrapper(panel, null, ipAddress));
                        }
                    }
                }

                // A container that yields no configurations reports the file and ends the load.
                if (configurations.Count == 0)
                {
                    Error?.Invoke(this, Fenrevel.Localization.Resources.The_file_placeholder0_could_not_be_read.FormatCurrentCulture(file.FullPath));
                    break;
                }

                foreach (var configuration in configurations)
                {
                    var panel = new PanelImportViewModel(new PanelConfigurationViewModel(configuration, file.FullPath));
                    if (ValidateImportedPanel(panel))
                    {
                        hasImported = true;
                        Panels.Add(panel);
                    }
                }
            }

            // Raised only when at least one panel was actually added, also when a later file ended
            // the load, so a run where every panel was rejected leaves the commands unchanged.
            if (hasImported)
            {
                ImportCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool ValidateImportedPanel(PanelImportViewModel panel)
        {
            var editor = new PanelImportEditorViewModel(_retriever, true, panel, GetPanels());
            if (!editor.IsValid())
            {
                EditPanel?.Invoke(this, editor);

                // The imported panel is kept only if the user saves it in the editor.
                return editor.IsSaved;
            }

            return true;
        }

        private bool ValidateImportDoesNotExceedPanelLimit(int panelsToAdd)
        {
            // Reaching the limit exactly is allowed: with a limit of 10 and 8 panels, adding 2
            // passes, but adding 3 gives 11 and prompts.
            if (panelsToAdd + GetPanelCount() > _panelLimit)
            {
                _limitExceededPrompt?.Invoke();

                return false;
            }

            return true;
        }

        private int GetPanelCount()
        {
            return _getPanels().Count + Panels.Count;
        }

        private IReadOnlyCollection<IPanelId> GetPanels()
        {
            // A fresh combined snapshot, taken when each editor is created, is what that editor
            // checks uniqueness against.
            return _getPanels().Concat(Panels).ToList();
        }
    }

    /// <summary>
    /// Plain IPanelId holding a serial number and IP address that are set once.
    /// </summary>
    public class PanelId : IPanelId
    {
        public PanelId(string? serialNumber, string? ipAddress)
        {
            SerialNumber = serialNumber;
            IPAddress = ipAddress;
        }

        public string? SerialNumber { get; }

        public string? IPAddress { get; }
    }
}
