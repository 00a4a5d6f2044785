using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Mitero
{
    /// <summary>
    /// DataGrid helpers for the score and pot grids: reaching a cell or a child of it, and moving
    /// the keyboard focus from cell to cell.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Depth-first search that returns the first visual child of type T, or null when none is
        /// found.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }

        /// <summary>
        /// The row at the index. A virtualized row is brought into view first; null when the
        /// index is out of the grid.
        /// </summary>
        public static DataGridRow GetRow(DataGrid grid, int index)
        {
            if (index < 0 || index >= grid.Items.Count)
                return null;

            DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                grid.UpdateLayout();
                grid.ScrollIntoView(grid.Items[index]);
                row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
            }

            return row;
        }

        /// <summary>
        /// The cell at the row and column indexes (the column's index in Columns), or null when the
        /// row cannot be realized.
        /// </summary>
        public static DataGridCell GetCell(DataGrid grid, int row, int column)
        {
            DataGridRow rowContainer = GetRow(grid, row);

            if (rowContainer != null)
            {
                // The presenter is null until the row's template has been applied, so the cell is
                // scrolled into view and searched again.
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    grid.ScrollIntoView(rowContainer, grid.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                if (presenter != null)
                    return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }

            return null;
        }

        /// <summary>
        /// Moves the focus from the score box that has it to the next one: Tab and Right to the
        /// right, then to the first score column of the next row; Left back the same way; Enter and
        /// Down to the row below; Up to the row above. Score columns start at firstColumn; hidden
        /// columns and disabled or read-only boxes are skipped. Nothing moves past the first or the
        /// last row.
        /// </summary>
        public static void SetTabTextboxFocusFromKey(DataGrid grid, Key key, int firstColumn)
        {
            MoveFocusFromKey(grid, key, firstColumn);
        }

        /// <summary>
        /// Same moves over every column of the pot's match grid. A cell without a text box takes
        /// the focus itself.
        /// </summary>
        public static void SetPotTextboxFocusFromKey(DataGrid grid, Key key)
        {
            MoveFocusFromKey(grid, key, 0);
        }

        private static void MoveFocusFromKey(DataGrid grid, Key key, int firstColumn)
        {
            if (grid == null)
                return;

            DataGridCell current = GetVisualParent<DataGridCell>(Keyboard.FocusedElement as DependencyObject);
            DataGridRow currentRow = GetVisualParent<DataGridRow>(current);
            if (current == null || currentRow == null)
                return;

            int row = grid.ItemContainerGenerator.IndexFromContainer(currentRow);
            int column = grid.Columns.IndexOf(current.Column);
            int lastColumn = grid.Columns.Count - 1;
            if (row < 0 || column < 0 || firstColumn > lastColumn)
                return;

            // At most one full pass over the grid, so a grid with no focusable box ends the search.
            for (int tries = grid.Items.Count * grid.Columns.Count; tries > 0; tries--)
            {
                switch (key)
                {
                    case Key.Up:
                        row--;
                        break;
                    case Key.Down:
                    case Key.Enter:
                        row++;
                        break;
                    case Key.Left:
                        column--;
                        if (column < firstColumn)
                        {
                            column = lastColumn;
                            row--;
                        }
                        break;
                    default:
                        column++;
                        if (column > lastColumn)
                        {
                            column = firstColumn;
                            row++;
                        }
                        break;
                }

                if (row < 0 || row >= grid.Items.Count)
                    return;
                if (column < firstColumn || grid.Columns[column].Visibility != Visibility.Visible)
                    continue;

                DataGridCell cell = GetCell(grid, row, column);
                if (cell == null)
                    continue;

                TextBox tb = GetVisualChild<TextBox>(cell);
                if (tb != null)
                {
                    if (!tb.IsEnabled || tb.IsReadOnly)
                        continue;
                    tb.Focus();
                    tb.SelectAll();
                    return;
                }

                if (cell.IsEnabled && cell.Focusable)
                {
                    cell.Focus();
                    return;
                }
            }
        }

        private static T GetVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            while (child != null && !(child is T))
            {
                child = child is Visual ? VisualTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
            }

            return child as T;
        }
    }
}
