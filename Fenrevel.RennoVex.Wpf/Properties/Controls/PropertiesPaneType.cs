/*
 * Describes a pane type with the id "properties". Its title and every view it creates come from
 * one shared view model, whatever arguments are passed.
 */
using Fenrevel.RennoVex.Wpf.Properties.ViewModels;

namespace Fenrevel.RennoVex.Wpf.Properties.Controls
{
    public sealed class PropertiesPaneType : PaneType
    {
        private readonly PropertiesPaneViewModel _viewModel;


        public PropertiesPaneType(PropertiesPaneViewModel viewModel)
            : base(id: "properties") =>
            _viewModel = viewModel;

        protected override IPaneTitle GetTitle(string[] args) =>
            _viewModel;

        protected override object CreateView(string[] args) =>
            new PropertiesPane(_viewModel);
    }
}
