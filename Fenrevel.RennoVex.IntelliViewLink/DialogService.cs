/*
 * Supplies the first-time setup step that Program passes to Startup.Run. It shows the account
 * window only when the link folder has no configuration file yet, and reports whether setup ended
 * with a saved account.
 */
using Fenrevel.Link.Core;
using Fenrevel.RennoVex.Files;
using Fenrevel.RennoVex.IntelliViewLink.ViewModels;
using Fenrevel.RennoVex.IntelliViewLink.Views;
using Fenrevel.RennoVex.Wpf.Controls;

namespace Fenrevel.RennoVex.IntelliViewLink
{
    /// <summary>
    /// First-time setup: a link already written to its configuration file needs no setup.
    /// </summary>
    sealed class DialogService : IDialogService
    {
        readonly ILinkDirectory _directory;

        public DialogService(ILinkDirectory directory) => _directory = directory;

        public bool ConfigureLink()
        {
            if (_directory.ConfigXml.Exists) return true;
            var viewModel = new LinkWindowViewModel(_directory);
            new LinkWindow(viewModel).ShowDialog();
            // ShowDialog blocks until the window closes, so IsSaved is read only after the user
            // has finished with the dialog.
            return viewModel.IsSaved;
        }

        public void PromptCancellation() => Prompt.Show("The link was not configured. IntelliView Link will close.", "IntelliView Link");
    }
}
