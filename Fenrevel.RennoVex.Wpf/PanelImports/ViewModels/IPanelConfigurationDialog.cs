using System;
using System.Collections.Generic;
using Fenrevel.RennoVex.Panels;

namespace Fenrevel.RennoVex.PanelImports.ViewModels
{
    /// <summary>
    /// Asks the user for the panels to add.
    /// </summary>
    public interface IPanelConfigurationDialog
    {
        /// <summary>
        /// The panels chosen, empty when the user cancels. panelLimit caps the panels in the
        /// project and the dialog together; limitExceededPrompt runs when an import would pass it.
        /// </summary>
        IEnumerable<PanelConfigurationWrapper> GetConfigurations(int panelLimit, Action limitExceededPrompt);
    }
}
