/*
 * Lets the user enter match results for one tableau: a left grid lists its levels and a right grid
 * lists the matches of the selected level, with up to seven set-score text boxes per row. Opened
 * creates the two collections and defers FillComponents to the dispatcher; FillComponents fills
 * the levels, selects the first and calls Changeniveau, which loads that level's rows through
 * divisionService. Edits mark rows Modified, HasPendingChanges counts them, and Save sends the
 * selected level and all its rows to divisionService.SaveSaisieniveau. The set-box handlers move
 * focus, colour undecided rows and blank surplus sets, finding cells by walking the visual tree.
 * Currentniveau, ListtableaupartieBean and LastStrManche are shared by all these handlers.
 */
using QuadaVan.Commons;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.UI.Component;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Res = Mitero.Properties.MiteroRes;

namespace Mitero.Gestiondivision
{
    public partial class SaisietableauForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Set k (1-based) sits in grid column NUM_COL_START_SETS + k - 1, so a 5-set division uses
        /// columns 9 to 13 and a 7-set division uses columns 9 to 15.
        /// </summary>
        private const int NUM_COL_START_SETS = 9;  // index of first set (manche) column

        /// <summary>
        /// Supplies the levels (niveaux) and the division settings (set count, set-entry flag) that
        /// drive loading and colouring. It is read here but never assigned, so it must be set
        /// before the deferred FillComponents runs.
        /// </summary>
        public QuadaVan.Models.tableau tableau { get; set; }
        /// <summary>
        /// Bound to DataGridniveau. Index 0 holds the highest NIV_ID because FillComponents adds
        /// levels in descending ID order, and Changeniveau relies on that when it tests First().
        /// </summary>
        public ObservableCollection<niveauBean> ListniveauBean { get; set; }
        /// <summary>
        /// Bound to DataGridResult and holds only the rows of Currentniveau. Each Changeniveau
        /// clears and refills it.
        /// </summary>
        public ObservableCollection<tableaupartieBean> ListtableaupartieBean { get; set; }

        /// <summary>
        /// Overrides HasPendingChanges. Null means "count Modified rows", and false means "report
        /// no changes". OnClosing sets false when it lets the form close without saving, and Shown
        /// puts it back to null.
        /// </summary>
        private bool? _forcePendingChange;

        /// <summary>
        /// The level whose rows are displayed. Save and Print both work on it, which is why the
        /// level-selection handler saves before replacing it.
        /// </summary>
        private niveauBean Currentniveau { get; set; }
        /// <summary>
        /// Value of the last set field (Strmanche7 for 7-set divisions, Strmanche5 otherwise),
        /// stored at the end of each TextBoxmanche_TextChanged. The next call compares it with the
        /// current value to tell whether the box being typed in is the last set.
        /// </summary>
        private string LastStrManche { get; set; }

        public SaisietableauForm()
        {
            InitializeComponent();
        }

        #region save and load neeeded
        /// <summary>
        /// Reloads the rows of Currentniveau sorted by Ordrepartie and auto-awards wins against an
        /// absent player on the first listed level. It then greys out the boxes of unused sets,
        /// hides their columns, calls Veriftableau, rewires the badge handlers and refreshes the
        /// badges. The cursor shows Wait from the start to the end of this work.
        /// </summary>
        private void Changeniveau()
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            // The list is cleared first, so a failed or empty fetch leaves the grid empty instead
            // of still showing the previous level's rows.
            ListtableaupartieBean.Clear();

