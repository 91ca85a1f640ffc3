/*
 * Hosts the panel import view model in a modal window. The view model's events open the editor and
 * network windows modally and show errors in a prompt. OK closes the window with a true dialog
 * result only when the save succeeds, and dropped files go to DropCommand.
 */
using System.Windows;
using Fenrevel.RennoVex.PanelImports.ViewModels;
using Fenrevel.RennoVex.Wpf.Controls;

namespace Fenrevel.RennoVex.PanelImports.Views
{
    public sealed partial class PanelImportsWindow
    {
        private readonly PanelImportsViewModel _viewModel;

        /// <summary>
        /// The editor and network windows open modally from the view model's events, as it
        /// expects.
        /// </summary>
        public PanelImportsWindow(PanelImportsViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            Owner = this.GetDefaultOwner();
            viewModel.EditPanel += (_, editor) => new PanelImportEditorWindow(editor).ShowDialog();
            viewModel.ImportNetwork += (_, network) => new PanelNetworkImportWindow(network).ShowDialog();
            viewModel.Error += (_, message) => Prompt.Show(message, Fenrevel.Localization.Resources.Error);
            InitializeComponent();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // When SaveCommand gives false, DialogResult stays unset and the window stays open.
            if (_viewModel.SaveCommand.Execute())
            {
                DialogResult = true;
            }
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            // Only a file drop carries a string array, so any other drop, or files DropCommand
            // refuses, are ignored.
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files && _viewModel.DropCommand.CanExecute(files))
            {
                _viewModel.DropCommand.Execute(files);
            }
        }
    }
}
