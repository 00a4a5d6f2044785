/*
 * Copies a data grid cell's text to the clipboard, either from a right-click menu or with Ctrl+C,
 * for every DataGridCell and DataGrid in the application once Register has run. Both paths read
 * the cell through FindText, which walks the visual tree depth-first and returns the first
 * non-blank TextBlock text, without entering text boxes or buttons. A right-click builds a
 * one-item ContextMenu whose click copies the text. Ctrl+C on the grid copies the current cell
 * directly. Both paths end in CopyToClipboard, which logs clipboard COM failures instead of
 * throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Mitero.UI.Component
{
    /// <summary>
    /// Copie d'une cellule de grille (clic droit ou Ctrl+C) avec, en UX, un menu contextuel
    /// discret qui annonce le texte copié. Branchement global via les gestionnaires de classe.
    /// </summary>
    public static class DataGridCellCopy
    {
        public static void Register()
        {
            // Class handlers fire for every instance of the type, so no per-grid wiring is needed.
            EventManager.RegisterClassHandler(typeof(DataGridCell), UIElement.MouseRightButtonUpEvent, new MouseButtonEventHandler(Cell_MouseRightButtonUp));
            EventManager.RegisterClassHandler(typeof(DataGrid), UIElement.PreviewKeyDownEvent, new KeyEventHandler(Grid_PreviewKeyDown));
        }

        private const int LongueurMaxLibelle = 40;

        private static void Cell_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // A click that landed inside a text box or button in the cell, or that another handler
            // already took, keeps its normal behaviour.
            if (cell == null || e.Handled || IsInInteractiveControl(e.OriginalSource as DependencyObject, cell))
            {
                return;
            }
            string texte = GetCellText(cell);
            if (String.IsNullOrEmpty(texte))
            {
                return;
            }

            // The header shows at most 40 characters of the text, but the click copies the full
            // text.
            MenuItem item = new MenuItem { Header = "Copier « " + GetShortLabel(texte) + " »" };
            // The lambda captures the text read now, so the click copies exactly what the header
            // announced, even if the cell changes meanwhile.
            item.Click += (s, args) => CopyToClipboard(texte);

            // Menu explicite (et non celui de la grille) pour pouvoir porter le style Mitero.
            ContextMenu menu = new ContextMenu();
            menu.PlacementTarget = cell;
            menu.Placement = PlacementMode.MousePoint;
            // Resolved upward from the cell. If the resource is missing, the cast yields null and
            // the menu keeps its default style.
            menu.Style = cell.TryFindResource("Mitero.ContextMenu") as Style;
            menu.Items.Add(item);
            menu.IsOpen = true;
            // Marking it handled stops the grid's own context menu from also opening for this
            // click.
            e.Handled = true;
        }

        private static void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DataGrid grille = sender as DataGrid;
            // The equality test accepts Ctrl alone, so Ctrl+Shift+C is ignored. A focused text box
            // keeps its native copy.
            if (grille == null || e.Key != Key.C || Keyboard.Modifiers != ModifierKeys.Control || Keyboard.FocusedElement is TextBoxBase)
            {
                return;
            }
            DataGridCellInfo cellule = grille.CurrentCell;
            // GetCellContent may return null for a row that is not realized; the key is then left
            // unhandled and continues to the grid's own handling.
            string texte = cellule.Column != null && cellule.Item != null ? FindText(cellule.Column.GetCellContent(cellule.Item)) : null;
            if (!String.IsNullOrEmpty(texte))
            {
                CopyToClipboard(texte);
                e.Handled = true;
            }
        }

        internal static string GetCellText(DataGridCell cell)
        {
            return FindText(cell);
        }

        /// <summary>
        /// Texte le plus proche sans traverser un contrôle interactif (évite de copier le contenu
        /// d'une zone de texte en édition ou le libellé d'un bouton).
        /// </summary>
        private static string FindText(DependencyObject element)
        {
            // Returning null here skips only this branch; the caller's loop goes on with the next
            // sibling.
            if (element == null || element is TextBoxBase || element is ButtonBase)
            {
                return null;
            }
            if (element is TextBlock block && !String.IsNullOrWhiteSpace(block.Text))
            {
                return block.Text.Trim();
            }
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                string text = FindText(VisualTreeHelper.GetChild(element, i));
                if (text != null)
                {
                    return text;
                }
            }
            return null;
        }

        private static bool IsInInteractiveControl(DependencyObject source, DataGridCell cell)
        {
            // Walks from the clicked element up to the cell. If the source is not inside the cell,
            // the walk reaches the root and returns false.
            for (DependencyObject element = source; element != null && element != (DependencyObject) cell; element = GetParent(element))
            {
                if (element is TextBoxBase || element is ButtonBase)
                {
                    return true;
                }
            }
            return false;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            // The original source can be a non-visual content element, such as a Run inside a
            // TextBlock, which has only a logical parent.
            return element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }

        private static string GetShortLabel(string text)
        {
            // "ab\r\ncd" becomes "ab cd", so the header stays on one line.
            string court = text.Replace("\r", "").Replace('\n', ' ');
            return court.Length <= LongueurMaxLibelle ? court : court.Substring(0, LongueurMaxLibelle) + "…";
        }

        internal static void CopyToClipboard(string text)
        {
            try
            {
                // The second argument keeps the text on the clipboard after the application exits.
                Clipboard.SetDataObject(text, true);
            }
            catch (COMException exception)
            {
                // The clipboard can be held by another process; the failure is logged and the copy
                // is simply lost.
                App.Logger.Error(exception);
            }
        }
    }
}
