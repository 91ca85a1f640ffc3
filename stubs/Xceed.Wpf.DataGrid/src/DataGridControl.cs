// Stands in for Xceed's DataGridControl (Extended WPF Toolkit, Xceed.Wpf.DataGrid), which NuGet
// here does not serve. Only the members the project's code and XAML use: an items control with a
// column list.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid.Views")]

namespace Xceed.Wpf.DataGrid
{
    public class DataGridControl : ItemsControl
    {
        public ColumnCollection Columns { get; } = new ColumnCollection();
    }

    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
    }

    public abstract class ColumnBase
    {
        public bool Visible { get; set; } = true;
    }
}
