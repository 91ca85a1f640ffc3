using Fenrevel.RennoVex.IntelliViewLink.ViewModels;
using Fenrevel.RennoVex.Wpf;

namespace Fenrevel.RennoVex.IntelliViewLink.Views
{
    /// <summary>
    /// The device tree: the link and its panels.
    /// </summary>
    sealed partial class LinkTreeControl
    {
        public LinkTreeControl(LinkPaneViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }

    /// <summary>
    /// The pane holding the device tree, docked on the left by default.
    /// </summary>
    sealed class LinkPaneType : PaneType
    {
        readonly LinkPaneViewModel _viewModel;

        public LinkPaneType(LinkPaneViewModel viewModel) : base("Devices") => _viewModel = viewModel;

        protected override object CreateView(string[] args) => new LinkTreeControl(_viewModel);
    }
}
