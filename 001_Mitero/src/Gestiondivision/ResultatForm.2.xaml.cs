/*
 * Drives the WPF results sheet of one tableau. It loads the tableau's pools through
 * divisionService, creates matches for any pool that has none, and shows one pool at a time in a
 * match grid (DataGridpartie) and a ranking grid (DataGridRank). ListtableaupartieBean,
 * ListclassementBean, Currentpoule and IsclassementManuel hold the pool on screen. Changepoule
 * refills them. The navigation handlers first refuse to move while a modified match carries an
 * error text, then call Save when HasPendingChanges is true. Set scores are counted per player to
 * colour undecided matches and clear sets entered after a match is decided, and most edits switch
 * the pool back to automatic ranking. Opened must run first, with the navigation bar supplied
 * through the constructor.
 */
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Utils = QuadaVan.Commons.Utils;
namespace Mitero.Gestiondivision
{
    public partial class ResultatForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Grid column index of the first set-score cell. Set j (0-based) sits in column
        /// NUM_COL_START_SETS + j, so sets 1 to 7 use columns 11 to 17; the greying loop, the
        /// painting loop and key navigation all rely on this.
        /// </summary>
        private const int NUM_COL_START_SETS = 11;

        /// <summary>
        /// Every pool of the tableau, filled by FillComponents. Navigation finds a pool by
        /// comparing POUL_CD with the typed or computed number turned into a string.
        /// </summary>
        public List<poule> Listpoule { get; set; }
        /// <summary>
        /// Ranking rows of the pool on screen. DataGridRank is bound to an ordered LINQ query over
        /// this collection rather than to the collection itself, so the query is reassigned to
        /// ItemsSource whenever the ranking changes.
        /// </summary>
        public ObservableCollection<classementBean> ListclassementBean { get; set; }
        /// <summary>
        /// Match rows of the pool on screen, bound directly to DataGridpartie. Position in this
        /// collection is the row index that GetCell and the score-painting code use.
        /// </summary>
        public ObservableCollection<tableaupartieBean> ListtableaupartieBean { get; set; }
        /// <summary>
        /// Per-player columns added by GeneratetableaupartieColumn. They are kept here so they can
        /// be removed again when another pool is shown.
        /// </summary>
        public List<DataGridTemplateColumn> ListColumnSup { get; set; }
        /// <summary>
        /// Number of pools found by FillComponents. It is the upper bound checked when a pool
        /// number is typed or requested.
        /// </summary>
        public int Nbpoule { get; set; }
        /// <summary>
        /// Pool on screen, assigned near the end of Changepoule. Most handlers dereference it
        /// without a null check once Listpoule is not empty.
        /// </summary>
        public poule Currentpoule { get; set; }
        public tableau tableau { get; set; }
        public Mitero.UI.Component.NavBar NavBarpoule { get; set; }
        /// <summary>
        /// Manual ranking mode of the pool on screen, kept equal to Currentpoule.POUL_BL_MANUAL by
        /// SetIsclassementManuel. When false, UpdateClassement recomputes the ranking. When true,
        /// modified ranking rows count as pending, and Save flags them as manual.
        /// </summary>
        bool IsclassementManuel { get; set; }
        string LastStrManche { get; set; }


        /// <summary>
        /// Override for HasPendingChanges: while non-null, its value is returned instead of
        /// scanning the beans. OnClosing sets it to false and Shown resets it to null.
        /// </summary>
        bool? _forcePendingChange = null;

        public ResultatForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The navigation bar must be given here: Opened, FillComponents and every navigation
        /// handler use NavBarpoule, and the parameterless constructor leaves it null.
        /// </summary>
        public ResultatForm(UI.Component.NavBar navBar) : this()
        {
            this.NavBarpoule = navBar;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public string GetTitle()
        {
            string Name = null;

            return Name;
        }

        /// <summary>
        /// Entry point when the form is opened. It stores the key, queues the data load and column
        /// setup, and subscribes to the navigation bar.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {

            this.BeanKey = beanKey;

            // Both calls are queued at the same Render priority, so the dispatcher runs
            // FillComponents before ManageContent, and ManageContent sees the Currentpoule that
            // the load selected.
            Dispatcher.BeginInvoke(
      System.Windows.Threading.DispatcherPriority.Render,
      (Action)(() =>
      {
          FillComponents();
      }
      ));

            Dispatcher.BeginInvoke(
  System.Windows.Threading.DispatcherPriority.Render,
  (Action)(() =>
  {
      ManageContent();
  }
  ));

            // Runs synchronously, before either queued call. Each call adds one more subscription
            // to every navigation bar event, so a second Opened on the same instance would make
            // each handler run twice.
            BindControlToEvent();

        }

        public void Shown()
        {
            _forcePendingChange = null;
        }

        /// <summary>
        /// Returns true to let the form close. Yes saves and closes only when Save succeeds. Cancel
        /// keeps the form open. No, or nothing pending, reaches the end and closes without saving.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                //Un message informe des modifications non enregistrées. Un choix est alors proposé.
                MessageBoxResult DialogResult;
                DialogResult = MessageBox.Show(Properties.MiteroRes.Form_Modified, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                switch (DialogResult)
                {
                    case MessageBoxResult.Yes:
                        // Yes clicked - save first and when validation will be OK, we close
                        var workDoneNoData = Save();
                        if (workDoneNoData.IsOk)
                        {
                            return true;
                        }
                        else
                        {
                            MessageBox.Show(workDoneNoData.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                            // A failed save keeps the form open so the user can correct the data.
                            return false;
                        }
                    case MessageBoxResult.Cancel:
                        // Abort the closing (and keep window visible)
                        return false;
                }
            }

            // Forcefully mark pending changes
            _forcePendingChange = false;

            // Reached after No or when nothing was pending. From here HasPendingChanges reports
            // false until Shown clears the override, even though modified beans may remain.
            return true;
        }

        /// <summary>
        /// Reports unsaved edits. Any match row in the modified state counts. Ranking rows count
        /// only in manual ranking mode.
        /// </summary>
        public bool HasPendingChanges()
        {
            // The override wins over the bean scan. Example: after the user answered No when
            // closing, this returns false while modified rows are still in the lists.
            if (_forcePendingChange != null)
            {
                return _forcePendingChange.Value;
            }

            bool ret = false;

            //analyse données modifiées
            if (ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified).Count() > 0)
            {
                ret = true;
            }

            if (IsclassementManuel && ListclassementBean.Where(clsmt => clsmt.BeanState == BeanState.modified).Count() > 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            WorkDoneNoData workDone = null;



            return workDone;
        }

        /// <summary>
        /// Reloads the shared DbContext, then re-reads the number shown in the navigation bar and
        /// reloads the matching pool.
        /// </summary>
        public void Refresh()
        {
            QuadaVan.ContextManager.RefreshContext(DbContext);

            // Pending edits are not saved on this path: Changepoule replaces both lists with fresh
            // data from the service.
            Dispatcher.BeginInvoke(
System.Windows.Threading.DispatcherPriority.Render,
(Action)(() =>
{
    int numpoule = NavBarpoule.GetNumCurrent();

    if (Listpoule.Count != 0)
    {
        if (!numpoule.Equals(Currentpoule.POUL_CD))
        {
            // FirstOrDefault yields null when no pool has that code. Changepoule then leaves the
            // lists and Currentpoule unchanged.
            var poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
            Changepoule(poule);
        }
    }
}
));
        }