            var wd = divisionService.GettableaupartieBeanOfniveauBean(DbContext, Currentniveau);
            if (wd.IsOk)
            {
                var result = wd.Data;
                if (result.Count() > 0)
                {
                    foreach (var tableaupartie in result.OrderBy(tab => tab.Ordrepartie))
                    {
                        ListtableaupartieBean.Add(tableaupartie);
                        // isLastNiv is true only when the current level is ListniveauBean.First(),
                        // the highest NIV_ID, so automatic wins are applied on that level alone.
                        bool isLastNiv = false;
                        long firstNiv = ListniveauBean.First().ID;
                        if (Currentniveau.ID == firstNiv) isLastNiv = true;
                        // Absent player: the opponent wins
                        if (!tableaupartie.Isjoueur1Win && !tableaupartie.Isjoueur2Win && isLastNiv)
                        {
                            // A win is set only when exactly one side is the absent placeholder;
                            // if both sides are absent, neither branch runs and the match stays
                            // undecided. Setting Modified makes HasPendingChanges true, so these
                            // automatic wins are offered for saving on close or on a level change.
                            if (tableaupartie.inscription1.ID == Constant.INSC_ABSENT_ID && tableaupartie.inscription2.ID != Constant.INSC_ABSENT_ID && !tableaupartie.Isjoueur2Win)
                            {
                                tableaupartie.Isjoueur2Win = true;
                                tableaupartie.BeanState = BeanState.Modified;
                            }
                            else if (tableaupartie.inscription2.ID == Constant.INSC_ABSENT_ID && tableaupartie.inscription1.ID != Constant.INSC_ABSENT_ID && !tableaupartie.Isjoueur1Win)
                            {
                                tableaupartie.Isjoueur1Win = true;
                                tableaupartie.BeanState = BeanState.Modified;
                            }
                        }
                        // Every loaded row gets HasNotAbsent = true, whatever the outcome of the
                        // absent check above.
                        tableaupartie.HasNotAbsent = true;
                    }
                }
                else
                {
                    MessageBox.Show(Res.Error_tableau_partie_Not_Found, Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(Res.Error_tableau_partie_Not_Found);
                }
            }
            else
            {
                MessageBox.Show(wd.ErrorMessage, Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(wd.ErrorMessage);
            }

            // Disable unrequested set columns
            if (tableau.tour.division.DIV_NB_MANCHE_TAB < 7)
            {
                // An exception from any cell lookup ends the whole greying loop and is swallowed,
                // so any rows after that point keep their normal background.
                try
                {
                    for (int row = 0; row < ListtableaupartieBean.Count; row++)
                    {
                        // With DIV_NB_MANCHE_TAB = 5, m takes the values 5 and 6, which greys
                        // columns 14 and 15 (sets 6 and 7) on every row.
                        for (int m = tableau.tour.division.DIV_NB_MANCHE_TAB; m < 7; m++)
                        {
                            var tbMKO = GetVisualChild<TextBox>(GetCell(row, NUM_COL_START_SETS + m));
                            tbMKO.Background = System.Windows.Media.Brushes.DarkGray;
                            tbMKO.IsEnabled = false;
                        }
                    }
                }
                catch { }
            }

            // The same unused sets are then collapsed by header number, so the greyed cells are
            // also hidden.
            ShowMancheColumns(tableau.tour.division.DIV_NB_MANCHE_TAB);
            QuadaVan.Services.divisionService.Veriftableau(DbContext, tableau);

            // Update badge whenever any row's win/nj/absent state changes
            foreach (var vm in ListtableaupartieBean)
            {
                // Removing before adding keeps a single subscription per bean, even when a bean
                // was already subscribed by an earlier load.
                vm.PropertyChanged -= TableaupartieBean_PropertyChanged_Badge;
                vm.PropertyChanged += TableaupartieBean_PropertyChanged_Badge;
            }
            RefreshNiveauBadges();

            Application.Current.MainWindow.Cursor = Cursors.Arrow;
        }

        // Updates each niveau badge with the number of parties already entered
        private void RefreshNiveauBadges()
        {
            try
            {
                // Returns without doing anything when the "NiveauBadges" resource is not a
                // ProgressBadgeLookupConverter or tableau is null. Any exception during the update
                // is logged instead of thrown.
                if (!(TryFindResource("NiveauBadges") is ProgressBadgeLookupConverter lookup) || tableau == null) return;
                foreach (var niv in tableau.niveaux)
                {
                    int total, saisis;
                    // The selected level is counted from the live beans, so unsaved edits show at
                    // once; other levels are counted from saved partie flags equal to 1. For
                    // example, 8 rows with 3 winners flagged and 1 not played give Set(4, 8).
                    if (Currentniveau != null && niv.NIV_ID == Currentniveau.ID)
                    {
                        total = ListtableaupartieBean.Count;
                        saisis = ListtableaupartieBean.Count(b => b.Isjoueur1Win || b.Isjoueur2Win || b.BlPartieNJ);
                    }
                    else
                    {
                        total = niv.tableau_parties.Count;
                        saisis = niv.tableau_parties.Count(tp => tp.partie != null && (tp.partie.PARTI_BL_GAGNE1 == 1 || tp.partie.PARTI_BL_GAGNE2 == 1 || tp.partie.PARTI_BL_NONJOUEE == 1));
                    }
                    lookup.Get(niv.NIV_ID).Set(saisis, total);
                }
            }
            catch (Exception e) { App.Logger.Error(e); }
        }

        private void TableaupartieBean_PropertyChanged_Badge(object sender, PropertyChangedEventArgs e)
        {
            // Only these three properties change the count, so other property notifications do not
            // trigger a recount.
            if (e.PropertyName == "Isjoueur1Win" || e.PropertyName == "Isjoueur2Win" || e.PropertyName == "BlPartieNJ")
                RefreshNiveauBadges();
        }
        /// <summary>
        /// Changes only the columns whose header parses as a number from 1 to 7 and leaves all
        /// other columns alone. With nbManches = 5, headers "1" to "5" become Visible and "6" and
        /// "7" become Collapsed. Layout is forced only when at least one visibility actually
        /// changed.
        /// </summary>
        private void ShowMancheColumns(int nbManches)
        {
            bool changed = false;
            foreach (var col in DataGridResult.Columns)
            {
                if (int.TryParse(col.Header as string, out int n) && n >= 1 && n <= 7)
                {
                    Visibility vis = (n <= nbManches) ? Visibility.Visible : Visibility.Collapsed;
                    if (col.Visibility != vis)
                    {
                        col.Visibility = vis;
                        changed = true;
                    }
                }
            }

            if (changed)
                DataGridResult.UpdateLayout();
        }

        /// <summary>
        /// Depth-first search in child order that fully searches each child's subtree before moving
        /// to the next sibling and returns the first match of type T. The parent itself is never
        /// returned, and default(T) (null) comes back when nothing matches.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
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
        /// Finds the row container, then its DataGridCellsPresenter, then the cell container at the
        /// column index. Returns null when no row container is found. If the presenter is still
        /// null after scrolling, the final line throws, which is why every caller wraps GetCell in
        /// try/catch.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            var rowContainer = GetRow(row);
            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    /* if the row has been virtualized away, call its ScrollIntoView() method 
                     * to re-generate it and pull it into view */
                    DataGridResult.ScrollIntoView(rowContainer, DataGridResult.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }
            return null;
        }

