// Stands in for Xceed's FixedCellPanel (Extended WPF Toolkit, Xceed.Wpf.DataGrid.Views), the
// panel that lays out a grid row's cells. Only the members the project uses; it lays the cells
// side by side.
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.DataGrid.Views
{
    public class FixedCellPanel : StackPanel
    {
        public static readonly DependencyProperty ColumnStretchMinWidthProperty = DependencyProperty.Register(
            "ColumnStretchMinWidth",
            typeof(double),
            typeof(FixedCellPanel),
            new UIPropertyMetadata(50.0));

        public FixedCellPanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
