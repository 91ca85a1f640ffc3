/*
 * Fixed cell panel whose ColumnStretchMinWidth defaults to 0, with a change callback that does
 * nothing and a coercion that returns the value unchanged.
 */
using System.Windows;
using Xceed.Wpf.DataGrid.Views;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class FixedCellPanelWithNoColumnStretchMinWidth : FixedCellPanel
    {
        static FixedCellPanelWithNoColumnStretchMinWidth()
        {
            ColumnStretchMinWidthProperty.OverrideMetadata(typeof(FixedCellPanelWithNoColumnStretchMinWidth),
                new UIPropertyMetadata(0.0, (o, args) => { }, (o, value) => value));
        }
    }
}