        /// <summary>
        /// Returns the container of the row at this index. When none exists, it forces a layout
        /// pass, scrolls the item into view and tries once more, so the result can still be null.
        /// An index outside Items (for example -1) throws from Items[index].
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)DataGridResult.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                /* may be virtualized, bring into view and try again */
                DataGridResult.UpdateLayout();
                DataGridResult.ScrollIntoView(DataGridResult.Items[index]);
                row = (DataGridRow)DataGridResult.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// Looks for the first Modified row with an error text. A string of five newlines counts as
        /// no error. When an error is found, it is logged and returned and nothing is saved.
        /// Otherwise every row of the level, not just the Modified ones, goes to SaveSaisieniveau,
        /// and a service failure is logged and returned as GENERIC_ERROR. The cursor goes back to
        /// Arrow on both paths.
        /// </summary>
        public WorkDoneNoData Save()
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            string Error = "";

            //Check if there are errors
            foreach (tableaupartieBean tableaupartiebean in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.Modified))
            {
                if (!string.IsNullOrEmpty(tableaupartiebean.Error) && tableaupartiebean.Error != "\n\n\n\n\n")
                {
                    Error = tableaupartiebean.Error;
                    App.Logger.Error(tableaupartiebean.Error);
                    break;
                }
            }

            if (string.IsNullOrEmpty(Error) || Error == "") //Saving if there are no errors
            {
                var wd = divisionService.SaveSaisieniveau(DbContext, tableau, Currentniveau, ListtableaupartieBean);
                WorkDoneNoData wdResult;
                if (wd.IsOk)
                {
                    wdResult = WorkDoneNoData.OK;
                }
                else
                {
                    wdResult = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, wd.ErrorMessage);
                    App.Logger.Error(wd.ErrorMessage);
                }
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
                return wdResult;
            }
            else
            {
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, Error);
            }
        }

        #endregion //save and load needed

        #region IFicheTemplateControl interface implementation
        public string GetTitle()
        {
            return null;
        }

        /// <summary>
        /// Creates the collections right away, so HasPendingChanges and the handlers have lists to
        /// read. FillComponents is queued at Render priority and runs after Opened returns.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            BeanKey = beanKey;

            ListniveauBean = new ObservableCollection<niveauBean>();
            ListtableaupartieBean = new ObservableCollection<tableaupartieBean>();

            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
            {
                FillComponents();
            }));
        }

        public void Shown()
        {
            // Drops any override left by a previous close attempt, so pending changes are again
            // taken from the Modified rows.
            _forcePendingChange = null;
        }

        /// <summary>
        /// Returning false keeps the form open. With pending changes, Cancel keeps it open, Yes
        /// closes only if Save succeeds (otherwise the error is shown and the form stays), and No
        /// falls through. The No path and the no-changes path set the override to false before
        /// returning true.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                MessageBoxResult result = MessageBox.Show(Res.Form_Modified, Res.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                if (result == MessageBoxResult.Yes)
                {
                    WorkDoneNoData wd = Save();
                    if (wd.IsOk)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(wd.ErrorMessage, Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }
            _forcePendingChange = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            // An override set by OnClosing takes precedence. Otherwise the result is true when at
            // least one displayed row is Modified; rows of other levels are not in the list and so
            // are not counted.
            if (_forcePendingChange != null)
                return _forcePendingChange.Value;
            bool BlReturn = false;
            int wNbmodif = ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.Modified).Count();
            if (wNbmodif > 0)
            {
                BlReturn = true;
            }
            return BlReturn;
        }

        public WorkDoneNoData IsValid()
        {
            // Always reports valid. Row errors are checked in Save instead.
            return WorkDoneNoData.OK;
        }

        public void Refresh()
        {
            // The context is refreshed first, so the deferred Changeniveau reloads Currentniveau
            // with fresh data.
            QuadaVan.ContextManager.RefreshContext(DbContext);

            Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                Changeniveau();
            }));
        }

        #endregion

        public void FillComponents()
        {
            // Needs tableau, its tour.division and its niveaux. The set-entry label is shown only
            // when DIV_BL_SAISIE_MANCHE equals 1.
            LblShowSaisieManche.Visibility = tableau.tour.division.DIV_BL_SAISIE_MANCHE == 1 ? Visibility.Visible : Visibility.Collapsed;
            // The grids are bound before the levels are added, so each addition appears through
            // the ObservableCollection notifications.
            DataGridniveau.ItemsSource = ListniveauBean;
            DataGridResult.ItemsSource = ListtableaupartieBean;
            foreach (var niv in tableau.niveaux.OrderByDescending(niv => niv.NIV_ID))
            {
                ListniveauBean.Add(divisionService.GetniveauBeanFromniveau(niv));
            }
            if (ListniveauBean.Count > 0)
            {
                // Setting SelectedIndex can raise DataGridniveau_SelectionChanged, which queues
                // its own Changeniveau. Currentniveau is assigned directly so that the call just
                // below loads the first level at once.
                DataGridniveau.SelectedIndex = 0;  // Associated to changeniveau
                Currentniveau = ListniveauBean[0];
                Changeniveau();
            }
        }

        public void ManageContent()
        {
        }
        #region print

        public void Print()
        {
            // Pending edits are saved first, so the dialog prints stored results; a failed save
            // shows its error and cancels printing.
            if (HasPendingChanges())
            {
                WorkDoneNoData wd = Save();
                if (!wd.IsOk)
                {
                    MessageBox.Show(wd.ErrorMessage, Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            if (Currentniveau != null)
            {
                PopupPrintSaisieResults dialog = new PopupPrintSaisieResults(DbContext);
                dialog.SetData(Currentniveau, ListtableaupartieBean, tableau, ListniveauBean);
                dialog.Opened();
                dialog.Owner = Application.Current.MainWindow;
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Res.Pas_de_niveau, Res.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        #endregion
        #region Textboxmanche Event Handlers

        /// <summary>
        /// Runs on every text change in a set box. After trimming minus signs from both ends, a
        /// parsable three-character value moves focus on: from the last set to the first set box of
        /// the next row, from any other set to the box on its right. The handler then clears both
        /// win flags when all seven set strings are blank and recolours the current row's set
        /// boxes. For example, "-105" trims to "105" and triggers the move, while "12" does not.
        /// </summary>
        private void TextBoxmanche_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxmanche = sender as TextBox;
            string TextBoxScore = textBoxmanche.Text.Trim(new char[] { '-' });

            int number = 0;
            tableaupartieBean tableaupartie = textBoxmanche.DataContext as tableaupartieBean;
            if (int.TryParse(TextBoxScore, out number))
            {
                if (TextBoxScore.Count() == 3)
                {
                    if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
                    {
                        // A difference from LastStrManche means the last set's value changed since
                        // the previous call, which is taken to mean the last set is being edited.
                        if (LastStrManche != tableaupartie.Strmanche7)
                        {
                            try
                            {
                                var index = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                                // On the last row, index is set to -1 so that index + 1 wraps to
                                // row 0.
                                if (index + 1 >= DataGridResult.Items.Count) index = -1;
                                // Column 9 equals NUM_COL_START_SETS, the first set box of the
                                // target row.
                                var row = GetCell(index + 1, 9);
                                var tb7 = GetVisualChild<TextBox>(row);
                                tb7.Focus();
                                tb7.SelectionStart = tb7.Text.Length;
                                tb7.SelectionLength = 0;
                                e.Handled = true;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Moving right takes focus to the next set box in the same row.
                            textBoxmanche.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                        }

                    }
                    else
                    {

                        if (LastStrManche != tableaupartie.Strmanche5)
                        {

                            try
                            {
                                // Same next-row jump as the 7-set branch, used when the last set
                                // is set 5.
                                var index = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                                if (index + 1 >= DataGridResult.Items.Count) index = -1;
                                var row = GetCell(index + 1, 9);
                                var tb5 = GetVisualChild<TextBox>(row);
                                tb5.Focus();
                                tb5.SelectionStart = tb5.Text.Length;
                                tb5.SelectionLength = 0;
                                e.Handled = true;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            textBoxmanche.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                        }
                    }
                }
            }
            //Resetting the win state if scores are deleted
            if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche1) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche3)
                && string.IsNullOrWhiteSpace(tableaupartie.Strmanche4) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche5) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche6)
                && string.IsNullOrWhiteSpace(tableaupartie.Strmanche7))
            {
                tableaupartie.Isjoueur1Win = false;
                tableaupartie.Isjoueur2Win = false;
            }
            //Highlight the sets while the game is started but not yet decided
            int nbToWin = 0;
            int nbLost = 0;
            List<string> listscorestring = new List<string>();
            listscorestring.Add(tableaupartie.Strmanche1);
            listscorestring.Add(tableaupartie.Strmanche2);
            listscorestring.Add(tableaupartie.Strmanche3);
            listscorestring.Add(tableaupartie.Strmanche4);
            listscorestring.Add(tableaupartie.Strmanche5);
            if (tableau is not null && tableau.tour is not null && tableau.tour.division is not null)
            {
                if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
                {
                    listscorestring.Add(tableaupartie.Strmanche6);
                    listscorestring.Add(tableaupartie.Strmanche7);
                }

                // Counts won and lost sets. "-0" is tested first because int.Parse("-0") returns
                // 0, which would otherwise count as won. Blank or non-numeric strings are ignored.
                // For example, "11", "-8" and a blank give nbToWin = 1 and nbLost = 1.
                foreach (var s in listscorestring)
                {
                    if (s == "-0") nbLost++;
                    else if (this.IsScoreValid(s))
                    {
                        if (int.Parse(s) >= 0) nbToWin++;
                        else nbLost++;
                    }
                }
                // A row is coloured DarkSalmon while at least one set is entered and neither count
                // exceeds half the set count, using integer division (2 for 5 sets, 3 for 7). With
                // "11", "-8" both counts are 1, so the row is salmon; with "11", "9", "7" nbToWin
                // is 3 > 2, so it gets the surface brush.
                Brush Mybrush = (nbLost <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && nbToWin <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && (nbLost > 0 || nbToWin > 0)) ? System.Windows.Media.Brushes.DarkSalmon : (Brush)this.FindResource("Mitero.SurfaceBrush");
                try
                {
                    var index = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                    // Recolours the row of DataGridResult.CurrentItem. If no current item is
                    // found, index is -1 and the lookup throws into the empty catch, so nothing is
                    // coloured.
                    for (int idx = NUM_COL_START_SETS; idx < NUM_COL_START_SETS + tableau.tour.division.DIV_NB_MANCHE_TAB; idx++)
                    {
                        var row = GetCell(index, idx);
                        var tbmanX = GetVisualChild<TextBox>(row);
                        tbmanX.Background = Mybrush;
                    }
                }
                catch
                {
                }

                // Stores the last set's value for the comparison made on the next call.
                if (tableaupartie != null)
                {
                    if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
                    {
                        LastStrManche = tableaupartie.Strmanche7;
                    }
                    else
                    {
                        LastStrManche = tableaupartie.Strmanche5;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts an optional leading minus followed by digits only; a null or empty string and a
        /// lone minus are rejected.
        /// </summary>
        public bool IsScoreValid(string Score)
        {
            bool retour = true;
            int stat = 0;
            if (string.IsNullOrEmpty(Score) || Score == "-") return false;
            if (Score.Length >= 1 && (Score[0] == '-')) stat = 1;
            // stat skips a leading minus. For example, "-12" checks '1' and '2' and is valid,
            // while "1-2" fails at the '-'.
            for (int idx = stat; idx < Score.Length; idx++)
            {
                if (!IsNumeric(Score[idx])) retour = false;
            }

            return retour;
        }
        /// <summary>
        /// Accepts only the ASCII characters '0' to '9'; unlike char.IsDigit, it rejects other
        /// Unicode digits.
        /// </summary>
        public bool IsNumeric(char Char)
        {
            bool retour = false;
            switch (Char)
            {
                case '0': retour = true; break;
                case '1': retour = true; break;
                case '2': retour = true; break;
                case '3': retour = true; break;
                case '4': retour = true; break;
                case '5': retour = true; break;
                case '6': retour = true; break;
                case '7': retour = true; break;
                case '8': retour = true; break;
                case '9': retour = true; break;
            }
            return retour;
        }

        /// <summary>
        /// SelectAll is queued on the dispatcher, so it runs after the current focus-change event
        /// has been fully processed.
        /// </summary>
        private void TextBoxmanche_GotFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (sender != null)
            {
                Action action = new Action(() =>
                {
                    tb.SelectAll();
                });

                Dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Maps set numbers 1 to 7 to their string properties; any other number changes nothing.
        /// Used to blank sets entered after the match is already decided.
        /// </summary>
        private void SetMancheValue(tableaupartieBean bean, int indexManche, string mancheValue)
        {
            switch (indexManche)
            {
                case 1: bean.Strmanche1 = mancheValue; break;
                case 2: bean.Strmanche2 = mancheValue; break;
                case 3: bean.Strmanche3 = mancheValue; break;
                case 4: bean.Strmanche4 = mancheValue; break;
                case 5: bean.Strmanche5 = mancheValue; break;
                case 6: bean.Strmanche6 = mancheValue; break;
                case 7: bean.Strmanche7 = mancheValue; break;
            }
        }

        /// <summary>
        /// When a set box loses focus, this asks the bean to check the winner and clears the win
        /// flags if every set is blank. It then walks the sets in order and blanks any non-empty
        /// set entered after one side has reached a majority, warning the user. Finally it
        /// recolours the row and, if the match is decided, queues a caret move to the next enabled
        /// first-set box.
        /// </summary>
        private void TextBoxmanche_LostFocus(object sender, RoutedEventArgs e)
        {
            tableaupartieBean tableaupartie = (sender as TextBox).DataContext as tableaupartieBean;
            tableaupartie.CheckWinner();
            // Resetting the win state if scores are deleted
            if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche1) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche3)
                && string.IsNullOrWhiteSpace(tableaupartie.Strmanche4) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche5) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche6)
                && string.IsNullOrWhiteSpace(tableaupartie.Strmanche7))
            {
                tableaupartie.Isjoueur1Win = false;
                tableaupartie.Isjoueur2Win = false;
            }

            int nbToWin = 0;
            int nbLost = 0;
            // The list is built before any set is blanked, so the counts below use the values as
            // they were typed.
            List<string> listscorestring = new List<string>();
            listscorestring.Add(tableaupartie.Strmanche1);
            listscorestring.Add(tableaupartie.Strmanche2);
            listscorestring.Add(tableaupartie.Strmanche3);
            listscorestring.Add(tableaupartie.Strmanche4);
            listscorestring.Add(tableaupartie.Strmanche5);
            if (tableau is not null && tableau.tour is not null && tableau.tour.division is not null)
            {
                if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
                {
                    listscorestring.Add(tableaupartie.Strmanche6);
                    listscorestring.Add(tableaupartie.Strmanche7);
                }
                bool scoreHasChanged = false;
                bool gameIsFinished = false;
                // Sets needed to win: 5 / 2 + 1 = 3 for a 5-set division and 7 / 2 + 1 = 4 for a
                // 7-set one.
                int winAt = tableau.tour.division.DIV_NB_MANCHE_TAB / 2 + 1;
                // 1-based set number that follows listscorestring order and is passed to
                // SetMancheValue.
                int playScore = 1;
                // Trace with 5 sets "11", "11", "11", "5", blank: after set 3 nbToWin = 3 = winAt,
                // so the match is finished. Set 4 is then blanked and flagged, but it is still
                // counted afterwards, because counting uses the local string s.
                foreach (var s in listscorestring)
                {
                    if (gameIsFinished && s is not null && !string.IsNullOrWhiteSpace(s))
                    {
                        // The game is won, workaround to avoid more scores
                        scoreHasChanged = true;
                        SetMancheValue(tableaupartie, playScore, null);
                    }
                    if (s == "-0")
                    {
                        nbLost++;
                    }
                    else if (this.IsScoreValid(s))
                    {
                        if (int.Parse(s) >= 0)
                        {
                            nbToWin++;
                        }
                        else
                        {
                            nbLost++;
                        }
                    }
                    if (nbLost == winAt || nbToWin == winAt)
                    {
                        gameIsFinished = true;
                    }
                    playScore++;
                }

                Brush Mybrush = (nbLost <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && nbToWin <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && (nbLost > 0 || nbToWin > 0))
                    ? System.Windows.Media.Brushes.DarkSalmon
                    : (Brush)this.FindResource("Mitero.SurfaceBrush");

                // The current row index is used both for recolouring and as the starting point of
                // the next-row search below.
                int currentIndex = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                try
                {
                    for (int idx = NUM_COL_START_SETS; idx < NUM_COL_START_SETS + tableau.tour.division.DIV_NB_MANCHE_TAB; idx++)
                    {
                        var row = GetCell(currentIndex, idx);
                        var tbmanX = GetVisualChild<TextBox>(row);
                        tbmanX.Background = Mybrush;
                    }
                }
                catch
                {
                }

                if (scoreHasChanged)
                {
                    MessageBox.Show("Vous avez saisi une manche de trop. Le score de la partie est déjà déterminé.", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (gameIsFinished)
                {
                    // Workaround because there is not yet a winner when the game is finished at this point.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
                    {
                        DataGridCell cell;
                        TextBox nextBox;
                        // Walks the rows after the current one, wrapping to 0, until it finds a
                        // row whose first set box exists and is enabled. Rows with no realized
                        // cell or no text box are skipped. If currentIndex was -1, the search
                        // starts at row 0.
                        while (true)
                        {
                            currentIndex++;
                            if (currentIndex == DataGridResult.Items.Count)
                            {
                                currentIndex = 0;
                            }
                            cell = Utils.GetCell(DataGridResult, currentIndex, NUM_COL_START_SETS);
                            if (cell is not null)
                            {
                                nextBox = Utils.GetVisualChild<TextBox>(cell);
                                if (nextBox is null)
                                {
                                    continue;
                                }
                                if (nextBox.IsEnabled)
                                {
                                    break;
                                }
                            }
                        }

                        // Puts the caret at the end of the found box's text.
                        nextBox.SelectionStart = nextBox.Text.Length;
                        nextBox.SelectionLength = 0;
                    }));
                }

            }
        }

        private void TextBoxmanche_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab, Enter and the arrow keys are routed to Utils.SetTabTextboxFocusFromKey with the
            // first set column. Marking them handled stops the TextBox and the DataGrid from
            // applying their own movement.
            if (e.Key == Key.Tab || e.Key == Key.Enter || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
            {
                Utils.SetTabTextboxFocusFromKey(DataGridResult, e.Key, NUM_COL_START_SETS);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Attaches the per-box handlers that set entry needs: LostFocus for the winner check and
        /// surplus-set blanking, GotKeyboardFocus for select-all, and PreviewKeyDown for grid
        /// navigation.
        /// </summary>
        private void TexBoxmanche_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).LostFocus += new RoutedEventHandler(TextBoxmanche_LostFocus);
            (sender as TextBox).GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBoxmanche_GotFocus);
            (sender as TextBox).PreviewKeyDown += new KeyEventHandler(TextBoxmanche_PreviewKeyDown);
        }

        #endregion
        #region Events

        private void joueur1NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking player 1's name toggles his win, clears the forfeit and not-played flags
            // and erases every set score, so a manual win replaces any typed result. Isjoueur2Win
            // is not changed here.
            tableaupartieBean tableaupartie = (sender as TextBlock).DataContext as tableaupartieBean;
            tableaupartie.Isjoueur1Win = !tableaupartie.Isjoueur1Win;
            tableaupartie.IsForfait1 = false;
            tableaupartie.IsForfait2 = false;
            tableaupartie.IsNotForfait = true;
            tableaupartie.BlPartieNJ = false;
            tableaupartie.Strmanche1 = null;
            tableaupartie.Strmanche2 = null;
            tableaupartie.Strmanche3 = null;
            tableaupartie.Strmanche4 = null;
            tableaupartie.Strmanche5 = null;
            tableaupartie.Strmanche6 = null;
            tableaupartie.Strmanche7 = null;
        }

        private void joueur2NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Mirror of the player-1 handler: toggles Isjoueur2Win, clears the forfeit, not-played
            // and set values, and leaves Isjoueur1Win unchanged.
            tableaupartieBean tableaupartie = (sender as TextBlock).DataContext as tableaupartieBean;
            tableaupartie.IsForfait1 = false;
            tableaupartie.IsForfait2 = false;
            tableaupartie.IsNotForfait = true;
            tableaupartie.BlPartieNJ = false;
            tableaupartie.Isjoueur2Win = !tableaupartie.Isjoueur2Win;
            tableaupartie.Strmanche1 = null;
            tableaupartie.Strmanche2 = null;
            tableaupartie.Strmanche3 = null;
            tableaupartie.Strmanche4 = null;
            tableaupartie.Strmanche5 = null;
            tableaupartie.Strmanche6 = null;
            tableaupartie.Strmanche7 = null;
        }

        private void DataGridniveau_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (HasPendingChanges())
            {
                // Pending edits of the level being left are saved before Currentniveau changes,
                // because Save works on Currentniveau and the rows currently shown. A failed save
                // keeps the current level loaded, so the edits stay in the list.
                WorkDoneNoData wd = Save();
                if (!wd.IsOk)
                {
                    MessageBox.Show(wd.ErrorMessage, Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            // Takes CurrentItem, not SelectedItem. A null item leaves Currentniveau null and
            // nothing is reloaded. Otherwise the reload is queued at Render priority.
            Currentniveau = DataGridniveau.CurrentItem as niveauBean;
            if (Currentniveau is not null)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
                {
                    Changeniveau();
                }));
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Writes both forfeit flags true and then false, so each ends false whatever its
            // earlier value. It then clears both wins and the manche values (not the Strmanche
            // strings), marks the row Modified and handles the click.
            CheckBox cb = sender as CheckBox;
            tableaupartieBean tableaupartie = cb.DataContext as tableaupartieBean;
            tableaupartie.IsForfait1 = true;
            tableaupartie.IsForfait2 = true;
            tableaupartie.IsForfait1 = false;
            tableaupartie.IsForfait2 = false;
            tableaupartie.Isjoueur1Win = false;
            tableaupartie.Isjoueur2Win = false;
            // Cleaning old scores
            tableaupartie.manche1 = null;
            tableaupartie.manche2 = null;
            tableaupartie.manche3 = null;
            tableaupartie.manche4 = null;
            tableaupartie.manche5 = null;
            tableaupartie.manche6 = null;
            tableaupartie.manche7 = null;

            tableaupartie.BeanState = BeanState.Modified;
            e.Handled = true;
        }

        private void Forfait1Column_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            tableaupartieBean tableaupartie = checkBox.DataContext as tableaupartieBean;
            bool? IsChecked = checkBox.IsChecked;
            // IsChecked.ToString() gives "False" only for an unchecked box. Unchecking a forfeit
            // clears both wins, while checking it leaves them as they are.
            if (IsChecked.HasValue && IsChecked.ToString() == "False")
            {
                tableaupartie.Isjoueur1Win = false;
                tableaupartie.Isjoueur2Win = false;
            }
        }
        private void Forfait2Column_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            tableaupartieBean tableaupartie = checkBox.DataContext as tableaupartieBean;
            bool? IsChecked = checkBox.IsChecked;
            // Same rule as Forfait1Column_Click, applied to player 2's forfeit box.
            if (IsChecked.HasValue && IsChecked.ToString() == "False")
            {
                tableaupartie.Isjoueur1Win = false;
                tableaupartie.Isjoueur2Win = false;
            }
        }
        private void WinColumn_Clicked(object sender, RoutedEventArgs e)
        {
            // Clicking a win checkbox erases every set score and resets the forfeit flags, so the
            // result rests on the win flag alone. Isjoueur1Win and Isjoueur2Win are not changed
            // here, and the row is marked Modified.
            tableaupartieBean tableaupartie = (sender as CheckBox).DataContext as tableaupartieBean;

            // If any manche already exists, cleaning them all
            tableaupartie.Strmanche1 = null;
            tableaupartie.Strmanche2 = null;
            tableaupartie.Strmanche3 = null;
            tableaupartie.Strmanche4 = null;
            tableaupartie.Strmanche5 = null;
            tableaupartie.Strmanche6 = null;
            tableaupartie.Strmanche7 = null;
            // Resetting forfait values
            tableaupartie.IsForfait1 = false;
            tableaupartie.IsForfait2 = false;
            tableaupartie.IsNotForfait = true;
            tableaupartie.BeanState = BeanState.Modified;
            e.Handled = true;
        }

        #region TextChanged Events for the manche textboxes

        private void Tbmanche1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void Tbmanche2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sets 2 to 4 test the box's own Text. Typing into set 2 while set 1 is blank shows
            // the warning and clears set 2.
            TextBox tbmancheX = sender as TextBox;
            tableaupartieBean tableaupartie = tbmancheX.DataContext as tableaupartieBean;
            if (tableaupartie != null)
            {
                if (!string.IsNullOrWhiteSpace(tbmancheX.Text) && string.IsNullOrWhiteSpace(tableaupartie.Strmanche1))
                {
                    MessageBox.Show("Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    tableaupartie.Strmanche2 = null;
                }
            }
        }
        private void Tbmanche3_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Rejects a set 3 entry unless sets 1 and 2 are both filled.
            TextBox tbmancheX = sender as TextBox;
            tableaupartieBean tableaupartie = tbmancheX.DataContext as tableaupartieBean;
            if (tableaupartie != null)
            {
                if (!string.IsNullOrWhiteSpace(tbmancheX.Text))
                {
                    if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche1))
                    {
                        MessageBox.Show("Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        tableaupartie.Strmanche3 = null;
                    }
                }
            }
        }
        private void Tbmanche4_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Rejects a set 4 entry unless sets 1 to 3 are all filled.
            TextBox tbmancheX = sender as TextBox;
            tableaupartieBean tableaupartie = tbmancheX.DataContext as tableaupartieBean;
            if (tableaupartie != null)
            {
                if (!string.IsNullOrWhiteSpace(tbmancheX.Text))
                {
                    if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche3) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche1))
                    {
                        MessageBox.Show("Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        tableaupartie.Strmanche4 = null;
                    }
                }
            }
        }
        private void Tbmanche5_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike sets 2 to 4, sets 5 to 7 test the bound string property rather than the box's
            // Text, so the check applies once the binding has written the value. Set 5 needs sets
            // 1 to 4.
            TextBox tbmancheX = sender as TextBox;
            tableaupartieBean tableaupartie = tbmancheX.DataContext as tableaupartieBean;
            if (tableaupartie != null)
            {
                if (!string.IsNullOrWhiteSpace(tableaupartie.Strmanche5))
                {
                    if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche4) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche3) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche1))
                    {
                        MessageBox.Show("Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        tableaupartie.Strmanche5 = null;
                    }
                }
            }
        }
        private void Tbmanche6_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Set 6 needs sets 1 to 5 to be filled, or it is cleared with the same warning.
            TextBox tbmancheX = sender as TextBox;
            tableaupartieBean tableaupartie = tbmancheX.DataContext as tableaupartieBean;
            if (tableaupartie != null)
            {
                if (!string.IsNullOrWhiteSpace(tableaupartie.Strmanche6))
                {
                    if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche5) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche4) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche3) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche1))
                    {
                        MessageBox.Show("Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        tableaupartie.Strmanche6 = null;
                    }
                }
            }
        }
        private void Tbmanche7_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Set 7 needs sets 1 to 6 to be filled, or it is cleared with the same warning.
            TextBox tbmancheX = sender as TextBox;
            tableaupartieBean tableaupartie = tbmancheX.DataContext as tableaupartieBean;
            if (tableaupartie != null)
            {
                if (!string.IsNullOrWhiteSpace(tableaupartie.Strmanche7))
                {
                    if (string.IsNullOrWhiteSpace(tableaupartie.Strmanche6) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche5) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche4) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche3) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche2) || string.IsNullOrWhiteSpace(tableaupartie.Strmanche1))
                    {
                        MessageBox.Show("Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !", Res.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        tableaupartie.Strmanche7 = null;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
