/*
 * Lets a user enter and check match results for one tableau, one level at a time, in two WPF
 * grids. DataGridniveau lists the levels, and DataGridResult lists the matches of the selected
 * level, with set scores starting at column NUM_COL_START_SETS. Opened creates the lists and
 * queues FillComponents, which loads the levels and calls Changeniveau. Changeniveau reloads the
 * matches through divisionService, makes the present player the winner against an absent entry on
 * the first level, greys unused set columns and runs Veriftableau. Set-score boxes get their
 * handlers when loaded, and rows marked BeanState.Modified drive HasPendingChanges and Save;
 * switching level, printing and closing save first.
 */
using log4net;
using Mitero.Properties;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using Syncfusion.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using System.Collections.ObjectModel;
using QuadaVan.Services;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour SaisietableauForm.xaml
    /// </summary>
    public partial class SaisietableauForm : GenericDocument, IFicheTemplateControl
    {
        #region DeclaredFields

        

        /// <summary>
        /// Grid column index of the first set score; set k sits in column NUM_COL_START_SETS + k -
        /// 1. With 5 sets that is columns 9 to 13, and columns 14 and 15 are the ones Changeniveau
        /// greys out.
        /// </summary>
        private const int NUM_COL_START_SETS = 9;

        #endregion

        #region Properties

        /// <summary>
        /// Read through tour.division by FillComponents, the key handlers and Changeniveau, so it
        /// must hold a tableau with a tour and division before Opened queues FillComponents.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Bound to DataGridniveau and filled in descending NIV_ID order, so its first item is the
        /// level with the highest NIV_ID; Changeniveau applies the absent-player rule only to that
        /// level.
        /// </summary>
        public ObservableCollection<niveauBean> ListniveauBean { get; set; }

        /// <summary>
        /// Bound to DataGridResult and rebuilt on each level change, so a row index in the grid is
        /// the position in this list; GetCell relies on that.
        /// </summary>
        public ObservableCollection<tableaupartieBean> ListtableaupartieBean { get; set; }

        /// <summary>
        /// Set by FillComponents to the first level and by DataGridniveau_SelectionChanged
        /// afterwards; Changeniveau, Save and Print all work on it.
        /// </summary>
        private niveauBean Currentniveau { get; set; }

        /// <summary>
        /// The last-set score (Strmanche7 or Strmanche5) recorded at the end of each
        /// TextBoxmanche_TextChanged, and compared there on the next call to decide where focus
        /// moves.
        /// </summary>
        private string LastStrManche { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Only builds the XAML; the lists are not created until Opened runs.
        /// </summary>
        public SaisietableauForm()
        {
           

            InitializeComponent();


        }

        #endregion
        #region Actions

        /// <summary>
        /// Reloads the match list for Currentniveau and prepares the grid for it. Shows a wait
        /// cursor until it ends, and on both the empty-result and the service-error paths it still
        /// runs the column greying and Veriftableau.
        /// </summary>
        private void Changeniveau()
        {

            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            // Cleared first so matches from the previously shown level never mix with the new
            // ones.
            ListtableaupartieBean.Clear();
			WorkDone<IEnumerable<tableaupartieBean>> result = divisionService.GettableaupartieBeanOfniveauBean(DbContext, Currentniveau);
			if (result.IsOk)
			{
				IEnumerable<tableaupartieBean> tablist = result.Data;
				if (tablist.Count() > 0)
				{
					// Rows appear in Ordrepartie order, and the grid row indexes used later follow
					// this order.
					foreach (tableaupartieBean tableaupartieBean in tablist.OrderBy(tab => tab.Ordrepartie))
					{
						ListtableaupartieBean.Add(tableaupartieBean);

                        bool currentniveau2 = false;
                        // True only when the shown level is the first entry of ListniveauBean, the
                        // one with the highest NIV_ID.
                        if (Currentniveau.ID == ListniveauBean.First().ID)
                        {
                            currentniveau2 = true;
                        }

                        // Only matches with no winner yet are touched, so a result already entered
                        // is never overwritten. If exactly one side is the absent placeholder, the
                        // other side is made winner and the row is marked Modified; this alone
                        // makes HasPendingChanges true right after loading.
                        if (!tableaupartieBean.Isjoueur1Win && !tableaupartieBean.Isjoueur2Win && currentniveau2)
                        {
                            if (tableaupartieBean.inscription1.ID == Constant.INSC_ABSENT_ID && tableaupartieBean.inscription2.ID != Constant.INSC_ABSENT_ID && !tableaupartieBean.Isjoueur2Win)
                            {
                                tableaupartieBean.Isjoueur2Win = true;
                                tableaupartieBean.BeanState = BeanState.Modified;
                            }
                            else if (tableaupartieBean.inscription2.ID == Constant.INSC_ABSENT_ID && tableaupartieBean.inscription1.ID != Constant.INSC_ABSENT_ID && !tableaupartieBean.Isjoueur1Win)
                            {
                                    tableaupartieBean.Isjoueur1Win = true;
                                tableaupartieBean.BeanState = BeanState.Modified;

                            }
                        }

                        tableaupartieBean.HasNotAbsent = true;                       
						
					}
				}
				else
				{
                    System.Windows.MessageBox.Show(MiteroRes.Error_tableau_partie_Not_Found, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    App.Logger.Error(MiteroRes.Error_tableau_partie_Not_Found);
                }
			}
			else
			{
                System.Windows.MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                App.Logger.Error(result.ErrorMessage);
			}

            // Divisions with fewer than 7 sets get their extra set boxes darkened and disabled.
            // For example, 5 sets gives j = 5 and 6, so columns 14 and 15 are disabled on every
            // row.
            if (tableau.tour.division.DIV_NB_MANCHE_TAB < 7)
            {
                // GetCell may have to scroll rows into view to create their containers. Any
                // exception ends the greying silently, and the rest of the method still runs.
                try
                {
                    for (int i = 0; i < ListtableaupartieBean.Count; i++)
                    {
                        for (int j = tableau.tour.division.DIV_NB_MANCHE_TAB; j < 7; j++)
                        {
                            DataGridCell cell = GetCell(i, NUM_COL_START_SETS + j);
                            TextBox tb = GetVisualChild<TextBox>(cell);
                            tb.Background = Brushes.DarkGray;
                            tb.IsEnabled = false;
                        }
                    }
                }
                catch
                {

                }
            }


            // Vérifier les résultats du tableau.
            divisionService.Veriftableau(DbContext, tableau);



            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested, then its own subtree is
        /// searched before the next sibling, and the first match is returned. Returns null when no
        /// descendant of type T exists.
        /// </summary>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);
            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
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
        /// Returns null only when the row container cannot be obtained. When the row's cell
        /// presenter has not been built yet, the column is scrolled into view and the lookup is
        /// tried once more.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);
            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    DataGridResult.ScrollIntoView(rowContainer, DataGridResult.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                return cell;
            }
            return null;
        }
        
        /// <summary>
        /// A virtualized row may have no container. In that case the layout is updated and the item
        /// scrolled into view so a container is generated, and the lookup is retried once, which
        /// can still give null.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)DataGridResult.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                DataGridResult.UpdateLayout();
                DataGridResult.ScrollIntoView(DataGridResult.Items[index]);
                row = (DataGridRow)DataGridResult.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        #endregion

        #region IDocument Members

        /// <summary>
        /// Refuses to save while any modified row carries an error, and returns that error.
        /// Otherwise it hands the whole list to SaveSaisieniveau. The cursor is set back to the
        /// arrow on both return paths.
        /// </summary>
        public WorkDoneNoData Save()
        {
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            string Error = "";
            // Only rows marked Modified are checked. The first one with a real error stops the
            // scan, so only that message is returned and logged.
            foreach (tableaupartieBean tab in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.Modified))
            {
                // An Error made only of five line breaks counts as no error.
                if (!string.IsNullOrEmpty(tab.Error)&& tab.Error!="\n\n\n\n\n")
                {
                    Error = tab.Error;
                    App.Logger.Error(tab.Error);
                    break;
                }               

            }
        
            if (string.IsNullOrEmpty(Error) || Error == "")
            {
                // The full list is passed, not only the modified rows.
                var result = divisionService.SaveSaisieniveau(DbContext, tableau, Currentniveau, ListtableaupartieBean);
                WorkDoneNoData save;
                if (result.IsOk)
                {                    
                    save = WorkDoneNoData.OK;
                }
                else
                {
                    save = WorkDoneNoData.BuildError(WorkDoneStatus.Error, result.ErrorMessage);
                    App.Logger.Error(result.ErrorMessage);
                }
                System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
                return save;
            }
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            return WorkDoneNoData.BuildError(WorkDoneStatus.Error, Error);
            
        }



        #endregion

        #region IFicheTemplateControl Members

        public string GetTitle()
        {

            string res = null;

            return res;
        }

        /// <summary>
        /// Stores the key and creates both lists before the grids are bound. FillComponents is
        /// queued at Render priority, so the data is loaded after Opened returns rather than inside
        /// it.
        /// </summary>
        public void Opened(QuadaVan.Models.Bean.BeanKey beanKey)
        {

            BeanKey = beanKey;

            ListniveauBean = new ObservableCollection<niveauBean>();
            ListtableaupartieBean = new ObservableCollection<tableaupartieBean>();


            Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                FillComponents();
            }));


        }

        /// <summary>
        /// Clears the cached answer so HasPendingChanges looks at the rows again.
        /// </summary>
        public void Shown()
        {
            // Reset du cache
            _forcePendingChange = null;
        }




        /// <summary>
        /// Returns true when the form may close. Yes saves and closes only if the save works;
        /// otherwise the error is shown and the form stays open. Cancel keeps the form open. No, or
        /// no pending changes at all, closes without saving.
        /// </summary>
        public bool OnClosing()
        {
            bool hasPendingChanges = HasPendingChanges();

            if (hasPendingChanges)
            {
                var answer = System.Windows.MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (answer)
                {
                    case MessageBoxResult.Yes:
                        var result = Save();
                        if (result.IsOk)
                        {
                            return true;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                            return false;
                        }
                    case MessageBoxResult.Cancel:
                        return false;
                }
            }
            // Sauvegarde du fait qu'il n'ya pas des changements à sauvegardé
            _forcePendingChange = false;
            return true;
        }

        /// <summary>
        /// A non-null _forcePendingChange takes priority. Otherwise true when at least one row is
        /// in the Modified state.
        /// </summary>
        public bool HasPendingChanges()
        {

            bool result;

            if (_forcePendingChange != null)
                return (bool)_forcePendingChange;

 

            result = false;
            if (ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.Modified).Count() > 0)
            {
                result = true;
            }


            return result;
        }

        /// <summary>
        /// null means HasPendingChanges computes from the rows; false is set by OnClosing.
        /// </summary>
        private bool? _forcePendingChange = null;

        public WorkDoneNoData IsValid()
        {


            WorkDoneNoData result = WorkDoneNoData.OK;

            return result;
        }

        /// <summary>
        /// The context is refreshed before the reload is queued, so Changeniveau reads fresh data.
        /// </summary>
        public void Refresh()
        {
            ContextManager.RefreshContext(DbContext);

            Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                Changeniveau();
            }));
        }

        /// <summary>
        /// Binds both grids to their lists before filling them, so rows appear through the
        /// ObservableCollection notifications. With no levels, nothing is selected and no matches
        /// are loaded.
        /// </summary>
        public void FillComponents()
        {
            // The label is shown only when DIV_BL_SAISIE_MANCHE equals 1; a null value counts as 0
            // and hides it.
            LblShowSaisieManche.Visibility = (tableau.tour.division.DIV_BL_SAISIE_MANCHE ?? 0) == 1 ? Visibility.Visible : Visibility.Collapsed;
            DataGridniveau.ItemsSource = ListniveauBean;
            DataGridResult.ItemsSource = ListtableaupartieBean;

            foreach (var n in tableau.niveaux.OrderByDescending(niv => niv.NIV_ID))
            {
                ListniveauBean.Add(divisionService.GetniveauBeanFromniveau(n));
            }

            if (ListniveauBean.Count > 0)
            {
                // Setting the index can raise DataGridniveau_SelectionChanged as well, which
                // queues a second load of the same level.
                DataGridniveau.SelectedIndex = 0;
                Currentniveau = ListniveauBean[0];

                Changeniveau();
            }
        }

        public void ManageContent()
        {

        }

        /// <summary>
        /// Pending edits are saved before printing, and a failed save cancels the print. The popup
        /// receives the current level, its matches, the tableau and all levels, and opens modally
        /// over the main window.
        /// </summary>
        public void Print()
        {

            if (HasPendingChanges())
            {
                WorkDoneNoData formResult = Save();
                if (!formResult.IsOk)
                {
                    System.Windows.MessageBox.Show(formResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            if (Currentniveau != null)
            {
                PopupPrintSaisieResults popupFormPrint = new PopupPrintSaisieResults(DbContext);
                popupFormPrint.SetData(Currentniveau, ListtableaupartieBean, tableau, ListniveauBean);
                popupFormPrint.Opened();
                popupFormPrint.Owner = System.Windows.Application.Current.MainWindow;
                popupFormPrint.ShowDialog();
            }
            else
            {
                System.Windows.MessageBox.Show(MiteroRes.Pas_de_niveau, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }
        #endregion

        #region EventHandlers


        /// <summary>
        /// Fires on each edit of a set box. It moves focus once a set value is complete, clears
        /// both win flags when all sets are blank, and tints the current row's set cells to show
        /// whether the match is still undecided.
        /// </summary>
        private void TextBoxmanche_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            // Dashes at either end are removed before testing. A value whose remaining text is
            // exactly 3 characters and parses as an int triggers the focus move below.
            string choice = textbox.Text.Trim(new char[] { '-' });
            int number = 0;
            var bean = textbox.DataContext as tableaupartieBean;
            if (int.TryParse(choice, out number) && choice.Count() == 3)
            {
                if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
                {
                    // If the last-set value differs from the one stored by the previous call,
                    // focus jumps to the first set box of the next row, wrapping from the last row
                    // back to row 0. Otherwise focus moves one box to the right.
                    if (LastStrManche != bean.Strmanche7)
                    {
                        DataGridCell cell;
                        try
                        {
                            int currentIndex = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                            if (currentIndex + 1 >= DataGridResult.Items.Count)
                            {
                                // Set to -1 so the +1 below gives row 0.
                                currentIndex = -1;
                            }
                            cell = GetCell(currentIndex + 1, NUM_COL_START_SETS);
                            var nex = GetVisualChild<TextBox>(cell);
                            nex.Focus();
                            nex.SelectionStart = nex.Text.Length;
                            nex.SelectionLength = 0;
                            e.Handled = true;

                        }
                        catch 
                        {
                        }
                    }
                    else
                    {
                        textbox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                    }
                }
                else
                {
                    if (LastStrManche != bean.Strmanche5)
                    {
                        DataGridCell cell;
                        try
                        {
                            int currentIndex = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                            if (currentIndex + 1 >= DataGridResult.Items.Count)
                            {
                                currentIndex = -1;
                            }
                            cell = GetCell(currentIndex + 1, NUM_COL_START_SETS);
                            var nex = GetVisualChild<TextBox>(cell);
                            nex.Focus();
                            nex.SelectionStart = nex.Text.Length;
                            nex.SelectionLength = 0;
                            e.Handled = true;

                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        textbox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                    }
                }
            }

            // With every set empty, no winner can stand, so both win flags are cleared.
            bool isfirstscoreemty = (string.IsNullOrWhiteSpace(bean.Strmanche1) && string.IsNullOrWhiteSpace(bean.Strmanche2) && string.IsNullOrWhiteSpace(bean.Strmanche3) && string.IsNullOrWhiteSpace(bean.Strmanche4) && string.IsNullOrWhiteSpace(bean.Strmanche5) && string.IsNullOrWhiteSpace(bean.Strmanche6) && string.IsNullOrWhiteSpace(bean.Strmanche7));
            if (isfirstscoreemty)
            {
                bean.Isjoueur1Win = false;
                bean.Isjoueur2Win = false;
            }
            int indexmanche = 0;
            int indexmanchemiss = 0;
            var listscore = new List<string>();

            listscore.Add(bean.Strmanche1);
            listscore.Add(bean.Strmanche2);
            listscore.Add(bean.Strmanche3);
            listscore.Add(bean.Strmanche4);
            listscore.Add(bean.Strmanche5);


            if (tableau == null || tableau.tour == null || tableau.tour.division == null)
            {
                return;
            }
            if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
            {
                listscore.Add(bean.Strmanche6);
                listscore.Add(bean.Strmanche7);
            }

            // Entries are counted into two groups. "-0" and negative numbers go to
            // indexmanchemiss, and zero or positive numbers to indexmanche. Blank or non-numeric
            // entries are skipped.
            foreach (var item in listscore)
            {
                // Tested first because int.Parse would give 0 for "-0", and that would count it as
                // non-negative.
                if (item == "-0")
                {
                    indexmanchemiss++;
                }
                else
                {
                    if (IsScoreValid(item))
                    {
                        if (int.Parse(item) >= 0)
                        {
                            indexmanche++;
                        }
                        else
                        {
                            indexmanchemiss++;
                        }
                    }
                }
            }

            // Salmon marks a started but undecided match, where neither count exceeds half the set
            // count. With 5 sets, half is 2: counts 2 and 1 give salmon, counts 3 and 1 give
            // white, and counts 0 and 0 give white.
            var colorbrush = indexmanche <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && indexmanchemiss <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && (indexmanche > 0 || indexmanchemiss > 0) ? Brushes.DarkSalmon : Brushes.White;
            try
            {
                int currentIndex = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
                // The literal 9 here is the same column as NUM_COL_START_SETS. The loop covers
                // only the division's sets on the current row.
                for (int i = 9; i < 9 + tableau.tour.division.DIV_NB_MANCHE_TAB; i++)
                {
                    DataGridCell cell = GetCell(currentIndex, i);
                    TextBox tb = GetVisualChild<TextBox>(cell);
                    tb.Background = colorbrush;
                }
            }
            catch { }
            // Stored for the next TextChanged, which compares it with the new value to choose
            // where focus goes.
            if (bean != null)
            {
                if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
                {
                    LastStrManche = bean.Strmanche7;
                }
                else
                {
                    LastStrManche = bean.Strmanche5;
                }
            }
        }


        /// <summary>
        /// True when the text is an optional leading '-' followed by ASCII digits only. A lone "-",
        /// an empty Score and a null Score are all refused.
        /// </summary>
        public bool IsScoreValid(string Score)
        {
            bool result = true;
            int index = 0;
            if (string.IsNullOrEmpty(Score) || Score == "-")
            {
                return false;
            }

            if (Score.Length >= 1 && Score[0] == '-')
            {
                index = 1;
            }

            // The loop does not stop at the first bad character; any non-digit makes the result
            // false. For example, "-11" is valid and "1a" is not.
            for (int i = index; i < Score.Length; i++)
            {
                if (!IsNumeric(Score[i]))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Only the ten ASCII digits '0' to '9' return true; every other character returns false.
        /// </summary>
        public bool IsNumeric(char Char)
        {
            bool result = false;
            switch (Char)
            {
                case '0':
                    result = true;
                    break;
                case '1':
                    result = true;
                    break;
                case '2':
                    result = true;
                    break;
                case '3':
                    result = true;
                    break;
                case '4':
                    result = true;
                    break;
                case '5':
                    result = true;
                    break;
                case '6':
                    result = true;
                    break;
                case '7':
                    result = true;
                    break;
                case '8':
                    result = true;
                    break;
                case '9':
                    result = true;
                    break;
                default:
                    break;
            }


            return result;
        }

        /// <summary>
        /// SelectAll is queued on the dispatcher instead of being called at once, so the selection
        /// is applied after the focus change has been processed.
        /// </summary>
        private void TextBoxmanche_GotFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (sender != null)
            {
                Action action = () => tb.SelectAll();
                Dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Maps a 1-based set number to the matching Strmanche property. Numbers outside 1 to 7
        /// change nothing.
        /// </summary>
        private void SetMancheValue(tableaupartieBean bean, int indexManche, string mancheValue)
        {
            switch (indexManche)
            {
                case 1:
                    bean.Strmanche1 = mancheValue;
                    break;
                case 2:
                    bean.Strmanche2 = mancheValue;
                    break;
                case 3:
                    bean.Strmanche3 = mancheValue;
                    break;
                case 4:
                    bean.Strmanche4 = mancheValue;
                    break;
                case 5:
                    bean.Strmanche5 = mancheValue;
                    break;
                case 6:
                    bean.Strmanche6 = mancheValue;
                    break;
                case 7:
                    bean.Strmanche7 = mancheValue;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when a set box loses focus. It lets the bean recompute its winner, then clears any
        /// set typed after the match was already decided, tints the row, and moves the caret to the
        /// next enabled row once the match is decided.
        /// </summary>
        private void TextBoxmanche_LostFocus(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;
            var bean = textbox.DataContext as tableaupartieBean;
            bean.CheckWinner();

            bool isfirstscoreemty = (string.IsNullOrWhiteSpace(bean.Strmanche1) && string.IsNullOrWhiteSpace(bean.Strmanche2) && string.IsNullOrWhiteSpace(bean.Strmanche3) && string.IsNullOrWhiteSpace(bean.Strmanche4) && string.IsNullOrWhiteSpace(bean.Strmanche5) && string.IsNullOrWhiteSpace(bean.Strmanche6) && string.IsNullOrWhiteSpace(bean.Strmanche7));
            if (isfirstscoreemty)
            {
                bean.Isjoueur1Win = false;
                bean.Isjoueur2Win = false;
            }
            var indexmanche = 0;
            var indexmanchemiss = 0;
            var listscore = new List<string>();

            listscore.Add(bean.Strmanche1);
            listscore.Add(bean.Strmanche2);
            listscore.Add(bean.Strmanche3);
            listscore.Add(bean.Strmanche4);
            listscore.Add(bean.Strmanche5);


            if (tableau == null || tableau.tour == null || tableau.tour.division == null)
            {
                return;
            }

            if (tableau.tour.division.DIV_NB_MANCHE_TAB == 7)
            {
                listscore.Add(bean.Strmanche6);
                listscore.Add(bean.Strmanche7);
            }
            bool compareNullInScore = false;
            bool playerWinner = false;
            // Sets needed to win: 5 sets gives 3 and 7 sets gives 4.
            int medianscore = (tableau.tour.division.DIV_NB_MANCHE_TAB / 2) + 1;
            int indexScore = 1;
            foreach (var item in listscore)
            {
                // Once a side has reached the winning count, any later non-blank set is cleared
                // and flagged. With 5 sets and "11", "9", "-5", "7", "3", the fourth entry brings
                // indexmanche to 3, so the fifth is cleared and the message below is shown.
                if (compareNullInScore && !string.IsNullOrWhiteSpace(item))
                {
                    playerWinner = true;
                    SetMancheValue(bean, indexScore, null);

                }
                // Counting reads from listscore, so a set cleared above is still counted. One
                // count has already reached the winning count, so the colour is white either way.
                if (item == "-0")
                {
                    indexmanchemiss++;
                }
                else
                {
                    if (IsScoreValid(item))
                    {
                        if (int.Parse(item) >= 0)
                        {
                            indexmanche++;
                        }
                        else
                        {
                            indexmanchemiss++;
                        }
                    }
                }


                // Checked after counting the current entry, so the set that decides the match is
                // kept and only the sets after it are cleared.
                if (indexmanche == medianscore || indexmanchemiss == medianscore)
                {
                    compareNullInScore = true;
                }
                indexScore++;
            }

            var colorbrush = indexmanche <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && indexmanchemiss <= tableau.tour.division.DIV_NB_MANCHE_TAB / 2 && (indexmanche > 0 || indexmanchemiss > 0) ? Brushes.DarkSalmon : Brushes.White;
            int currentIndex = DataGridResult.Items.IndexOf(DataGridResult.CurrentItem);
            try
            {
                for (int i = 9; i < 9 + tableau.tour.division.DIV_NB_MANCHE_TAB; i++)
                {
                    DataGridCell cell = GetCell(currentIndex, i);
                    TextBox tb = GetVisualChild<TextBox>(cell);
                    tb.Background = colorbrush;
                }
            }
            catch { }
            if (playerWinner)
            {
                System.Windows.MessageBox.Show("Vous avez saisi une manche de trop. Le score de la partie est déjà déterminé.", MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            if (compareNullInScore)
            {


                // this add checks for the last DataGrid cell, and selects the first one.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
                {
                    do
                    {
                        currentIndex++;
                        if (currentIndex == DataGridResult.Items.Count)
                        {
                            currentIndex = 0;
                        }

                        var cell = Utils.GetCell(DataGridResult, currentIndex, NUM_COL_START_SETS);
                        if (cell != null)
                        {
                            var nex = Utils.GetVisualChild<TextBox>(cell);
                            if (nex != null && nex.IsEnabled)
                            {
                                nex.SelectionStart = nex.Text.Length;
                                nex.SelectionLength = 0;
                                break;
                            }
                        }
                    }
                    while (true);

                }));
            }


        }

        /// <summary>
        /// These keys are routed to Utils.SetTabTextboxFocusFromKey. Marking them handled stops the
        /// text box's own caret and tab movement.
        /// </summary>
        private void TextBoxmanche_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Return || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
            {
                Utils.SetTabTextboxFocusFromKey(DataGridResult, e.Key, NUM_COL_START_SETS);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Attached here, for each set box as it loads, rather than in XAML. This wires up the
        /// LostFocus, keyboard-focus and key handlers.
        /// </summary>
        private void TexBoxmanche_Loaded(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            tb.LostFocus += new RoutedEventHandler(TextBoxmanche_LostFocus);
            tb.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBoxmanche_GotFocus);
            tb.PreviewKeyDown += new KeyEventHandler(TextBoxmanche_PreviewKeyDown);
        }

        /// <summary>
        /// Clicking player 1's name toggles their win and removes any forfeit or not-played state.
        /// All set scores are wiped, so a win set by hand replaces whatever scores were typed.
        /// </summary>
        private void joueur1NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textblock = sender as TextBlock;
            var bean = textblock.DataContext as tableaupartieBean;

            bean.Isjoueur1Win = !bean.Isjoueur1Win;
            bean.IsForfait1 = false;
            bean.IsForfait2 = false;
            bean.IsNotForfait = true;
            bean.BlPartieNJ = false;

            bean.Strmanche1 = null;
            bean.Strmanche2 = null;
            bean.Strmanche3 = null;
            bean.Strmanche4 = null;
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;
        }

        /// <summary>
        /// Same as player 1's handler, but toggles player 2's win flag.
        /// </summary>
        private void joueur2NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textblock = sender as TextBlock;
            var bean = textblock.DataContext as tableaupartieBean;

            bean.IsForfait1 = false;
            bean.IsForfait2 = false;
            bean.IsNotForfait = true;
            bean.BlPartieNJ = false;
            bean.Isjoueur2Win = !bean.Isjoueur2Win;

            bean.Strmanche1 = null;
            bean.Strmanche2 = null;
            bean.Strmanche3 = null;
            bean.Strmanche4 = null;
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;
        }
        /// <summary>
        /// Pending changes are saved before switching rounds. A failed save shows its error and
        /// keeps the current round loaded, so the edits stay in the list.
        /// </summary>
        private void DataGridniveau_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            if (HasPendingChanges())
            {
                WorkDoneNoData formResult = Save();
                if (!formResult.IsOk)
                {
                    System.Windows.MessageBox.Show(formResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            // Reads CurrentItem, not SelectedItem, to find the level to load. The load is queued
            // at Render priority so the selection change finishes first.
            Currentniveau = DataGridniveau.CurrentItem as niveauBean;
            if (Currentniveau != null)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
                {
                    Changeniveau();
                }));
            }
        }

        /// <summary>
        /// Net effect: both forfeit flags end false and both win flags are cleared. The numeric
        /// manche1 to manche7 values are emptied, not the Strmanche strings, and the row is marked
        /// Modified.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            var bean = checkBox.DataContext as tableaupartieBean;

            bean.IsForfait1 = true;
            bean.IsForfait2 = true;
            bean.IsForfait1 = false;
            bean.IsForfait2 = false;
            bean.Isjoueur1Win = false;
            bean.Isjoueur2Win = false;

            bean.manche1 = null;
            bean.manche2 = null;
            bean.manche3 = null;
            bean.manche4 = null;
            bean.manche5 = null;
            bean.manche6 = null;
            bean.manche7 = null;

            bean.BeanState = BeanState.Modified;

            e.Handled = true;
        }

        #region ClickedEvent

        /// <summary>
        /// IsChecked rendered as "False" means the box has just been unchecked. Removing the
        /// forfeit also clears any winner.
        /// </summary>
        private void Forfait1Column_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            var bean = checkBox.DataContext as tableaupartieBean;

            if (checkBox.IsChecked.HasValue && checkBox.IsChecked.ToString() == "False")
            {
                bean.Isjoueur1Win = false;
                bean.Isjoueur2Win = false;
            }
        }
        private void Forfait2Column_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            var bean = checkBox.DataContext as tableaupartieBean;
            if (checkBox.IsChecked.HasValue && checkBox.IsChecked.ToString() == "False")
            {
                bean.Isjoueur1Win = false;
                bean.Isjoueur2Win = false;
            }
        }

        /// <summary>
        /// Choosing a winner here discards all set scores and forfeits, and marks the row Modified
        /// so Save will pick it up.
        /// </summary>
        private void WinColumn_Clicked(object sender, RoutedEventArgs e)
        {

            var checkBox = sender as CheckBox;
            var bean = checkBox.DataContext as tableaupartieBean;

            bean.Strmanche1 = null;
            bean.Strmanche2 = null;
            bean.Strmanche3 = null;
            bean.Strmanche4 = null;
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;
            bean.IsForfait1 = false;
            bean.IsForfait2 = false;
            bean.IsNotForfait = true;

            bean.BeanState = BeanState.Modified;

            e.Handled = true;
        }
        #endregion
        /// <summary>
        /// The first set has no earlier set, so nothing is checked here.
        /// </summary>
        private void Tbmanche1_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Rejects a set-2 value while set 1 is blank. It shows the message and clears the bound
        /// value. Sets 3 and 4 follow the same rule against every earlier set.
        /// </summary>
        private void Tbmanche2_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            var bean = tb.DataContext as tableaupartieBean;

            if (bean != null && !string.IsNullOrWhiteSpace(tb.Text) && string.IsNullOrWhiteSpace(bean.Strmanche1))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                bean.Strmanche2 = null;
            }
        }

        private void Tbmanche3_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            var bean = tb.DataContext as tableaupartieBean;

            if (bean != null && !string.IsNullOrWhiteSpace(tb.Text) && (string.IsNullOrWhiteSpace(bean.Strmanche2) || string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                bean.Strmanche3 = null;
            }
        }

        private void Tbmanche4_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            var bean = tb.DataContext as tableaupartieBean;

            if (bean != null && !string.IsNullOrWhiteSpace(tb.Text) && (string.IsNullOrWhiteSpace(bean.Strmanche3) || string.IsNullOrWhiteSpace(bean.Strmanche2) || string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                bean.Strmanche4 = null;
            }
        }

        /// <summary>
        /// Unlike sets 2 to 4, which test the box's text, this handler and those for sets 6 and 7
        /// test the bean's own value for their set before checking every earlier set.
        /// </summary>
        private void Tbmanche5_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            var bean = tb.DataContext as tableaupartieBean;

            if (bean != null && !string.IsNullOrWhiteSpace(bean.Strmanche5) && (string.IsNullOrWhiteSpace(bean.Strmanche4) || string.IsNullOrWhiteSpace(bean.Strmanche3) ||string.IsNullOrWhiteSpace(bean.Strmanche2) || string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                bean.Strmanche5 = null;
            }
        }

        private void Tbmanche6_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            var bean = tb.DataContext as tableaupartieBean;

            if (bean != null && !string.IsNullOrWhiteSpace(bean.Strmanche6) && (string.IsNullOrWhiteSpace(bean.Strmanche5) || string.IsNullOrWhiteSpace(bean.Strmanche4) || string.IsNullOrWhiteSpace(bean.Strmanche3) || string.IsNullOrWhiteSpace(bean.Strmanche2) || string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                bean.Strmanche6 = null;
            }
        }

        private void Tbmanche7_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            var bean = tb.DataContext as tableaupartieBean;

            if (bean != null && !string.IsNullOrWhiteSpace(bean.Strmanche7) && (string.IsNullOrWhiteSpace(bean.Strmanche6) || string.IsNullOrWhiteSpace(bean.Strmanche5) || string.IsNullOrWhiteSpace(bean.Strmanche4) || string.IsNullOrWhiteSpace(bean.Strmanche3) || string.IsNullOrWhiteSpace(bean.Strmanche2) || string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                bean.Strmanche7 = null;
            }
        }
        #endregion        
    }
}
