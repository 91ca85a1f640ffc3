using Fenrevel.RennoVex.PanelImports.ViewModels;

namespace Fenrevel.RennoVex.PanelImports.Views
{
    public sealed partial class PanelImportEditorWindow
    {
        /// <summary>
        /// The window closes when the editor ends the edit after a save.
        /// </summary>
        public PanelImportEditorWindow(PanelImportEditorViewModel viewModel)
        {
            DataContext = viewModel;
            Owner = this.GetDefaultOwner();
            viewModel.EditEnded += (_, __) => DialogResult = true;
            InitializeComponent();
        }
    }
}
