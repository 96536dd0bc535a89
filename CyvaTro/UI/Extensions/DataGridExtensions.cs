/*
 * DataGrid helpers that turn row and column indexes into the generated row and cell containers.
 * With virtualization an item can lack a container, so GetRow and GetCell force layout or scroll
 * into view and then retry once. The index-based GetCell resolves the row first and then the cell,
 * and GetSelectedCell walks the selected row's cells looking for focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CyvaTro.UI.Extensions
{
    public static class DataGridExtensions
    {
        public static DataGridRow GetRow(this DataGrid grid, int rowIndex)
        {
            var row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(rowIndex);

            // A null container means the row has not been generated yet; updating layout and
            // scrolling the item into view creates it, but the second lookup can still return
            // null.
            if (row is null)
            {
                grid.UpdateLayout();
                grid.ScrollIntoView(grid.Items[rowIndex]);
                row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }

            return row;
        }

        public static DataGridRow? GetSelectedRow(this DataGrid grid)
        {
            if (grid.SelectedIndex >= 0)
            {
                // There is no scrolling here, so a selected row that is out of view can come back
                // as null.
                return (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(grid.SelectedIndex);
            }
            else
            {
                return null;
            }
        }

        public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int column)
        {
            if (row is null)
            {
                // A null row returns null even though the return type is non-nullable.
                return null!;
            }

            var presenter = GetVisualChild<DataGridCellsPresenter>(row);

            if (presenter is null)
            {
                // Scrolling to both the row and the column realizes the cells presenter when it
                // isn't in the row's visual tree yet.
                grid.ScrollIntoView(row.Item, grid.Columns[column]);
                presenter = GetVisualChild<DataGridCellsPresenter>(row);
            }

            return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
        }

        public static DataGridCell GetCell(this DataGrid grid, int row, int column)
        {
            var rowContainer = grid.GetRow(row);
            return grid.GetCell(rowContainer, column);
        }

        public static DataGridCell? GetSelectedCell(this DataGrid grid)
        {
            var row = grid.GetSelectedRow();
            if (row is not null)
            {
                for (var i = 0; i < grid.Columns.Count; i++)
                {
                    var cell = grid.GetCell(row, i);
                    // Only a cell with keyboard focus counts, so a selected row with no focused
                    // cell returns null.
                    if (cell.IsFocused)
                    {
                        return cell;
                    }
                }
            }
            return null;
        }

        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default;

            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                // Depth-first search: each child is checked and then its subtree before the next
                // sibling, and the first match ends the search.
                child = v as T ?? GetVisualChild<T>(v);
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }
    }
}
