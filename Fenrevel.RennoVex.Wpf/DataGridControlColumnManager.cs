/*
 * Hides or shows data grid columns according to the grid's current width, each column by its own
 * width threshold. Load applies the thresholds once and then applies them again whenever the grid
 * is resized.
 */
using System.Collections.Generic;
using Xceed.Wpf.DataGrid;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class DataGridControlColumnManager
    {
        private readonly DataGridControl _dataGrid;
        private readonly IReadOnlyCollection<DataGridControlColumnConfiguration> _columnConfigurations;

        public DataGridControlColumnManager(DataGridControl dataGrid, IReadOnlyCollection<DataGridControlColumnConfiguration> columns)
        {
            _columnConfigurations = columns;
            _dataGrid = dataGrid;
        }

        /// <summary>
        /// Calling Load again re-applies the thresholds, and the _isLoaded flag keeps a second
        /// SizeChanged handler from being added.
        /// </summary>
        public void Load()
        {
            UpdateVisibleColumns();

            if (!_isLoaded)
            {
                _dataGrid.SizeChanged += (sender, e) => UpdateVisibleColumns();
            }

            _isLoaded = true;
        }

        private bool _isLoaded;

        private void UpdateVisibleColumns()
        {
            //
            // Only adjust column visibility while the grid itself is visible.
            //

            if (_dataGrid.IsVisible)
            {
                // A column is visible when the grid width reaches its threshold. With
                // MinWidthVisibility 600, a width of 599 hides the column and a width of 600 shows
                // it.
                _columnConfigurations.ForEach(c => _dataGrid.Columns[c.Index].Visible = _dataGrid.ActualWidth >= c.MinWidthVisibility);
            }
        }
    }

    public sealed class DataGridControlColumnConfiguration
    {
        public DataGridControlColumnConfiguration(int index, double minWidthVisibility)
        {
            Index = index;
            MinWidthVisibility = minWidthVisibility;
        }

        public int Index { get; }
        public double MinWidthVisibility { get; }
    }
}
