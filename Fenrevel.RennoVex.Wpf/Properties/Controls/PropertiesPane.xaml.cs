/*
 * Creates the properties pane view, binding it to the view model passed in before the markup
 * loads.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Fenrevel.RennoVex.Wpf.Properties.ViewModels;

namespace Fenrevel.RennoVex.Wpf.Properties.Controls
{
    internal sealed partial class PropertiesPane
    {
        public PropertiesPane(PropertiesPaneViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
