using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel.RennoVex.PanelImports.ViewModels;
using Fenrevel.RennoVex.Panels;
using Fenrevel.RennoVex.Wpf;

namespace Fenrevel.RennoVex.PanelImports.Views
{
    /// <summary>
    /// Shows a new import window for each request, so the dialog can be asked again and again.
    /// </summary>
    public sealed class PanelConfigurationDialog : IPanelConfigurationDialog
    {
        private readonly IPanelConfigurationRetriever _retriever;
        private readonly IFileDialog _panelFileSelector;
        private readonly Func<IReadOnlyCollection<IPanelId>> _getPanels;

        /// <summary>
        /// getPanels gives the panels already in the project.
        /// </summary>
        public PanelConfigurationDialog(IPanelConfigurationRetriever retriever, IFileDialog panelFileSelector, Func<IReadOnlyCollection<IPanelId>> getPanels)
        {
            _retriever = retriever;
            _panelFileSelector = panelFileSelector;
            _getPanels = getPanels;
        }

        public IEnumerable<PanelConfigurationWrapper> GetConfigurations(int panelLimit, Action limitExceededPrompt)
        {
            var viewModel = new PanelImportsViewModel(_retriever, _panelFileSelector, _getPanels, panelLimit, limitExceededPrompt);
            if (new PanelImportsWindow(viewModel).ShowDialog() == true)
            {
                return viewModel.Result;
            }

            return Enumerable.Empty<PanelConfigurationWrapper>();
        }
    }
}