        /// <summary>
        /// Loads every pool of the tableau and shows the first one. Error texts from the service
        /// are collected and shown in a single message box at the end, and the wait cursor is kept
        /// on the main window during the load.
        /// </summary>
        public void FillComponents()
        {
            // The set-entry label is shown only when the division's DIV_BL_SAISIE_MANCHE flag
            // equals 1.
            LblShowSaisieManche.Visibility = tableau.tour.division.DIV_BL_SAISIE_MANCHE == 1 ? Visibility.Visible : Visibility.Collapsed;

            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;

            // Accumulates error texts from every service call. It is shown once after loading if
            // it contains anything besides white space.
            string r = "";

            // New collections replace any earlier ones, so both grids are rebound below rather
            // than keeping references to old lists.
            Listpoule = new List<poule>();
            ListclassementBean = new ObservableCollection<classementBean>();
            ListtableaupartieBean = new ObservableCollection<tableaupartieBean>();

            // Binds an ordered query over the still empty collection: highest NbPointTotal first,
            // ties broken by ascending classement.
            DataGridRank.ItemsSource = ListclassementBean.OrderByDescending(i => i.NbPointTotal).ThenBy(i => i.classement);
            DataGridpartie.ItemsSource = ListtableaupartieBean;

            var resultworkDone = divisionService.SearchpouleBean(DbContext, tableau);
            if (resultworkDone.IsOk)
            {
                var tabpoule = resultworkDone.Data;
                foreach (var poule in tabpoule)
                {
                    // Only pools whose match collection is loaded but empty get matches generated.
                    // A null collection is skipped. A generation failure is logged and added to r,
                    // and the loop continues.
                    if (poule.tableau_parties != null && poule.tableau_parties.Count <= 0)
                    {
                        var Workdone = divisionService.GeneratepartieOfpoule(DbContext, poule, tableau);
                        if (!Workdone.IsOk)
                        {
                            r += Workdone.ErrorMessage;
                            App.Logger.Error(Workdone.ErrorMessage);
                        }
                    }
                }

                // Queries the pools again so that matches generated in the loop above are part of
                // the pools kept in Listpoule.
                tabpoule = divisionService.SearchpouleBean(DbContext, tableau).Data;
                Listpoule = tabpoule.ToList();
            }
            else
            {
                r += resultworkDone.ErrorMessage;
                App.Logger.Error(resultworkDone.ErrorMessage);
            }

            NavBarpoule.SetNameItem(Properties.MiteroRes.Form_poule);
            // Shows 0 until Changepoule sets the real pool code. With no pools it stays 0, and
            // Currentpoule is not changed.
            NavBarpoule.SetNumCurrent("0");
            Nbpoule = Listpoule.Count;
            NavBarpoule.SetNbItem(Nbpoule.ToString());

            // With an empty list both grids stay empty and no pool becomes current.
            if (Listpoule.Count > 0)
            {
                r += Changepoule(Listpoule[0]);
            }

            if (!string.IsNullOrWhiteSpace(r))
            {
                MessageBox.Show(r, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Puts keyboard focus on the pool-number box of the navigation bar so a number can be
            // typed at once.
            NavBarpoule.GetCbNumCurrent().Focus();
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            // The match column header shows how many match rows the grid holds.
            nbPartiesPoule.Header = DataGridpartie.Items.Count;

            // Honours a pool requested through Global.IndexTargetedPoule right after loading.
            // Nothing happens when that value is -1.
            MyTimer_Tick();
        }

        /// <summary>
        /// Sets the visible columns. Either the corporate club column or the plain club column is
        /// shown, depending on DIV_BL_CORPO. Either the manual or the automatic ranking column is
        /// shown, depending on whether the pool's key is in Global.PoulesClassementManuel.
        /// </summary>
        public void ManageContent()
        {
            if (tableau.tour.division.DIV_BL_CORPO == 1)
            {
                clubCorpoColumn.Visibility = Visibility.Visible;
                clubColumn.Visibility = Visibility.Collapsed;
            }
            else
            {
                clubCorpoColumn.Visibility = Visibility.Collapsed;
                clubColumn.Visibility = Visibility.Visible;
            }
            if (Currentpoule != null)
            {
                // The key joins TAB_ID and POUL_ID as text with no separator. Example: tableau 12
                // and pool 3 give "123". SetIsclassementManuel builds the same key.
                if (Global.PoulesClassementManuel.Contains(tableau.TAB_ID.ToString() + Currentpoule.POUL_ID.ToString()))
                {
                    classementAutoColumn.Visibility = Visibility.Collapsed;
                    classementManuColumn.Visibility = Visibility.Visible;
                    // Records the mode on screen for other code: 1 while the manual column is
                    // shown, 2 while the automatic column is shown.
                    Global.UpdateMainWindowClassementManuel = 1;
                }
                else
                {
                    classementAutoColumn.Visibility = Visibility.Visible;
                    classementManuColumn.Visibility = Visibility.Collapsed;
                    Global.UpdateMainWindowClassementManuel = 2;
                }
            }
        }

        /// <summary>
        /// Saves pending edits first and gives up on the printout if the save fails. It then opens
        /// the print dialog modally over the main window with every pool, not only the one on
        /// screen.
        /// </summary>
        public void Print()
        {
            if (HasPendingChanges())
            {
                var workDoneNoData = Save();
                if (!workDoneNoData.IsOk)
                {
                    MessageBox.Show(workDoneNoData.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            Edition.PopupPrintpouleResults pouleResult = new Edition.PopupPrintpouleResults(Listpoule,DbContext);
            pouleResult.Owner = Application.Current.MainWindow;

            pouleResult.ShowDialog();
        }

        /// <summary>
        /// Writes modified match rows, then modified ranking rows, then the pool's manual flag, and
        /// reloads the ranking when edits are still pending. The result is an error built from the
        /// collected messages, or the result of SaveAllpoule.
        /// </summary>
        public WorkDoneNoData Save()
        {
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            string strerror = "";

            //on sauvegarde les données en cours
            //analyse données modifiées
            foreach (tableaupartieBean item in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified))
            {
                // An error text made only of five line breaks is treated as no error. Any other
                // non-empty text replaces strerror and ends the loop.
                if (!string.IsNullOrEmpty(item.Error) && item.Error != "\n\n\n\n\n")
                {
                    strerror = item.Error;
                    App.Logger.Error(item.Error);
                    break;
                }

                var workDone = divisionService.SavetableaupartieFromBean(DbContext, item, true);
                if (!workDone.IsOk)
                {
                    // Service failures do not stop the loop. Each message is appended on a new
                    // line and the next row is still saved.
                    strerror += "\n" + workDone.ErrorMessage;
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }

            // Runs even when a match error stopped the loop above. Each modified ranking row is
            // tagged with the current mode before it is written.
            foreach (classementBean item in ListclassementBean.Where(clsmt => clsmt.BeanState == BeanState.modified))
            {
                if (IsclassementManuel)
                {
                    item.classementManuel = true;
                }
                else
                {
                    item.classementManuel = false;
                }
                var workDone = divisionService.SaveclassementFromBean(DbContext, item);
                if (!workDone.IsOk)
                {
                    strerror += "\n" + workDone.ErrorMessage;
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }
            WorkDoneNoData resultworkDone;
            // When any message was collected, DbContext.SaveChanges is not called in this method
            // and the pool's manual flag is not written.
            if (!string.IsNullOrWhiteSpace(strerror))
            {
                resultworkDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, strerror);
            }
            else
            {
                new pouleForm();
                List<poule> tabpoule = new List<poule>();

                // Stores the current mode on the pool before it is saved, so the mode is restored
                // when the pool is shown again.
                Currentpoule.POUL_BL_MANUAL = IsclassementManuel ? (short)1 : (short)0;
                tabpoule.Add(Currentpoule);

                //on sauvegarde
                resultworkDone = divisionService.SaveAllpoule(DbContext, tabpoule, tableau);
                // A SaveAllpoule failure shows its own message box and is returned, but
                // SaveChanges below is still called.
                if (!resultworkDone.IsOk)
                {
                    MessageBox.Show("Erreur sur l'enregistrement - " + resultworkDone.ErrorMessage);
                }

                DbContext.SaveChanges();
            }

            var columnRank = DataGridRank.Columns[3];
            // Reassigns the ordered query so the ranking grid shows the new totals in the new
            // order.
            DataGridRank.ItemsSource = ListclassementBean.OrderByDescending(i => i.NbPointTotal).ThenBy(i => i.classement);

            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;


            // If rows are still marked modified after saving, the ranking rows are reloaded from
            // the service and their match lists rebuilt. The same result is returned in every
            // case.
            if (HasPendingChanges())
            {
                var Workresult = divisionService.GetclassementBeanOfpoule(Currentpoule);
                if (Workresult.IsOk)
                {
                    var resuBean = Workresult.Data;

                    ListclassementBean.Clear();
                    // Rows are added with classementManuel false first. Each row's
                    // ListTableauPartie gets every match in which it is player 1 or player 2.
                    foreach (var bean in resuBean.OrderBy(i => i.classementManuel))
                    {
                        bean.ListTableauPartie.AddRange(ListtableaupartieBean.Where(obj => (obj.joueur1classementId == bean.ID) || (obj.joueur2classementId == bean.ID)));
                        ListclassementBean.Add(bean);
                    }
                    return resultworkDone;
                }
                else
                {
                    strerror = strerror + "\n" + Workresult.ErrorMessage;

                    App.Logger.Error(Workresult.ErrorMessage);
                }
            }
            return resultworkDone;
        }

        /// <summary>
        /// Shows the given pool and returns the collected error texts, each prefixed with a line
        /// break, or an empty string. A null pool changes no list and no current pool, but the
        /// score check and greying below still run on the rows already shown.
        /// </summary>
        public string Changepoule(poule poule)
        {
            string strerror = "";
            if (poule != null)
            {
                //tableaupartieBean
                var resultworkDone = divisionService.GettableaupartieBeanOfpoule(DbContext, poule);
                if (resultworkDone.IsOk)
                {
                    var resuBean = resultworkDone.Data;
                    // The list is cleared only when the service call succeeds. On failure the
                    // previous pool's matches stay on screen.
                    ListtableaupartieBean.Clear();
                    foreach (var bean in resuBean)
                    {
                        ListtableaupartieBean.Add(bean);
                    }

                }
                else
                {
                    strerror = strerror + "\n" + resultworkDone.ErrorMessage;
                    App.Logger.Error(resultworkDone.ErrorMessage);
                }

                nbPartiesPoule.Header = DataGridpartie.Items.Count;




                //classementBean
                var Workresult = divisionService.GetclassementBeanOfpoule(poule);
                if (Workresult.IsOk)
                {
                    var resuBean = Workresult.Data;

                    ListclassementBean.Clear();
                    // Ranking rows are linked to the matches just loaded, so the match list must
                    // be filled before this loop.
                    foreach (var bean in resuBean.OrderBy(i => i.classementManuel))
                    {
                        bean.ListTableauPartie.AddRange(ListtableaupartieBean.Where(obj => (obj.joueur1classementId == bean.ID) || (obj.joueur2classementId == bean.ID)));

                        ListclassementBean.Add(bean);
                    }
                }
                else
                {
                    strerror = strerror + "\n" + Workresult.ErrorMessage;
                    App.Logger.Error(Workresult.ErrorMessage);
                }

                // Recomputes the ranking only when the pool is not in manual mode. The new pool is
                // not yet current here, and this call does not use Currentpoule.
                UpdateClassement(poule.POUL_BL_MANUAL == 1);

                // Set before GeneratetableaupartieColumn and SetIsclassementManuel, because both
                // read Currentpoule.
                Currentpoule = poule;
                NavBarpoule.SetNumCurrent(poule.POUL_CD);
                GeneratetableaupartieColumn();
                // Syncs the mode flag and the global key list with the pool's stored flag, then
                // refreshes the column visibility.
                SetIsclassementManuel(poule.POUL_BL_MANUAL == 1);
            }
            // With init true no cells are painted, but sets entered after a match was already
            // decided are still cleared from the beans.
            UpdateScoreValidity(true);
            // For divisions with fewer than 7 sets, every unused set cell is greyed and disabled.
            // Example: with 5 sets, j runs over 5 and 6, so columns 16 and 17 of each row are
            // locked.
            if (tableau.tour.division.DIV_NB_MANCHE_POULE < 7)
            {
                try
                {
                    for (int i = 0; i < ListtableaupartieBean.Count; i++)
                    {
                        for (int j = tableau.tour.division.DIV_NB_MANCHE_POULE; j < 7; j++)
                        {
                            DataGridCell cell = GetCell(i, NUM_COL_START_SETS + j);
                            TextBox tb = GetVisualChild<TextBox>(cell);
                            tb.Background = System.Windows.Media.Brushes.DarkGray;
                            tb.IsEnabled = false;
                        }
                    }
                }
                catch
                {

                }
            }

            return strerror;
        }


        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested, then its own subtree,
        /// before the next sibling. The first element of type T found is returned, or null when
        /// none exists.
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
        /// Returns the cell at the given row and column of the match grid, or null when the row
        /// cannot be realized. If the row's cell presenter has not been generated, the row and
        /// column are scrolled into view and the search is retried.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            var rowContainer = GetRow(row);
            if (rowContainer != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    DataGridpartie.ScrollIntoView(rowContainer, DataGridpartie.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                return cell;
            }

            return null;
        }

        /// <summary>
        /// With row virtualization only visible rows have containers. When none exists, layout is
        /// forced and the item is scrolled into view before the container is asked for again, and
        /// the result can still be null.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            DataGridRow Row = (DataGridRow)DataGridpartie.ItemContainerGenerator.ContainerFromIndex(index);
            if (Row == null)
            {
                DataGridpartie.UpdateLayout();
                DataGridpartie.ScrollIntoView(DataGridpartie.Items[index]);
                Row = (DataGridRow)DataGridpartie.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return Row;
        }

        /// <summary>
        /// Rebuilds the per-player columns for the pool on screen. Old extra columns are removed
        /// first so that columns never pile up across pool changes.
        /// </summary>
        public void GeneratetableaupartieColumn()
        {

            if (ListColumnSup == null)
            {
                ListColumnSup = new List<DataGridTemplateColumn>();
            }
            else
            {
                foreach (var column in ListColumnSup)
                {
                    DataGridpartie.Columns.Remove(column);

                }

                ListColumnSup.Clear();
            }

            // Without a current pool or a meeting grid, the extra columns are only removed.
            if (Currentpoule != null && Currentpoule.grille_rencontre != null)
            {
                // One column per team in the grid. Example: GRIL_NB_EQUIPE 4 gives columns J1 to
                // J4, bound to ListNumjoueurWin[0] to [3] of each match row.
                for (int i = 0; i < Currentpoule.grille_rencontre.GRIL_NB_EQUIPE; i++)
                {
                    var column = new DataGridTemplateColumn();
                    column.Width = 30;
                    column.Header = "J" + (i + 1).ToString();

                    FrameworkElementFactory label = new FrameworkElementFactory(typeof(TextBlock));

                    Binding binding = new Binding();
                    binding.Path = new PropertyPath("ListNumjoueurWin[" + i.ToString() + "]");
                    binding.NotifyOnSourceUpdated = true;
                    label.SetValue(TextBlock.TextProperty, binding);

                    label.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);

                    var itemTemplat = new DataTemplate();
                    itemTemplat.VisualTree = label;
                    column.CellTemplate = itemTemplat;

                    ListColumnSup.Add(column);
                    // Columns are appended at the end, so existing indexes, including the set
                    // columns from NUM_COL_START_SETS, stay the same.
                    DataGridpartie.Columns.Add(column);
                }



            }

        }

        #region Method

        #region Private


        /// <summary>
        /// Routes the navigation bar's previous, next, number-selection and key events to this
        /// form.
        /// </summary>
        private void BindControlToEvent()
        {
            NavBarpoule.BtnPrevious.Click += new System.Windows.RoutedEventHandler(this.BtnPrevious_Click);
            NavBarpoule.CbNumCurrent.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CbNumCurrent_SelectionChanged);
            NavBarpoule.BtnNext.Click += new System.Windows.RoutedEventHandler(this.BtnNext_Click);
            NavBarpoule.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.NavBarpoule_PreviewKeyDown);
        }



        /// <summary>
        /// In automatic mode, CalculClassement works from the current match and ranking rows. The
        /// ordered query is then reassigned in both modes so the grid re-sorts.
        /// </summary>
        private void UpdateClassement(bool classementManuel)
        {
            if (!classementManuel)
            {
                divisionService.CalculClassement(ListtableaupartieBean.ToList(), ListclassementBean.ToList(), classementManuel);
            }

            DataGridRank.ItemsSource = ListclassementBean.OrderByDescending(i => i.NbPointTotal).ThenBy(i => i.classement);
        }



        #endregion

        #endregion

        #region classement

        /// <summary>
        /// Changes the ranking mode of the pool on screen and keeps three places in step: this
        /// flag, the pool's POUL_BL_MANUAL, and the key list in Global.PoulesClassementManuel.
        /// </summary>
        public void SetIsclassementManuel(bool value)
        {
            IsclassementManuel = value;

            if (Currentpoule != null)
            {
                Currentpoule.POUL_BL_MANUAL = value ? (short)1 : (short)0;

                if (value)
                {
                    // Each call with true adds the key again, so the list can hold several copies;
                    // the removal loop below removes all of them.
                    Global.PoulesClassementManuel.Add(tableau.TAB_ID.ToString() + Currentpoule.POUL_ID.ToString());
                }
                else
                {
                    for (int i = 0; i < Global.PoulesClassementManuel.Count; i++)
                    {
                        if (Global.PoulesClassementManuel[i] == tableau.TAB_ID.ToString() + Currentpoule.POUL_ID.ToString())
                        {
                            Global.PoulesClassementManuel.RemoveAt(i);
                            // Stepping back after RemoveAt keeps the next element from being
                            // skipped. Example: with two copies at 0 and 1, removing 0 shifts the
                            // second copy to 0, and i returns to 0 to test it.
                            i--;
                        }
                    }

                }
            }

            // Updates the visible ranking column to the new mode.
            ManageContent();
        }


        /// <summary>
        /// Moves to the previous pool, wrapping from the first to the last. Nothing moves while a
        /// modified match carries an error text, and in that case the event is not marked handled.
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            string strerror = "";
            //on sauvegarde les données en cours
            //analyse données modifiées
            foreach (var item in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified))
            {
                if (!string.IsNullOrEmpty(item.Error) && item.Error != "\n\n\n\n\n")
                {
                    strerror = item.Error;
                    App.Logger.Error(item.Error);
                    break;
                }

            }
            if (!string.IsNullOrWhiteSpace(strerror))
            {
                WorkDoneNoData resultworkDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, strerror);
                MessageBox.Show(resultworkDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                int numpoule = NavBarpoule.GetNumCurrent();
                // Wraps around. Example with 4 pools: from 3 it goes to 2, and from 1 it goes to
                // 4.
                numpoule = numpoule - 1 <= 0 ? Listpoule.Count : numpoule - 1;

                if (Listpoule.Count != 0)
                {
                    if (!numpoule.Equals(Currentpoule.POUL_CD))
                    {
                        var poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();

                        // Pending edits are saved before the lists are replaced. A failed save
                        // shows its message and the pool stays on screen.
                        if (HasPendingChanges())
                        {
                            WorkDoneNoData wd = Save();
                            if (!wd.IsOk)
                            {
                                MessageBox.Show(wd.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }

                        Changepoule(poule);
                    }
                }
                else
                {
                    MessageBox.Show(Properties.MiteroRes.Error_Listpoule_Empty, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                ManageContent();
                e.Handled = true;
            }
        }


        /// <summary>
        /// Reacts to a pool number chosen in the navigation bar. It uses the same error gate and
        /// save-before-switch rule as the buttons, and rejects numbers outside 1 to Nbpoule.
        /// </summary>
        private void CbNumCurrent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strerror = "";
            //on sauvegarde les données en cours
            //analyse données modifiées
            foreach (var item in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified))
            {
                if (!string.IsNullOrEmpty(item.Error) && item.Error != "\n\n\n\n\n")
                {
                    strerror = item.Error;
                    App.Logger.Error(item.Error);
                    break;
                }

            }
            if (!string.IsNullOrWhiteSpace(strerror))
            {
                WorkDoneNoData resultworkDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, strerror);
                MessageBox.Show(resultworkDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                int numpoule = NavBarpoule.GetNumCurrent();
                if (Listpoule.Count != 0)
                {
                    // Valid numbers run from 1 to Nbpoule. Example with 4 pools: 0 or 5 shows the
                    // range message, which includes the pool count.
                    if (numpoule <= Nbpoule && numpoule > 0)
                    {

                        if (!numpoule.Equals(Currentpoule.POUL_CD))
                        {
                            var poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();

                            if (HasPendingChanges())
                            {
                                WorkDoneNoData wd = Save();
                                if (!wd.IsOk)
                                {
                                    MessageBox.Show(wd.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }

                            Changepoule(poule);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format(Properties.MiteroRes.Error_Numpoule_Range, Nbpoule), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(Properties.MiteroRes.Error_Listpoule_Empty, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                ManageContent();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves to the next pool, wrapping from the last to the first, with the same error gate
        /// and save-before-switch rule as the previous button.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            string strerror = "";
            //on sauvegarde les données en cours
            //analyse données modifiées
            foreach (var item in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified))
            {
                if (!string.IsNullOrEmpty(item.Error) && item.Error != "\n\n\n\n\n")
                {
                    strerror = item.Error;
                    App.Logger.Error(item.Error);
                    break;
                }

            }
            if (!string.IsNullOrWhiteSpace(strerror))
            {
                WorkDoneNoData resultworkDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, strerror);
                MessageBox.Show(resultworkDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                int numpoule = NavBarpoule.GetNumCurrent();
                // Wraps around. Example with 4 pools: from 2 it goes to 3, and from 4 it goes to
                // 1.
                numpoule = numpoule + 1 > Listpoule.Count ? 1 : numpoule + 1;

                if (Listpoule.Count != 0)
                {
                    if (!numpoule.Equals(Currentpoule.POUL_CD))
                    {
                        var poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                        if (HasPendingChanges())
                        {
                            var workDoneNoData = Save();
                            if (!workDoneNoData.IsOk)
                            {
                                MessageBox.Show(workDoneNoData.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }

                        Changepoule(poule);
                    }
                }
                else
                {
                    MessageBox.Show(Properties.MiteroRes.Error_Listpoule_Empty, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                ManageContent();
                e.Handled = true;
            }
        }



        /// <summary>
        /// Re-evaluates the row bound to the given set box. When all seven sets are blank, both
        /// winner flags are cleared first, so an emptied match has no winner.
        /// </summary>
        private void ManageMancheChanged(TextBox lostFocusManche)
        {
            var textBox = lostFocusManche;
            string strManche = textBox.Text;
            int strManchenb = 0;

            var tableaupartieBean = textBox.DataContext as tableaupartieBean;

            if (tableaupartieBean != null
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche1))
                 && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche2))
                 && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche3))
                 && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche4))
                 && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche5))
                 && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche6))
                 && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche7)))
            {
                tableaupartieBean.Isjoueur1Win = false;
                tableaupartieBean.Isjoueur2Win = false;
            }

            // IndexOf returns -1 when the grid has no current item.
            int currentIndex = DataGridpartie.Items.IndexOf(DataGridpartie.CurrentItem); ;

            UpdateScoreValidity(tableaupartieBean, currentIndex, false);
        }

        /// <summary>
        /// Met à jour la validité du score des parties saisies
        /// </summary>
        /// <param name="init">Si vrai (chargement de la feuille de match), l'affichage des cellules n'est pas mis à jour</param>
        private void UpdateScoreValidity(bool init, bool bSetTextFocus = false)
        {
            // Row indexes follow the collection order, so they match grid rows.
            int currentIndex;
            // Nothing to check before FillComponents has created the list.
            if (ListtableaupartieBean == null)
                return;
            currentIndex = 0;
            foreach (tableaupartieBean item in ListtableaupartieBean)
            {
                // Rows flagged BlPartieNJ are not checked, but the index still advances so later
                // rows keep their grid position.
                if (!item.BlPartieNJ)
                    UpdateScoreValidity(item, currentIndex, init, bSetTextFocus);
                currentIndex++;
            }
        }

        /// <summary>
        /// Writes a value into set 1 to 7 of the bean by its 1-based number. Any other number
        /// changes nothing.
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
            }
        }

        /// <summary>
        /// Tells whether one side has already won the majority of sets. It uses the same counting
        /// as UpdateScoreValidity and likewise clears any set entered after that point, but paints
        /// nothing.
        /// </summary>
        private bool IsScoreComplet(tableaupartieBean bean)
        {
            bool scoreComplet = false;
            int manchesGagneJ1 = 0, manchesGagneJ2 = 0;
            var lManches = new List<string>();

            lManches.Add(bean.Strmanche1);
            lManches.Add(bean.Strmanche2);
            lManches.Add(bean.Strmanche3);
            lManches.Add(bean.Strmanche4);
            lManches.Add(bean.Strmanche5);
            // Sets 6 and 7 are examined only when the pool's division plays 7 sets. Without a
            // current pool or division, the score counts as not complete.
            if (Currentpoule == null || Currentpoule.division == null)
                return false;
            if (Currentpoule.division.DIV_NB_MANCHE_POULE == 7)
            {
                lManches.Add(bean.Strmanche6);
                lManches.Add(bean.Strmanche7);
            }
            bool bScoreIncoherent = false;

            // Sets needed to win: DIV_NB_MANCHE_POULE / 2 + 1 with integer division. Example: 3
            // gives 2, 5 gives 3, and 7 gives 4.
            int iNbManchesToSet = tableau.tour.division.DIV_NB_MANCHE_POULE / 2 + 1;

            int indexManche = 1;
            foreach (string smanche in lManches)
            {
                // A non-blank set after the match is decided is erased from the bean. It is still
                // counted below because the loop reads its own copy of the value.
                if (scoreComplet && !string.IsNullOrWhiteSpace(smanche))
                {
                    bScoreIncoherent = true;
                    SetMancheValue(bean, indexManche, null);
                }

                // "-0" counts for manchesGagneJ1. Without this test it would parse as 0 and count
                // for manchesGagneJ2, as "0" does.
                if (smanche == "-0")
                    manchesGagneJ1++;
                else if (IsScoreValid(smanche))
                {
                    if (int.Parse(smanche) >= 0)
                    {
                        manchesGagneJ2++;
                    }
                    else
                    {
                        manchesGagneJ1++;
                    }
                }

                if (manchesGagneJ1 == iNbManchesToSet || manchesGagneJ2 == (iNbManchesToSet))
                    scoreComplet = true;

                indexManche++;
            }
            return scoreComplet;
        }

        /// <summary>
        /// Counts sets for one row, clears sets entered after the match was decided, and, unless
        /// init is true, paints the row's set cells. It also warns about a set too many and queues
        /// the search for the next open row.
        /// </summary>
        private void UpdateScoreValidity(tableaupartieBean bean, int currentIndex, bool init, bool bSetTextFocus = false)
        {
            int manchesGagneJ1 = 0, manchesGagneJ2 = 0;

            var lManches = new List<string>();

            lManches.Add(bean.Strmanche1);
            lManches.Add(bean.Strmanche2);
            lManches.Add(bean.Strmanche3);
            lManches.Add(bean.Strmanche4);
            lManches.Add(bean.Strmanche5);
            if (Currentpoule == null || Currentpoule.division == null)
                return;
            if (Currentpoule.division.DIV_NB_MANCHE_POULE == 7)
            {
                lManches.Add(bean.Strmanche6);
                lManches.Add(bean.Strmanche7);
            }
            bool scoreComplet = false, bScoreIncoherent = false;

            // Majority needed to win, as in IsScoreComplet: 3 for a best of 5.
            int iNbManchesToSet = tableau.tour.division.DIV_NB_MANCHE_POULE / 2 + 1;

            int indexManche = 1;
            foreach (string smanche in lManches)
            {
                if (scoreComplet && !string.IsNullOrWhiteSpace(smanche))
                {
                    bScoreIncoherent = true;
                    SetMancheValue(bean, indexManche, null);
                }

                if (smanche == "-0")
                    manchesGagneJ1++;
                else if (IsScoreValid(smanche))
                {
                    if (int.Parse(smanche) >= 0)
                    {
                        manchesGagneJ2++;
                    }
                    else
                    {
                        manchesGagneJ1++;
                    }
                }

                if (manchesGagneJ1 == iNbManchesToSet || manchesGagneJ2 == (iNbManchesToSet))
                    scoreComplet = true;

                indexManche++;
            }

            // Salmon marks a match that has started but is undecided: at least one set counted and
            // neither side above half the sets. Example for 5 sets: 2-1 is salmon, while 3-1 and
            // 0-0 stay white.
            var scoreBrush = (manchesGagneJ1 <= (tableau.tour.division.DIV_NB_MANCHE_POULE / 2) && manchesGagneJ2 <= (tableau.tour.division.DIV_NB_MANCHE_POULE / 2))
                 && ((manchesGagneJ1 > 0 || manchesGagneJ2 > 0)) ? System.Windows.Media.Brushes.DarkSalmon : System.Windows.Media.Brushes.White;

            if (!init)
            {
                // Paints only the sets the division plays, from column 11 up to 11 +
                // DIV_NB_MANCHE_POULE - 1.
                for (int i = NUM_COL_START_SETS; i < NUM_COL_START_SETS + Currentpoule.division.DIV_NB_MANCHE_POULE; i++)
                {
                    DataGridCell cell = Utils.GetCell(DataGridpartie, currentIndex, i);
                    if (cell != null)
                    {
                        TextBox tb = Utils.GetVisualChild<TextBox>(cell);
                        tb.Background = scoreBrush;
                    }
                }
                // The warning is shown only outside init, so loading a pool clears extra sets
                // without telling the user.
                if (bScoreIncoherent)
                {
                    MessageBox.Show(
                   "Vous avez saisi une manche de trop. Le score de la partie est déjà déterminé.",
                   Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // When the match is decided, the next row whose first set box is enabled is looked
                // up after rendering, wrapping from the last row to row 0. Focus moves there, with
                // the caret at the end of the text, only when bSetTextFocus is true.
                if (scoreComplet)
                    this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    (Action)(() =>
                    {
                        for (; ; )
                        {
                            currentIndex++;
                            if (currentIndex == DataGridpartie.Items.Count)
                                currentIndex = 0;
                            DataGridCell cell = Utils.GetCell(DataGridpartie, currentIndex, NUM_COL_START_SETS);
                            if (cell != null)
                            {
                                var tbP = Utils.GetVisualChild<TextBox>(cell);
                                if (tbP != null && tbP.IsEnabled)
                                {
                                    if (bSetTextFocus)
                                    {
                                        tbP.Focus();
                                        tbP.SelectionStart = tbP.Text.Length;
                                        tbP.SelectionLength = 0;

                                    }
                                    break;
                                }
                            }
                        }
                    }
                    ));
            }
        }


        /// <summary>
        /// True when the text parses as a short, from -32768 to 32767. Null, blank or non-numeric
        /// text returns false.
        /// </summary>
        public bool IsScoreValid(string Score)
        {

            short result;
            return short.TryParse(Score, out result);
        }

        /// <summary>
        /// Runs after a set box loses focus. It re-evaluates and repaints the row, lets the bean
        /// decide its winner, switches the pool back to automatic ranking, and queues the ranking
        /// recompute.
        /// </summary>
        private void TextBoxmanche_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            var tableaupartieBean = textBox.DataContext as tableaupartieBean;

            if (tableaupartieBean != null
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche1))
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche2))
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche3))
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche4))
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche5))
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche6))
                && (string.IsNullOrWhiteSpace(tableaupartieBean.Strmanche7)))
            {
                tableaupartieBean.Isjoueur1Win = false;
                tableaupartieBean.Isjoueur2Win = false;
            }
            var currentIndex = DataGridpartie.Items.IndexOf(DataGridpartie.CurrentItem);
            UpdateScoreValidity(tableaupartieBean, currentIndex, false);

            tableaupartieBean.CheckWinner();

            // A score change always ends manual ranking mode for the pool.
            SetIsclassementManuel(false);

            // Queued so the recompute runs after the current focus event completes.
            this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Render,
                    (Action)(() =>
                    {
                        this.UpdateClassement(IsclassementManuel);
                    }
                    ));
        }


        /// <summary>
        /// Reacts to the forfeit box of a ranking row. BoolForfait already holds the new state when
        /// this runs. Checking asks for confirmation and rewrites that player's matches as
        /// forfeits. Unchecking clears them.
        /// </summary>
        private void CheckBoxForfaitclassement_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            var currentclassementBean = cb.DataContext as classementBean;

            var forfait = currentclassementBean.BoolForfait;

            if (forfait)
            {
                var result = MessageBox.Show(
           Properties.MiteroRes.Msg_Forfait_classement,
           Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    SetIsclassementManuel(false);
                    // Only played matches of this player are changed: rows flagged BlPartieNJ are
                    // left alone.
                    foreach (tableaupartieBean tab in ListtableaupartieBean.Where(tab => (((currentclassementBean.ID == tab.joueur1classementId) || (currentclassementBean.ID == tab.joueur2classementId)) && (!tab.BlPartieNJ))))
                    {
                        if (currentclassementBean.ID == tab.joueur1classementId)
                        {
                            tab.IsForfait1 = true;
                            // Scores are rewritten only in matches whose first set is already
                            // filled. Empty matches just get the forfeit flag.
                            if (!string.IsNullOrWhiteSpace(tab.Strmanche1))
                            {
                                tab.Strmanche1 = "-0";
                                tab.Strmanche2 = "-0";
                                // Exactly the majority of sets is filled. Example: 3 sets fill
                                // sets 1 and 2, 5 sets fill sets 1 to 3, and 7 sets fill sets 1 to
                                // 4.
                                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 3)
                                    tab.Strmanche3 = "-0";
                                else
                                    tab.Strmanche3 = null;
                                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 5)
                                    tab.Strmanche4 = "-0";
                                else
                                    tab.Strmanche4 = null;
                                tab.Strmanche5 = null;
                                tab.Strmanche6 = null;
                                tab.Strmanche7 = null;
                            }
                        }
                        else
                        {
                            tab.IsForfait2 = true;
                            if (!string.IsNullOrWhiteSpace(tab.Strmanche1))
                            {
                                // On the player 2 side the sets are written as "0", which counts
                                // for manchesGagneJ2, while the player 1 side uses "-0", which
                                // counts for manchesGagneJ1.
                                tab.Strmanche1 = "0";
                                tab.Strmanche2 = "0";
                                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 3)
                                    tab.Strmanche3 = "0";
                                else
                                    tab.Strmanche3 = null;
                                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 5)
                                    tab.Strmanche4 = "0";
                                else
                                    tab.Strmanche4 = null;

                                tab.Strmanche5 = null;
                                tab.Strmanche6 = null;
                                tab.Strmanche7 = null;
                            }
                        }
                    }
                    // Answering No changes nothing in the matches.
                    UpdateClassement(IsclassementManuel);
                }
            }
            else
            {
                // Unchecking erases all seven sets of every played match of this player, whatever
                // they held, and clears the forfeit flag on that side.
                foreach (tableaupartieBean tab in ListtableaupartieBean.Where(tab => (((currentclassementBean.ID == tab.joueur1classementId) || (currentclassementBean.ID == tab.joueur2classementId)) && (!tab.BlPartieNJ))))
                {
                    if (currentclassementBean.ID == tab.joueur1classementId)
                    {
                        tab.IsForfait1 = false;
                    }
                    else
                    {
                        tab.IsForfait2 = false;
                    }
                    tab.Strmanche1 = null;
                    tab.Strmanche2 = null;
                    tab.Strmanche3 = null;
                    tab.Strmanche4 = null;
                    tab.Strmanche5 = null;
                    tab.Strmanche6 = null;
                    tab.Strmanche7 = null;
                }

                UpdateClassement(IsclassementManuel);
            }
            e.Handled = true;
        }
        #endregion


        /// <summary>
        /// Attaches the lost-focus, got-focus and key handlers to each set box when it is loaded
        /// into the grid.
        /// </summary>
        private void TexBoxmanche_Loaded(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            tb.LostFocus += new System.Windows.RoutedEventHandler(TextBoxmanche_LostFocus);
            tb.GotKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(TextBoxmanche_GotFocus);
            tb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(TextBoxmanche_PreviewKeyDown);
        }





        private void joueur1NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void joueur2NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Choosing a winner directly replaces any set scores. All seven sets are erased, the row
        /// is marked as not a forfeit, and the pool returns to automatic ranking.
        /// </summary>
        private void Win1Column_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            var tableaupartieBean = cb.DataContext as tableaupartieBean;
            tableaupartieBean.IsNotForfait = true;

            tableaupartieBean.Strmanche1 = null;
            tableaupartieBean.Strmanche2 = null;
            tableaupartieBean.Strmanche3 = null;
            tableaupartieBean.Strmanche4 = null;
            tableaupartieBean.Strmanche5 = null;
            tableaupartieBean.Strmanche6 = null;
            tableaupartieBean.Strmanche7 = null;
            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(
                   System.Windows.Threading.DispatcherPriority.Render,
                   (Action)(() =>
                   {
                       UpdateClassement(IsclassementManuel);
                   }
                   ));
        }

        /// <summary>
        /// Same as the player 1 winner box: erases the sets, marks the row as not a forfeit and
        /// recomputes the automatic ranking.
        /// </summary>
        private void Win2Column_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            var tableaupartieBean = cb.DataContext as tableaupartieBean;
            tableaupartieBean.IsNotForfait = true;

            tableaupartieBean.Strmanche1 = null;
            tableaupartieBean.Strmanche2 = null;
            tableaupartieBean.Strmanche3 = null;
            tableaupartieBean.Strmanche4 = null;
            tableaupartieBean.Strmanche5 = null;
            tableaupartieBean.Strmanche6 = null;
            tableaupartieBean.Strmanche7 = null;
            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Render,
                        (Action)(() =>
                        {
                            UpdateClassement(IsclassementManuel);
                        }
                        ));
        }

        /// <summary>
        /// An abandon leaves the set scores as they are. It only switches the pool to automatic
        /// ranking and queues the recompute.
        /// </summary>
        private void Abandon1Column_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            var tableaupartieBean = cb.DataContext as tableaupartieBean;

            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Render,
                        (Action)(() =>
                        {
                            UpdateClassement(IsclassementManuel);
                        }
                        ));
        }

        /// <summary>
        /// Handles both states because it tests IsChecked. Checked writes "-0" into the majority of
        /// sets, for example sets 1 to 3 for 5 sets. Unchecked clears sets 1 to 4. In both cases
        /// sets 5 to 7 are erased.
        /// </summary>
        private void Forfait1Column_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            if (cb.IsChecked == true)
            {
                var tableaupartieBean = cb.DataContext as tableaupartieBean;

                tableaupartieBean.Strmanche1 = "-0";
                tableaupartieBean.Strmanche2 = "-0";
                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 3)
                    tableaupartieBean.Strmanche3 = "-0";
                else
                    tableaupartieBean.Strmanche3 = null;
                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 5)
                    tableaupartieBean.Strmanche4 = "-0";
                else
                    tableaupartieBean.Strmanche4 = null;
            }
            else
            {
                var tableaupartieBean = cb.DataContext as tableaupartieBean;

                tableaupartieBean.Strmanche1 = null;
                tableaupartieBean.Strmanche2 = null;
                tableaupartieBean.Strmanche3 = null;
                tableaupartieBean.Strmanche4 = null;
            }
            tableaupartieBean tab = cb.DataContext as tableaupartieBean;
            tab.Strmanche5 = null;
            tab.Strmanche6 = null;
            tab.Strmanche7 = null;
            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Render,
                        (Action)(() =>
                        {
                            UpdateClassement(IsclassementManuel);
                        }
                        ));
        }

        /// <summary>
        /// Same as the player 1 abandon: scores stay, and the ranking returns to automatic mode and
        /// is recomputed.
        /// </summary>
        private void Abandon2Column_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            var tableaupartieBean = cb.DataContext as tableaupartieBean;

            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Render,
                        (Action)(() =>
                        {
                            UpdateClassement(IsclassementManuel);
                        }
                        ));
        }

        /// <summary>
        /// Mirror of the player 1 forfeit box, writing "0" instead of "-0". Example for 7 sets:
        /// sets 1 to 4 become "0", and sets 5 to 7 are erased.
        /// </summary>
        private void Forfait2Column_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            if (cb.IsChecked == true)
            {
                var tableaupartieBean = cb.DataContext as tableaupartieBean;

                tableaupartieBean.Strmanche1 = "0";
                tableaupartieBean.Strmanche2 = "0";
                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 3)
                    tableaupartieBean.Strmanche3 = "0";
                else
                    tableaupartieBean.Strmanche3 = null;
                if (Currentpoule.division.DIV_NB_MANCHE_POULE > 5)
                    tableaupartieBean.Strmanche4 = "0";
                else
                    tableaupartieBean.Strmanche4 = null;
            }
            else
            {
                var tableaupartieBean = cb.DataContext as tableaupartieBean;

                tableaupartieBean.Strmanche1 = null;
                tableaupartieBean.Strmanche2 = null;
                tableaupartieBean.Strmanche3 = null;
                tableaupartieBean.Strmanche4 = null;
            }
            tableaupartieBean tab = cb.DataContext as tableaupartieBean;
            tab.Strmanche5 = null;
            tab.Strmanche6 = null;
            tab.Strmanche7 = null;
            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Render,
                        (Action)(() =>
                        {
                            UpdateClassement(IsclassementManuel);
                        }
                        ));
        }

        /// <summary>
        /// Selecting all the text is deferred to the dispatcher so it runs after the current focus
        /// change has been processed.
        /// </summary>
        private void TextBoxmanche_GotFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (sender != null)
            {
                Action a = delegate { tb.SelectAll(); };
                this.Dispatcher.BeginInvoke(a);

            }
        }

        /// <summary>
        /// Tab, Return and the arrow keys are taken over for grid navigation between set cells.
        /// Marking them handled stops the box's own behaviour, so Left and Right no longer move the
        /// caret inside the text.
        /// </summary>
        private void TextBoxmanche_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Return || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
            {
                Utils.SetTabTextboxFocusFromKey(DataGridpartie, e.Key, NUM_COL_START_SETS);
                e.Handled = true;
            }
        }

        private void DataGridRank_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #region Timer

        /// <summary>
        /// Opens the pool requested through Global.IndexTargetedPoule, where -1 means no request.
        /// The request is reset to -1 before switching and again at the end, so it is acted on at
        /// most once.
        /// </summary>
        private void MyTimer_Tick()
        {
            //si l'index de la poule ciblée vaut -1 on sort
            if (Global.IndexTargetedPoule == -1)
            {
                return;
            }

            string strerror = "";
            //on sauvegarde les données en cours
            //analyse données modifiées
            foreach (var item in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified))
            {
                if (!string.IsNullOrEmpty(item.Error) && item.Error != "\n\n\n\n\n")
                {
                    strerror = item.Error;
                    App.Logger.Error(item.Error);
                    break;
                }

            }
            if (!string.IsNullOrWhiteSpace(strerror))
            {
                WorkDoneNoData resultworkDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, strerror);
                MessageBox.Show(resultworkDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                int numpoule = 0;
                bool isok = int.TryParse(Global.IndexTargetedPoule.ToString(), out numpoule);
                if (isok)
                {
                    Global.IndexTargetedPoule = -1;
                    if (Listpoule.Count.Equals(0))
                    {
                        MessageBox.Show(Properties.MiteroRes.Error_Listpoule_Empty, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // Requested pool numbers outside 1 to Nbpoule show the range message
                        // instead of switching.
                        if (numpoule <= Nbpoule && numpoule > 0)
                        {
                            if (!numpoule.Equals(Currentpoule.POUL_CD))
                            {
                                var poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                                if (this.HasPendingChanges())
                                {
                                    Save();
                                }

                                Changepoule(poule);
                            }
                        }
                        else
                        {
                            MessageBox.Show(string.Format(Properties.MiteroRes.Error_Numpoule_Range, Nbpoule), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }


                Global.IndexTargetedPoule = -1;
                double width = NavBarpoule.GetCbNumCurrent().Width;
            }
        }
        #region New



        /// <summary>
        /// Only Return in the navigation bar triggers a switch, to the number currently shown. It
        /// uses the same error gate, range check and save-before-switch rule as the number
        /// selection.
        /// </summary>
        private void NavBarpoule_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            string strerror = "";
            //on sauvegarde les données en cours
            //analyse données modifiées
            foreach (var item in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.modified))
            {
                if (!string.IsNullOrEmpty(item.Error) && item.Error != "\n\n\n\n\n")
                {
                    strerror = item.Error;
                    App.Logger.Error(item.Error);
                    break;
                }

            }
            if (!string.IsNullOrWhiteSpace(strerror))
            {
                WorkDoneNoData resultworkDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, strerror);
                MessageBox.Show(resultworkDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);

            }
            else
            {
                int numpoule = NavBarpoule.GetNumCurrent();
                if (Listpoule.Count != 0)
                {
                    if (numpoule <= Nbpoule && numpoule > 0)
                    {
                        if (!numpoule.Equals(Currentpoule.POUL_CD))
                        {
                            var poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                            if (HasPendingChanges())
                            {
                                WorkDoneNoData wd = Save();
                                if (!wd.IsOk)
                                {
                                    MessageBox.Show(wd.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }

                            Changepoule(poule);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format(Properties.MiteroRes.Error_Numpoule_Range, Nbpoule), Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(Properties.MiteroRes.Error_Listpoule_Empty, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                ManageContent();
                e.Handled = true;
            }
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void Tbmanche1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Set scores must be entered in order. Text typed into set 2 while set 1 is blank is
        /// erased from the bean and a message explains why.
        /// </summary>
        private void Tbmanche2_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;

            var bean = tb.DataContext as tableaupartieBean;
            if (bean != null &&
                !string.IsNullOrWhiteSpace(tb.Text) &&
                string.IsNullOrWhiteSpace(bean.Strmanche1))
            {
                string msg = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";

                bean.Strmanche2 = null;

                MessageBox.Show(
                    msg,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Set 3 needs sets 1 and 2 filled. If either is blank, the message is shown and set 3 is
        /// erased.
        /// </summary>
        private void Tbmanche3_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;

            var bean = tb.DataContext as tableaupartieBean;
            if (bean != null &&
                !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(bean.Strmanche2) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string msg = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";

                MessageBox.Show(
                    msg,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                bean.Strmanche3 = null;

            }
        }

        /// <summary>
        /// Set 4 needs sets 1 to 3. Example: with sets 1 and 2 filled and set 3 blank, a value
        /// typed into set 4 is erased.
        /// </summary>
        private void Tbmanche4_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;

            var bean = tb.DataContext as tableaupartieBean;
            if (bean != null &&
                !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(bean.Strmanche3) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche2) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string msg = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(
                    msg,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                bean.Strmanche4 = null;

            }
        }

        /// <summary>
        /// Set 5 needs sets 1 to 4 filled before it accepts a value.
        /// </summary>
        private void Tbmanche5_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;

            var bean = tb.DataContext as tableaupartieBean;
            if (bean != null &&
                !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(bean.Strmanche4) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche3) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche2) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string msg = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(
                    msg,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                bean.Strmanche5 = null;

            }
        }

        /// <summary>
        /// Set 6 needs sets 1 to 5 filled before it accepts a value.
        /// </summary>
        private void Tbmanche6_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;

            var bean = tb.DataContext as tableaupartieBean;
            if (bean != null &&
                !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(bean.Strmanche5) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche4) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche3) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche2) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string msg = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(
                    msg,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                bean.Strmanche6 = null;

            }
        }

        /// <summary>
        /// Set 7 needs all six earlier sets filled before it accepts a value.
        /// </summary>
        private void Tbmanche7_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;

            var bean = tb.DataContext as tableaupartieBean;
            if (bean != null &&
                !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(bean.Strmanche6) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche5) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche4) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche3) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche2) ||
                 string.IsNullOrWhiteSpace(bean.Strmanche1)))
            {
                string msg = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(
                    msg,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                bean.Strmanche7 = null;
            }
        }

        #endregion
        #endregion

    }
}
