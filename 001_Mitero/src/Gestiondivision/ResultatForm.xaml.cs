/*
 * Runs a WPF form for entering match results and standings for the poules of one tableau, showing
 * one poule at a time. A NavBar picks the poule, whose match rows go into ListtableaupartieBean,
 * with set scores in grid columns 11 to 17, and whose standings go into ListclassementBean. Opened
 * queues FillComponents, which loads the poules, generates matches for poules that have none and
 * shows the first one through Changepoule; the navigation handlers refuse rows carrying an Error
 * and save pending edits before calling Changepoule. UpdateScoreValidity checks set entry row by
 * row: it counts the sets each side won, clears sets typed after the match is decided, colours
 * undecided rows and moves on. Score, winner, abandon and match-forfeit edits switch the poule
 * back to automatic ranking and queue UpdateClassement, and Save writes matches, then standings,
 * then the poule before DbContext.SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Mitero.Gestiondivision.Edition;
using Mitero.Properties;
using Mitero.UI.Component;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour ResultatForm.xaml
    /// </summary>
    public partial class ResultatForm : GenericDocument, IFicheTemplateControl, IDocument
    {
        /// <summary>
        /// Grid column index of the set-1 score cell in DataGridpartie; set n sits at
        /// NUM_COL_START_SETS + n - 1, so seven sets occupy columns 11 to 17. GetCell calls, the
        /// greying loop in Changepoule, UpdateScoreValidity and keyboard navigation all compute
        /// cell positions from it; the J columns added by GeneratetableaupartieColumn are appended
        /// after these, leaving the indices unchanged.
        /// </summary>
        private const int NUM_COL_START_SETS = 11;

        /// <summary>
        /// All poules of tableau as loaded by FillComponents; navigation looks a poule up by
        /// comparing POUL_CD with the number chosen in the NavBar as text, so codes are expected to
        /// run from "1" to Nbpoule.
        /// </summary>
        public List<poule> Listpoule { get; set; }

        /// <summary>
        /// Standing rows of the current poule only; Changepoule clears and refills it, and each
        /// bean's ListTableauPartie holds the match rows where it is joueur 1 or joueur 2.
        /// </summary>
        public ObservableCollection<classementBean> ListclassementBean { get; set; }
        /// <summary>
        /// Match rows of the current poule, bound directly as DataGridpartie.ItemsSource, so a row
        /// index in the grid equals the index in this collection as long as the grid is not
        /// re-sorted.
        /// </summary>
        public ObservableCollection<tableaupartieBean> ListtableaupartieBean { get; set; }

        /// <summary>
        /// Player columns added by GeneratetableaupartieColumn, kept so they can be removed before
        /// the next poule's columns are built.
        /// </summary>
        public List<DataGridTemplateColumn> ListColumnSup { get; set; }

        /// <summary>
        /// Count of Listpoule set by FillComponents; the combo, Enter and targeted-poule paths
        /// accept only numbers from 1 to this value.
        /// </summary>
        public int Nbpoule { get; set; }

        /// <summary>
        /// Poule on screen; set by Changepoule once its lists are filled, then read for the
        /// manual-ranking key, badges, J columns, set count of its division and Save.
        /// </summary>
        public poule Currentpoule { get; set; }

        /// <summary>
        /// Tableau whose poules are shown; it must be set before Opened, since FillComponents and
        /// ManageContent read tableau.tour.division straight away.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Navigation bar given to the second constructor; it must be set before Opened, as
        /// FillComponents and BindControlToEvent use it without a null test.
        /// </summary>
        public NavBar NavBarpoule { get; set; }

        /// <summary>
        /// Overrides HasPendingChanges while not null: OnClosing sets it to false once closing
        /// without saving was accepted, and Shown resets it to null so the bean states count again.
        /// </summary>
        private bool? _forcePendingChange = null;
        /// <summary>
        /// True when the current poule's standings are set by hand; it decides whether
        /// UpdateClassement recomputes and which flag Save writes on the standings and on
        /// POUL_BL_MANUAL. SetIsclassementManuel keeps these in step.
        /// </summary>
        private bool IsclassementManuel { get; set; }

        private string LastStrManche { get; set; }

        public ResultatForm()
        {
            InitializeComponent();
        }

        public ResultatForm(NavBar navBar)
        {
            InitializeComponent();
            NavBarpoule = navBar;
        }

        public string GetTitle()
        {
            return null;
        }

        /// <summary>
        /// Both BeginInvoke calls use Render priority, so FillComponents runs before ManageContent
        /// and both run after this method returns; the NavBar handlers are therefore hooked before
        /// any poule is loaded.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            BeanKey = beanKey;
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { FillComponents(); }));
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { ManageContent(); }));
            BindControlToEvent();
        }

        public void Shown()
        {
            _forcePendingChange = null;
        }

        /// <summary>
        /// Returns whether the form may close. With pending changes, Yes saves and closes only if
        /// the save succeeded, Cancel keeps the form open, and No falls out of the switch. The No
        /// path and the no-changes path both force HasPendingChanges to false, so later checks
        /// report nothing pending.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title,
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        WorkDoneNoData wd = Save();
                        if (wd.IsOk)
                        {
                            return true;
                        }

                        MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK,
                            MessageBoxImage.Error);
                        return false;
                    case MessageBoxResult.Cancel:
                        return false;
                }
            }

            _forcePendingChange = false;
            return true;
        }

        /// <summary>
        /// Uses _forcePendingChange when it is set; otherwise only the beans of the current poule
        /// are inspected, since the lists hold no other poule.
        /// </summary>
        public bool HasPendingChanges()
        {
            if (_forcePendingChange != null)
            {
                return (bool)_forcePendingChange;
            }

            bool result = false;
            // Modified match rows make the form dirty, as do modified standings in manual
            // ranking mode.
            if (ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.Modified).Count() > 0 ||
                (IsclassementManuel && ListclassementBean.Any(clsmt => clsmt.BeanState == BeanState.Modified)))
            {
                result = true;
            }

            return result;
        }

        public WorkDoneNoData IsValid()
        {
            return null;
        }

        /// <summary>
        /// The context is refreshed through ContextManager before the queued lookup, so the reload
        /// reads fresh data. The reload runs at Render priority and shows the poule whose number
        /// the NavBar holds, without the error check or save that the navigation handlers do.
        /// </summary>
        public void Refresh()
        {
            ContextManager.RefreshContext(DbContext);

            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                int numpoule = NavBarpoule.GetNumCurrent();

                if (Listpoule.Count != 0)
                {
                    if (!numpoule.Equals(Currentpoule.POUL_CD))
                    {
                        poule poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                        Changepoule(poule);
                    }
                }
            }));
        }

        /// <summary>
        /// Builds the whole form for tableau: fresh collections bound to both grids, every poule
        /// read, matches generated for poules that lack them, the NavBar set to the poule count and
        /// the first poule shown. LblShowSaisieManche shows only when DIV_BL_SAISIE_MANCHE is 1,
        /// and a null value counts as 0. Errors from each step are appended to strError and shown
        /// together in one box at the end, so loading does not stop at the first failure.
        /// </summary>
        public void FillComponents()
        {
            //  Afficher Div_BL_SAISIE_MANCHE
            LblShowSaisieManche.Visibility = (tableau.tour.division.DIV_BL_SAISIE_MANCHE ?? 0) == 1 ? Visibility.Visible : Visibility.Collapsed;
            App.Current.MainWindow.Cursor = Cursors.Wait;
            string strError = "";
            Listpoule = new List<poule>();
            ListclassementBean = new ObservableCollection<classementBean>();
            ListtableaupartieBean = new ObservableCollection<tableaupartieBean>();

            // The ranking grid gets a sorted LINQ view (NbPointTotal descending, then classement)
            // rather than the collection itself, so it receives no change notifications from
            // ListclassementBean; UpdateClassement and Save assign a new view whenever the order
            // may have changed.
            DataGridRank.ItemsSource =
                ListclassementBean.OrderByDescending(i => i.NbPointTotal).ThenBy(i => i.classement);
            DataGridpartie.ItemsSource = ListtableaupartieBean;
            WorkDone<IEnumerable<poule>> wd = divisionService.SearchpouleBean(DbContext, tableau);

            if (wd.IsOk)
            {
                IEnumerable<poule> list = wd.Data;
                // Create parties pour les poules
                foreach (poule poul in list)
                {
                    // Matches are generated only for poules whose tableau_parties collection
                    // exists but is empty; a null collection is skipped. A generation failure is
                    // logged and collected, and the loop goes on with the next poule.
                    if (poul.tableau_parties != null)
                    {
                        if (poul.tableau_parties.Count <= 0)
                        {
                            WorkDoneNoData wdresult = divisionService.GeneratepartieOfpoule(DbContext, poul, tableau);
                            if (!wdresult.IsOk)
                            {
                                strError += wdresult.ErrorMessage;
                                App.Logger.Error(wdresult.ErrorMessage);
                            }
                        }
                    }
                }

                // Recheche Poule
                list = divisionService.SearchpouleBean(DbContext, tableau).Data;
                // The poules are read again so the generated matches appear in their
                // tableau_parties, which RefreshPouleBadges counts for poules not on screen.
                Listpoule = list.ToList();
            }
            else
            {
                strError += wd.ErrorMessage;
                App.Logger.Error(wd.ErrorMessage);
            }

            NavBarpoule.SetNameItem(MiteroRes.Form_poule);
            // The NavBar starts at "0", and Changepoule on the first poule then sets its real
            // code. With no poule it stays at 0 and both lists stay empty.
            NavBarpoule.SetNumCurrent("0");
            Nbpoule = Listpoule.Count;
            NavBarpoule.SetNbItem(Nbpoule.ToString());
            if (Listpoule.Count > 0)
            {
                strError += Changepoule(Listpoule[0]);
            }

            if (!String.IsNullOrWhiteSpace(strError))
                MessageBox.Show(strError, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            NavBarpoule.GetCbNumCurrent().Focus();
            App.Current.MainWindow.Cursor = Cursors.Arrow;
            // The header of nbPartiesPoule shows the number of match rows in the poule on screen.
            nbPartiesPoule.Header = DataGridpartie.Items.Count;
            // Called last, so a poule requested through Global.IndexTargetedPoule replaces the
            // first poule once loading is done.
            MyTimer_Tick();
        }

        /// <summary>
        /// Shows clubCorpoColumn or clubColumn depending on DIV_BL_CORPO. For the current poule it
        /// also shows the manual or the automatic ranking column, depending on whether its key
        /// (TAB_ID text followed by POUL_ID text) is in Global.PoulesClassementManuel.
        /// Global.UpdateMainWindowClassementManuel is set to 1 for manual and 2 for automatic, and
        /// left unchanged while no poule is loaded.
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
                if (Global.PoulesClassementManuel.Contains(tableau.TAB_ID.ToString() + Currentpoule.POUL_ID.ToString()))
                {
                    classementAutoColumn.Visibility = Visibility.Collapsed;
                    classementManuColumn.Visibility = Visibility.Visible;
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
        /// Pending edits are saved first so the printout, built by PopupPrintpouleResults from
        /// Listpoule and DbContext, reflects them; a failed save shows its message and nothing is
        /// printed. The popup is modal and owned by the main window.
        /// </summary>
        public void Print()
        {
            if (HasPendingChanges())
            {
                WorkDoneNoData wd = Save();
                if (!wd.IsOk)
                {
                    MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
                }
            }
            var win = new PopupPrintpouleResults(Listpoule, DbContext);
            win.Owner = App.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// Writes edits in three stages: modified match rows, then modified standings, then the
        /// current poule with its manual flag, followed by DbContext.SaveChanges. The last stage
        /// runs only when the first two produced no error. The WorkDoneNoData returned is either
        /// the error built from the collected messages or the result of SaveAllpoule.
        /// </summary>
        public WorkDoneNoData Save()
        {
            App.Current.MainWindow.Cursor = Cursors.Wait;
            string strError = "";
            // Enregistrer les tableaupartieBean
            foreach (tableaupartieBean tab in ListtableaupartieBean.Where(tab => tab.BeanState == BeanState.Modified))
            {
                // A modified row whose Error is anything other than five line breaks stops the
                // loop, so that row and every later one are not saved, and strError is replaced by
                // that message rather than appended to. The standings loop below still runs.
                if (!String.IsNullOrEmpty(tab.Error) && tab.Error != "\n\n\n\n\n")
                {
                    strError = tab.Error;
                    App.Logger.Error(tab.Error);
                    break;
                }

                WorkDone<tableau_partie> wd = divisionService.SavetableaupartieFromBean(DbContext, tab, true);
                if (!wd.IsOk)
                {
                    strError +=
                        "\n" + wd.ErrorMessage;
                    App.Logger.Error(wd.ErrorMessage);
                }
            }

            // Enregistrer les classementBean
            foreach (classementBean clsmt in
                     ListclassementBean.Where(clsmt => clsmt.BeanState == BeanState.Modified))
            {
                // Each modified standing is stamped with the form's current mode before
                // SaveclassementFromBean, so a poule switched back to automatic stores its
                // standings as automatic.
                if (IsclassementManuel)
                {
                    clsmt.classementManuel = true;
                }
                else
                {
                    clsmt.classementManuel = false;
                }

                WorkDoneNoData wd = divisionService.SaveclassementFromBean(DbContext, clsmt);
                if (!wd.IsOk)
                {
                    strError +=
                        "\n" + wd.ErrorMessage;
                    App.Logger.Error(wd.ErrorMessage);
                }
            }

            WorkDoneNoData wdnd;
            if (!String.IsNullOrWhiteSpace(strError))
            {
                wdnd = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, strError);
            }
            else
            {
                pouleForm uiPoule = new pouleForm();

                // Enregistrer
                List<poule> lstpoule = new List<poule>();
                // The manual flag is written on the poule itself, so Changepoule can restore the
                // mode from POUL_BL_MANUAL the next time the poule is shown.
                Currentpoule.POUL_BL_MANUAL = (short)(IsclassementManuel ? 1 : 0);
                lstpoule.Add(Currentpoule);
                wdnd = divisionService.SaveAllpoule(DbContext, lstpoule, tableau);

                // A SaveAllpoule failure is only shown here; SaveChanges below still runs, and
                // wdnd carries the failure back to the caller.
                if (!wdnd.IsOk)
                {
                    MessageBox.Show("Erreur sur l'enregistrement - " + wdnd.ErrorMessage);
                }
                DbContext.SaveChanges();
            }

            var headerJoueur = DataGridRank.Columns[3];
            // A new sorted view, so the ranking grid shows the order as it stands after the save.
            DataGridRank.ItemsSource =
                ListclassementBean.OrderByDescending(i => i.NbPointTotal).ThenBy(i => i.classement);
            App.Current.MainWindow.Cursor = Cursors.Arrow;
            // If beans are still marked Modified after the save, the standings are read again from
            // divisionService and relinked to the match rows, the same way Changepoule builds
            // them.
            if (HasPendingChanges())
            {
                WorkDone<IEnumerable<classementBean>> lstclassementBean =
                    divisionService.GetclassementBeanOfpoule(Currentpoule);
                if (lstclassementBean.IsOk)
                {
                    IEnumerable<classementBean> lclassementBean = lstclassementBean.Data;
                    ListclassementBean.Clear();
                    foreach (var classementBean in lclassementBean.OrderBy(i => i.classementManuel))
                    {
                        classementBean.ListTableauPartie.AddRange(
                            ListtableaupartieBean.Where(obj =>
                                obj.joueur1classementId == classementBean.ID ||
                                obj.joueur2classementId == classementBean.ID));
                        ListclassementBean.Add(classementBean);
                    }
                }
                else
                {
                    strError += "\n" + lstclassementBean.ErrorMessage;
                    App.Logger.Error(lstclassementBean.ErrorMessage);
                }
            }

            return wdnd;
        }

        /// <summary>
        /// Sets each poule's NavBar badge to its decided matches over its total matches. Example: a
        /// poule with six matches, four of them with a winner or flagged non-played, gets
        /// SetBadge(code, 4, 6). The poule on screen is counted from its in-memory beans, so
        /// unsaved edits show at once; the others are counted from their loaded entities. Poules
        /// whose POUL_CD is not an integer get no badge, and any exception is only logged.
        /// </summary>
        private void RefreshPouleBadges()
        {
            try
            {
                foreach (var poule in Listpoule)
                {
                    if (int.TryParse(poule.POUL_CD, out int pouleCd))
                    {
                        int total, completed;
                        if (Currentpoule != null && poule.POUL_ID == Currentpoule.POUL_ID)
                        {
                            // Utiliser les données en mémoire pour la poule courante
                            total = ListtableaupartieBean.Count;
                            completed = ListtableaupartieBean.Count(b => b.Isjoueur1Win || b.Isjoueur2Win || b.BlPartieNJ);
                        }
                        else
                        {
                            // Utiliser les données BDD pour les autres poules
                            total = poule.tableau_parties.Count;
                            completed = poule.tableau_parties.Count(tp =>
                                tp.partie != null && (tp.partie.PARTI_BL_GAGNE1 == 1 || tp.partie.PARTI_BL_GAGNE2 == 1 || tp.partie.PARTI_BL_NONJOUEE == 1));
                        }
                        NavBarpoule.SetBadge(pouleCd, completed, total);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Changepoule hooks this on each match bean. Only the two winner flags and BlPartieNJ
        /// change a badge count, so other property changes are ignored.
        /// </summary>
        private void TableaupartieBean_PropertyChanged_Badge(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Isjoueur1Win" || e.PropertyName == "Isjoueur2Win" || e.PropertyName == "BlPartieNJ")
            {
                RefreshPouleBadges();
            }
        }

        /// <summary>
        /// Loads a poule into the form and returns the collected error text, which is empty when
        /// everything worked. Order matters: match rows come first, because the standings are
        /// linked to them and ranked from them. Currentpoule is set before the badges, J columns
        /// and manual flag, which all read it. A null poule leaves the lists as they were and runs
        /// only the set-validity and layout part.
        /// </summary>
        public string Changepoule(poule poule)
        {
            string strError = "";
            if (poule != null)
            {
                WorkDone<IEnumerable<tableaupartieBean>> lsttableaupartieBean =
                    divisionService.GettableaupartieBeanOfpoule(DbContext, poule);
                if (lsttableaupartieBean.IsOk)
                {
                    IEnumerable<tableaupartieBean> ltableaupartieBean = lsttableaupartieBean.Data;
                    // Cleared, not replaced, so the grid bound to this same collection instance
                    // drops the previous poule's rows and shows the new ones.
                    ListtableaupartieBean.Clear();
                    foreach (tableaupartieBean tbean in ltableaupartieBean)
                    {
                        ListtableaupartieBean.Add(tbean);
                        tbean.PropertyChanged += TableaupartieBean_PropertyChanged_Badge;
                    }
                }
                else
                {
                    strError += "\n" + lsttableaupartieBean.ErrorMessage;
                    App.Logger.Error(lsttableaupartieBean.ErrorMessage);
                }

                nbPartiesPoule.Header = DataGridpartie.Items.Count;
                WorkDone<IEnumerable<classementBean>> lstclassementBean =
                    divisionService.GetclassementBeanOfpoule(poule);
                if (lstclassementBean.IsOk)
                {
                    IEnumerable<classementBean> lclassementBean = lstclassementBean.Data;
                    ListclassementBean.Clear();
                    // Standings are added in ascending classementManuel order, and each gets in
                    // ListTableauPartie the match rows where it is joueur 1 or joueur 2.
                    foreach (var classementBean in lclassementBean.OrderBy(i => i.classementManuel))
                    {
                        classementBean.ListTableauPartie.AddRange(
                            ListtableaupartieBean.Where(obj =>
                                obj.joueur1classementId == classementBean.ID ||
                                obj.joueur2classementId == classementBean.ID));
                        ListclassementBean.Add(classementBean);
                    }
                }
                else
                {
                    strError += "\n" + lstclassementBean.ErrorMessage;
                    App.Logger.Error(lstclassementBean.ErrorMessage);
                }

                // Recomputes the ranking unless the poule was saved in manual mode, in which case
                // the stored standings are shown as they are.
                UpdateClassement(poule.POUL_BL_MANUAL == 1);

                Currentpoule = poule;
                NavBarpoule.SetNumCurrent(poule.POUL_CD);
                RefreshPouleBadges();
                GeneratetableaupartieColumn();
                // Called after Currentpoule is set, so the Global key and POUL_BL_MANUAL belong to
                // the new poule; it ends with ManageContent.
                SetIsclassementManuel(poule.POUL_BL_MANUAL == 1);
            }

            // With init set to true, every row without BlPartieNJ is checked and sets typed after
            // a decided result are cleared, but no colour, message or focus change is made.
            UpdateScoreValidity(true);

            // Si la division a moins de 7 manches, griser visuellement les textbox inutiles
            if (tableau.tour.division.DIV_NB_MANCHE_POULE < 7)
            {
                // Set columns beyond DIV_NB_MANCHE_POULE are darkened and disabled row by row, and
                // GetCell may scroll rows into view to realize them. Any exception, such as a cell
                // without a TextBox, ends this step without a message.
                try
                {
                    for (int r = 0; r < ListtableaupartieBean.Count; r++)
                    {
                        for (int mi = tableau.tour.division.DIV_NB_MANCHE_POULE; mi < 7; mi++)
                        {
                            var cell = GetCell(r, NUM_COL_START_SETS + mi);
                            var tb = GetVisualChild<TextBox>(cell);
                            tb.Background = Brushes.DarkGray;
                            tb.IsEnabled = false;
                        }
                    }
                }
                catch { }
            }

            // Masquer les colonnes de manches selon Div_NB_MANCHE_POULE
            ShowMancheColumns(tableau.tour.division.DIV_NB_MANCHE_POULE);

            // Focus goes to set 1 of the first match. firstCell is null when there is no match or
            // that row cannot be realized.
            var firstCell = ListtableaupartieBean.Count > 0 ? GetCell(0, NUM_COL_START_SETS) : null;
            if (firstCell != null)
            {
                GetVisualChild<TextBox>(firstCell)?.Focus();
            }

            return strError;
        }

        /// <summary>
        /// Walks the grid columns whose header text is an integer from 1 to 7, showing those up to
        /// nbManches and collapsing the rest. Example: nbManches 5 shows "1" to "5" and collapses
        /// "6" and "7". Columns with other headers, such as the "J1" columns, are left alone.
        /// UpdateLayout runs only when a visibility actually changed.
        /// </summary>
        private void ShowMancheColumns(int nbManches)
        {
            bool changed = false;
            foreach (DataGridColumn col in DataGridpartie.Columns)
            {
                if (int.TryParse(col.Header as string, out int num) && num >= 1 && num <= 7)
                {
                    var vis = (num <= nbManches) ? Visibility.Visible : Visibility.Collapsed;
                    if (col.Visibility != vis)
                    {
                        col.Visibility = vis;
                        changed = true;
                    }
                }
            }
            if (changed)
            {
                DataGridpartie.UpdateLayout();
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree under parent: each child is tested, then its own
        /// subtree, and the first match ends the search; null (default) is returned if nothing
        /// matches. A cell holding two TextBoxes therefore yields the one found first in tree
        /// order.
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
        ///     Get the datagrid's cell via row and column index.
        /// </summary>
        /// <param name="row">Row index</param>
        /// <param name="column">Column index</param>
        /// <returns></returns>
        public DataGridCell GetCell(int row, int column)
        {
            // The row is realized through GetRow first, and a null row gives a null cell. The cell
            // is then taken from the row's cells presenter by column index.
            DataGridRow rowContainer = GetRow(row);

            if (rowContainer != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                // Try to get the cell but it may possibly be virtualized.
                if (presenter == null)
                {
                    // Now try to bring into view and retreive the cell.
                    DataGridpartie.ScrollIntoView(rowContainer, DataGridpartie.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }

            return null;
        }

        /// <summary>
        ///     Gets the specific row of the datagrid per the index supplied.
        /// </summary>
        /// <param name="index">The index of the row.</param>
        /// <returns>The datagrid row.</returns>
        public DataGridRow GetRow(int index)
        {
            // ContainerFromIndex returns null for a row that virtualization has not generated, so
            // layout is updated and the item scrolled into view before a second try, which can
            // still return null. index must be a valid item index, since Items[index] is read.
            DataGridRow row = (DataGridRow)DataGridpartie.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                DataGridpartie.UpdateLayout();
                DataGridpartie.ScrollIntoView(DataGridpartie.Items[index]);
                row = (DataGridRow)DataGridpartie.ItemContainerGenerator.ContainerFromIndex(index);
            }

            return row;
        }

        /// <summary>
        /// Rebuilds one text column per GRIL_NB_EQUIPE of the current poule's grille_rencontre,
        /// removing the earlier added columns first so that switching poules does not pile them up.
        /// Column i is headed "J" + (i + 1) and shows ListNumjoueurWin[i] of the row bean, centred;
        /// a GRIL_NB_EQUIPE of 4 gives J1 to J4, bound to indexes 0 to 3. Without a poule or a
        /// grille, no column is added.
        /// </summary>
        public void GeneratetableaupartieColumn()
        {
            if (ListColumnSup == null)
            {
                ListColumnSup = new List<DataGridTemplateColumn>();
            }
            else
            {
                foreach (var item in ListColumnSup)
                {
                    DataGridpartie.Columns.Remove(item);
                }

                ListColumnSup.Clear();
            }

            if (Currentpoule != null)
            {
                if (Currentpoule.grille_rencontre != null)
                {
                    for (int i = 0; i < Currentpoule.grille_rencontre.GRIL_NB_EQUIPE; i++)
                    {
                        DataGridTemplateColumn nc = new DataGridTemplateColumn();
                        nc.Width = new DataGridLength(1, DataGridLengthUnitType.SizeToHeader);
                        nc.MinWidth = 30;
                        nc.CanUserResize = false;
                        nc.HeaderStyle = (Style)FindResource("Mitero.CenteredColumnHeader");
                        nc.Header = "J" + (i + 1);
                        FrameworkElementFactory textBlock = new FrameworkElementFactory(typeof(TextBlock));
                        Binding binding = new Binding();
                        binding.Path = new PropertyPath("ListNumjoueurWin[" + i + "]");
                        binding.NotifyOnSourceUpdated = true;
                        textBlock.SetValue(TextBlock.TextProperty, binding);
                        textBlock.SetValue(HorizontalAlignmentProperty, System.Windows.HorizontalAlignment.Center);
                        DataTemplate template = new DataTemplate();
                        template.VisualTree = textBlock;
                        nc.CellTemplate = template;
                        ListColumnSup.Add(nc);
                        DataGridpartie.Columns.Add(nc);
                    }
                }
            }
        }

        /// <summary>
        /// Relie les controles aux événements.
        /// </summary>
        private void BindControlToEvent()
        {
            NavBarpoule.BtnPrevious.Click += BtnPrevious_Click;
            NavBarpoule.CbNumCurrent.SelectionChanged += CbNumCurrent_SelectionChanged;
            NavBarpoule.BtnNext.Click += BtnNext_Click;
            NavBarpoule.PreviewKeyDown += NavBarpoule_PreviewKeyDown;
        }

        /// <summary>
        /// Recalcule le classement si besoin et rafraîchit la grille du classement.
        /// </summary>
        private void UpdateClassement(bool classementManuel)
        {
            // In automatic mode, CalculClassement gets new lists holding the same bean objects, so
            // any values it sets on them appear in ListclassementBean. The grid then gets a
            // freshly sorted view in either mode.
            if (!classementManuel)
            {
                divisionService.CalculClassement(this.ListtableaupartieBean.ToList(), this.ListclassementBean.ToList(),
                    classementManuel);
            }

            DataGridRank.ItemsSource =
                ListclassementBean.OrderByDescending(i => i.NbPointTotal).ThenBy(i => i.classement);
        }

        /// <summary>
        /// Records the current poule's ranking mode in three places that must agree: the
        /// IsclassementManuel flag, Currentpoule.POUL_BL_MANUAL, and the key (TAB_ID text followed
        /// by POUL_ID text) in Global.PoulesClassementManuel that ManageContent reads. With no
        /// current poule, only the flag changes.
        /// </summary>
        public void SetIsclassementManuel(bool value)
        {
            IsclassementManuel = value;
            if (Currentpoule != null)
            {
                Currentpoule.POUL_BL_MANUAL = (short)(value ? 1 : 0);
                if (value)
                {
                    Global.PoulesClassementManuel.Add(tableau.TAB_ID.ToString() + Currentpoule.POUL_ID.ToString());
                }
                else
                {
                    // Adding does not check for an existing key, so a key may be listed more than
                    // once. Stepping i back after RemoveAt stops the next element from being
                    // skipped, so every copy goes: [k, k, x] becomes [x].
                    for (int i = 0; i < Global.PoulesClassementManuel.Count; i++)
                    {
                        if (Global.PoulesClassementManuel[i] ==
                            tableau.TAB_ID.ToString() + Currentpoule.POUL_ID.ToString())
                        {
                            Global.PoulesClassementManuel.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }

            ManageContent();
        }


        #region Events

        /// <summary>
        /// Goes to the previous poule, wrapping from the first to the last: with four poules, 1
        /// gives 4 and 3 gives 2. A modified row with an error blocks the move, and pending edits
        /// are saved first. A number with no matching POUL_CD hands a null poule to Changepoule.
        /// </summary>
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            string strError = "";
            foreach (tableaupartieBean tab in ListtableaupartieBean)
            {
                if (tab.BeanState == BeanState.Modified)
                {
                    if (!String.IsNullOrEmpty(tab.Error) && tab.Error != "\n\n\n\n\n")
                    {
                        strError = tab.Error;
                        App.Logger.Error(tab.Error);
                        break;
                    }
                }
            }

            if (!String.IsNullOrWhiteSpace(strError))
            {
                strError = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, strError).ErrorMessage;
                MessageBox.Show(strError, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else
            {
                int numpoule = NavBarpoule.GetNumCurrent();
                numpoule = numpoule - 1 <= 0 ? Listpoule.Count : numpoule - 1;
                if (Listpoule.Count != 0)
                {
                    if (!numpoule.Equals(Currentpoule.POUL_CD))
                    {
                        poule poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                        if (HasPendingChanges())
                        {
                            // Saved before Changepoule clears the lists. A failed save keeps the
                            // current poule.
                            WorkDoneNoData wd = Save();
                            if (!wd.IsOk)
                            {
                                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                                return;
                            }
                        }

                        Changepoule(poule);
                    }
                }
                else
                {
                    MessageBox.Show(MiteroRes.Error_Listpoule_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                }
            }

            ManageContent();
            e.Handled = true;
        }

        /// <summary>
        /// Runs the same steps as the buttons for the number chosen in the combo, but without
        /// wrapping: a number outside 1 to Nbpoule shows a range message instead.
        /// </summary>
        private void CbNumCurrent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strError = "";
            foreach (tableaupartieBean tab in ListtableaupartieBean)
            {
                if (tab.BeanState == BeanState.Modified)
                {
                    if (!String.IsNullOrEmpty(tab.Error) && tab.Error != "\n\n\n\n\n")
                    {
                        strError = tab.Error;
                        App.Logger.Error(tab.Error);
                        break;
                    }
                }
            }

            if (!String.IsNullOrWhiteSpace(strError))
            {
                strError = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, strError).ErrorMessage;
                MessageBox.Show(strError, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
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
                            poule poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                            if (HasPendingChanges())
                            {
                                WorkDoneNoData wd = Save();
                                if (!wd.IsOk)
                                {
                                    MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }

                            Changepoule(poule);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format(MiteroRes.Error_Numpoule_Range, Nbpoule), MiteroRes.MessageBox_Title,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(MiteroRes.Error_Listpoule_Empty, MiteroRes.MessageBox_Title,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            ManageContent();
            e.Handled = true;
        }

        /// <summary>
        /// Goes to the next poule, wrapping from the last to the first (with four poules, 4 gives
        /// 1); the other steps match BtnPrevious_Click.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            string strError = "";
            foreach (tableaupartieBean tab in ListtableaupartieBean)
            {
                if (tab.BeanState == BeanState.Modified)
                {
                    if (!String.IsNullOrEmpty(tab.Error) && tab.Error != "\n\n\n\n\n")
                    {
                        strError = tab.Error;
                        App.Logger.Error(tab.Error);
                        break;
                    }
                }
            }

            if (!String.IsNullOrWhiteSpace(strError))
            {
                strError = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, strError).ErrorMessage;
                MessageBox.Show(strError, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else
            {
                int numpoule = NavBarpoule.GetNumCurrent();
                numpoule = numpoule + 1 > Listpoule.Count ? 1 : numpoule + 1;
                if (Listpoule.Count != 0)
                {
                    if (!numpoule.Equals(Currentpoule.POUL_CD))
                    {
                        poule poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                        if (HasPendingChanges())
                        {
                            WorkDoneNoData wd = Save();
                            if (!wd.IsOk)
                            {
                                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }

                        Changepoule(poule);
                    }
                }
                else
                {
                    MessageBox.Show(MiteroRes.Error_Listpoule_Empty, MiteroRes.MessageBox_Title,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            ManageContent();
            e.Handled = true;
        }

        /// <summary>
        /// If every set field of the row is blank, both winner flags are cleared so that a row
        /// emptied by hand counts as undecided. The row at the grid's current item is then
        /// rechecked, with colouring.
        /// </summary>
        private void ManageMancheChanged(TextBox lostFocusManche)
        {
            TextBox tbManche = lostFocusManche;
            string mancheValue = tbManche.Text;
            tableaupartieBean tabBean = tbManche.DataContext as tableaupartieBean;

            if (tabBean != null && String.IsNullOrWhiteSpace(tabBean.Strmanche1) &&
                String.IsNullOrWhiteSpace(tabBean.Strmanche2) &&
                String.IsNullOrWhiteSpace(tabBean.Strmanche3) &&
                String.IsNullOrWhiteSpace(tabBean.Strmanche4) &&
                String.IsNullOrWhiteSpace(tabBean.Strmanche5) &&
                String.IsNullOrWhiteSpace(tabBean.Strmanche6) &&
                String.IsNullOrWhiteSpace(tabBean.Strmanche7))
            {
                tabBean.Isjoueur1Win = false;
                tabBean.Isjoueur2Win = false;
            }

            int currentIndex = DataGridpartie.Items.IndexOf(DataGridpartie.CurrentItem);
            UpdateScoreValidity(tabBean, currentIndex, false);
        }

        /// <summary>
        /// Checks every row except those flagged BlPartieNJ. The running index matches each row's
        /// grid position because the grid is bound to this collection, and init and bSetTextFocus
        /// are passed on unchanged.
        /// </summary>
        private void UpdateScoreValidity(bool init, bool bSetTextFocus = false)
        {
            if (ListtableaupartieBean == null)
            {
                return;
            }

            int currentIndex = 0;
            foreach (tableaupartieBean tabBean in ListtableaupartieBean)
            {
                if (!tabBean.BlPartieNJ)
                {
                    UpdateScoreValidity(tabBean, currentIndex, init, bSetTextFocus);
                }

                currentIndex++;
            }
        }

        /// <summary>
        /// indexManche is 1-based, from 1 to 7; any other value changes nothing.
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
        /// Returns whether the sets entered already decide the match, counting them as
        /// UpdateScoreValidity does, and clears any non-blank set after the deciding one. With no
        /// current poule or division it returns false once the list is built.
        /// </summary>
        private bool IsScoreComplet(tableaupartieBean bean)
        {
            bool isScoreComplet = false;
            int nbWinJ1 = 0;
            int nbWinJ2 = 0;
            List<string> lstManches = new List<string>();
            lstManches.Add(bean.Strmanche1);
            lstManches.Add(bean.Strmanche2);
            lstManches.Add(bean.Strmanche3);
            lstManches.Add(bean.Strmanche4);
            lstManches.Add(bean.Strmanche5);
            
            if (Currentpoule == null || Currentpoule.division == null)
            {
                return false;
            }
            
            if (Currentpoule.division.DIV_NB_MANCHE_POULE == 7)
            {
                lstManches.Add(bean.Strmanche6);
                lstManches.Add(bean.Strmanche7);
            }

            // nombre de manches pour la victoire (NB_MANCHE/2 + 1 en entier)
            int vicVal = (tableau.tour.division.DIV_NB_MANCHE_POULE / 2) + 1;

            // Sets are read in order. "-0" counts for nbWinJ1 and is tested before parsing,
            // because Int32.Parse gives 0 for it, which would count for nbWinJ2. Any other Int16
            // value counts for nbWinJ2 when it is 0 or more and for nbWinJ1 when negative, and
            // blank or non-numeric text counts for neither.
            int pos = 1;
            foreach (string str in lstManches)
            {
                if (isScoreComplet && !string.IsNullOrWhiteSpace(str))
                {
                    // Trop de manches. On remet le score à zeros.
                    SetMancheValue(bean, pos, null);
                }

                if (str == "-0")
                {
                    nbWinJ1++;
                }
                else if (IsScoreValid(str))
                {
                    if (Int32.Parse(str) >= 0)
                        nbWinJ2++;
                    else
                        nbWinJ1++;
                }

                if (nbWinJ1 == vicVal || nbWinJ2 == vicVal)
                {
                    isScoreComplet = true;
                }

                pos++;
            }

            return isScoreComplet;
        }        

        /// <summary>
        /// Counts the sets of one row and clears those typed after the match is decided. Unless
        /// init is set, it also colours the row's set cells, warns about an extra set and, once the
        /// match is decided, queues a move to the next row. Only sets 1 to 5 are read unless the
        /// division has exactly 7, so a 3-set division still reads sets 4 and 5.
        /// </summary>
        private void UpdateScoreValidity(tableaupartieBean bean, int currentIndex, bool init, bool bSetTextFocus = false)
        {
            int nbWinJ1 = 0;
            int nbWinJ2 = 0;
            List<string> lstManches = new List<string>();
            lstManches.Add(bean.Strmanche1);
            lstManches.Add(bean.Strmanche2);
            lstManches.Add(bean.Strmanche3);
            lstManches.Add(bean.Strmanche4);
            lstManches.Add(bean.Strmanche5);
            if ((Currentpoule == null)||(Currentpoule.division == null))
            {
                return;
            }
            if (Currentpoule.division.DIV_NB_MANCHE_POULE == 7)
            {
                lstManches.Add(bean.Strmanche6);
                lstManches.Add(bean.Strmanche7);
            }

            bool bErrorTooManyScores = false;
            bool bReset = false;

            // nombre de manches pour la victoire (NB_MANCHE/2 + 1 en entier)
            int vicVal = (tableau.tour.division.DIV_NB_MANCHE_POULE / 2) + 1;
            
            // Example with 5 sets, where vicVal is 3: "11", "-8", "11", "11" gives nbWinJ2 3 after
            // set 4, so bReset is set; a "7" in set 5 is then cleared and bErrorTooManyScores
            // raised. The counts still use the strings read before clearing.
            int pos = 1;
            foreach (string str in lstManches)
            {
                if (bReset && !string.IsNullOrWhiteSpace(str))
                {
                    // Trop de manches. On remet le score à zeros.
                    bErrorTooManyScores = true;
                    SetMancheValue(bean, pos, null);
                }

                if (str == "-0")
                {
                    nbWinJ1++;
                }
                else if (IsScoreValid(str))
                {
                    if (Int32.Parse(str) >= 0)
                        nbWinJ2++;
                    else
                        nbWinJ1++;
                }

                if (nbWinJ1 == vicVal || nbWinJ2 == vicVal)
                {
                    bReset = true;
                }

                pos++;
            }

            // An undecided row with at least one counted set gets DarkSalmon, while a decided row
            // or one without any counted set gets the surface brush. With 5 sets, 2–1 is salmon
            // and 3–1 or 0–0 is not.
            var brush = nbWinJ1 <= (tableau.tour.division.DIV_NB_MANCHE_POULE / 2) &&
                        nbWinJ2 <= (tableau.tour.division.DIV_NB_MANCHE_POULE / 2) &&
                        (nbWinJ1 > 0 || nbWinJ2 > 0)
                ? Brushes.DarkSalmon
                : (Brush)FindResource("Mitero.SurfaceBrush");


            // Returning here keeps init passes from Changepoule away from cells and messages; only
            // the clearing above applies to them.
            if (init)
            {
                return;
            }

            // Manage color
            for (int i = NUM_COL_START_SETS; i < NUM_COL_START_SETS + Currentpoule.division.DIV_NB_MANCHE_POULE; i++)
            {
                DataGridCell cell = Utils.GetCell(DataGridpartie, currentIndex, i);
                if (cell != null)
                {
                    TextBox tb = Utils.GetVisualChild<TextBox>(cell);
                    tb.Background = brush;
                }
            }


            // Afficher l'erreur s'il y a un souci.
            if (bErrorTooManyScores)
            {
                MessageBox.Show("Vous avez saisi une manche de trop. Le score de la partie est déjà déterminé.",
                    MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Va sur la texbox suivante et set le focus dessus
            if (bReset)
            {
                // The move is queued so it runs after the current focus change. It walks forward,
                // wrapping to row 0, until it finds a row whose set-1 TextBox exists and is
                // enabled; continue jumps to the while test, where the null tb keeps the loop
                // going. Focus is given only when bSetTextFocus is true, with the caret placed
                // after the text.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    // Aller vers la ligne suivante
                    DataGridCell cell;

                    TextBox tb;
                    do
                    {
                        tb = null;
                        currentIndex += 1;
                        if (currentIndex == DataGridpartie.Items.Count)
                        {
                            currentIndex = 0;
                        }

                        cell = Utils.GetCell(DataGridpartie, currentIndex, NUM_COL_START_SETS);
                        if (cell == null)
                        {
                            continue;
                        }

                        tb = Utils.GetVisualChild<TextBox>(cell);
                    } while (tb == null || !tb.IsEnabled);

                    if (bSetTextFocus)
                    {
                        tb.Focus();
                        tb.SelectionStart = tb.Text.Length;
                        tb.SelectionLength = 0;
                    }
                }));
            }
        }

        /// <summary>
        /// Int16.TryParse with default styles accepts a sign and surrounding spaces but rejects
        /// non-digits and values outside -32768 to 32767: "11" and "-0" pass, "40000" and "abc"
        /// fail.
        /// </summary>
        public bool IsScoreValid(string Score)
        {
            short value;
            return Int16.TryParse(Score, out value);
        }

        /// <summary>
        /// After a set field loses focus, the row is rechecked and CheckWinner updates the bean's
        /// result. Any score edit switches the poule back to automatic ranking, and the ranking is
        /// recomputed later on the dispatcher. The row index comes from the grid's CurrentItem, not
        /// from the TextBox's own row.
        /// </summary>
        private void TextBoxmanche_LostFocus(object sender, RoutedEventArgs e)
        {
            tableaupartieBean tabBean = (sender as TextBox).DataContext as tableaupartieBean;
            int currentIndex = DataGridpartie.Items.IndexOf(DataGridpartie.CurrentItem);
            UpdateScoreValidity(tabBean, currentIndex, false);

            tabBean.CheckWinner();
            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }


        /// <summary>
        /// Handles a forfeit of a whole standing. When checked and confirmed, every match of that
        /// entry without BlPartieNJ gets the forfeit flag for its side and, if set 1 already had a
        /// value, the forfeit set pattern; ranking returns to automatic. When unchecked, those
        /// matches lose the flag and all their sets without a prompt, and the current mode is kept.
        /// </summary>
        private void CheckBoxForfaitclassement_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            classementBean clsmt = cb.DataContext as classementBean;

            if (clsmt.BoolForfait)
            {
                if (MessageBox.Show(MiteroRes.Msg_Forfait_classement, MiteroRes.MessageBox_Title,
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SetIsclassementManuel(false);
                    foreach (tableaupartieBean bean in
                             ListtableaupartieBean.Where(tab => (tab.joueur1classementId == clsmt.ID ||
                                                                 tab.joueur2classementId == clsmt.ID) &&
                                                                !tab.BlPartieNJ))
                    {
                        if (bean.joueur1classementId == clsmt.ID)
                        {
                            bean.IsForfait1 = true;

                            if (!String.IsNullOrWhiteSpace(bean.Strmanche1))
                            {
                                // The number of filled sets equals the number needed to win: a
                                // 3-set division gets 2, 5 gets 3 and 7 gets 4. The score checks
                                // count "-0" for nbWinJ1 and "0" for nbWinJ2.
                                bean.Strmanche1 = "-0";
                                bean.Strmanche2 = "-0";
                                bean.Strmanche3 = Currentpoule.division.DIV_NB_MANCHE_POULE>3?"-0":null;
                                bean.Strmanche4 = Currentpoule.division.DIV_NB_MANCHE_POULE>5?"-0":null;
                                bean.Strmanche5 = null;
                                bean.Strmanche6 = null;
                                bean.Strmanche7 = null;
                            }
                        }
                        else
                        {
                            bean.IsForfait2 = true;

                            if (!String.IsNullOrWhiteSpace(bean.Strmanche1))
                            {
                                bean.Strmanche1 = "0";
                                bean.Strmanche2 = "0";
                                bean.Strmanche3 = Currentpoule.division.DIV_NB_MANCHE_POULE>3?"0":null;
                                bean.Strmanche4 = Currentpoule.division.DIV_NB_MANCHE_POULE>5?"0":null;
                                bean.Strmanche5 = null;
                                bean.Strmanche6 = null;
                                bean.Strmanche7 = null;
                            }
                        }
                    }

                    UpdateClassement(IsclassementManuel);
                }
            }
            else
            {
                foreach (tableaupartieBean bean in ListtableaupartieBean.Where(
                             tab => (tab.joueur1classementId == clsmt.ID || tab.joueur2classementId == clsmt.ID) &&
                                    !tab.BlPartieNJ))
                {
                    if (bean.joueur1classementId == clsmt.ID)
                    {
                        bean.IsForfait1 = false;
                    }
                    else
                    {
                        bean.IsForfait2 = false;
                    }

                    bean.Strmanche1 = null;
                    bean.Strmanche2 = null;
                    bean.Strmanche3 = null;
                    bean.Strmanche4 = null;
                    bean.Strmanche5 = null;
                    bean.Strmanche6 = null;
                    bean.Strmanche7 = null;
                }

                UpdateClassement(IsclassementManuel);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Hooks the focus, lost-focus and key handlers on each set TextBox as it is loaded.
        /// </summary>
        private void TexBoxmanche_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).LostFocus += TextBoxmanche_LostFocus;
            (sender as TextBox).GotKeyboardFocus += TextBoxmanche_GotFocus;
            (sender as TextBox).PreviewKeyDown += TextBoxmanche_PreviewKeyDown;
        }

        private void joueur1NomComplet_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void joueur2NomComplet_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Ticking a winner box marks the match as not forfeited and clears all seven sets, so the
        /// box alone decides the match. Ranking then returns to automatic and is recomputed on the
        /// dispatcher.
        /// </summary>
        private void Win1Column_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            tableaupartieBean bean = cb.DataContext as tableaupartieBean;
            bean.IsNotForfait = true;

            bean.Strmanche1 = null;
            bean.Strmanche2 = null;
            bean.Strmanche3 = null;
            bean.Strmanche4 = null;
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;

            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }

        /// <summary>
        /// Same as Win1Column_Checked, for the Win2 box.
        /// </summary>
        private void Win2Column_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            tableaupartieBean bean = cb.DataContext as tableaupartieBean;
            bean.IsNotForfait = true;

            bean.Strmanche1 = null;
            bean.Strmanche2 = null;
            bean.Strmanche3 = null;
            bean.Strmanche4 = null;
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;

            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }

        /// <summary>
        /// An abandon changes no set here; it only switches to automatic ranking and queues a
        /// recompute.
        /// </summary>
        private void Abandon1Column_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            tableaupartieBean bean = cb.DataContext as tableaupartieBean;
            SetIsclassementManuel(false);

            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }

        /// <summary>
        /// IsChecked is tested, so one handler serves both states. Checked fills the forfeit
        /// pattern ("-0", as many sets as needed to win), unchecked clears sets 1 to 4, and sets 5
        /// to 7 are cleared either way.
        /// </summary>
        private void Forfait1Column_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            tableaupartieBean bean = cb.DataContext as tableaupartieBean;
            if (cb.IsChecked == true)
            {
                bean.Strmanche1 = "-0";
                bean.Strmanche2 = "-0";
                bean.Strmanche3 = Currentpoule.division.DIV_NB_MANCHE_POULE>3?"-0":null;
                bean.Strmanche4 = Currentpoule.division.DIV_NB_MANCHE_POULE>5?"-0":null;
            }
            else
            {
                bean.Strmanche1 = null;
                bean.Strmanche2 = null;
                bean.Strmanche3 = null;
                bean.Strmanche4 = null;
            }
            
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;

            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }

        private void Abandon2Column_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            tableaupartieBean bean = cb.DataContext as tableaupartieBean;
            SetIsclassementManuel(false);

            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }

        /// <summary>
        /// Mirror of Forfait1Column_Checked using "0", which the score checks count for nbWinJ2.
        /// </summary>
        private void Forfait2Column_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            tableaupartieBean bean = cb.DataContext as tableaupartieBean;
            if (cb.IsChecked == true)
            {
                bean.Strmanche1 = "0";
                bean.Strmanche2 = "0";
                bean.Strmanche3 = Currentpoule.division.DIV_NB_MANCHE_POULE>3?"0":null;
                bean.Strmanche4 = Currentpoule.division.DIV_NB_MANCHE_POULE>5?"0":null;
            }
            else
            {
                bean.Strmanche1 = null;
                bean.Strmanche2 = null;
                bean.Strmanche3 = null;
                bean.Strmanche4 = null;
            }
            
            bean.Strmanche5 = null;
            bean.Strmanche6 = null;
            bean.Strmanche7 = null;
            SetIsclassementManuel(false);
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { UpdateClassement(IsclassementManuel); }));
        }

        /// <summary>
        /// SelectAll is queued on the dispatcher so it runs after the current focus event has been
        /// processed.
        /// </summary>
        private void TextBoxmanche_GotFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (sender as TextBox);

            if (sender != null)
            {
                Action action = delegate() { tb.SelectAll(); };
                Dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Navigation keys are taken from the TextBox and passed to Utils.SetTabTextboxFocusFromKey
        /// with the set-1 column. Marking them handled stops the TextBox from moving its caret and
        /// stops the default Tab order.
        /// </summary>
        private void TextBoxmanche_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Tab || e.Key == System.Windows.Input.Key.Return ||
                e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down ||
                e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right)
            {
                Utils.SetTabTextboxFocusFromKey(DataGridpartie, e.Key, NUM_COL_START_SETS);
                e.Handled = true;
            }
        }

        private void DataGridRank_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Moves to the poule whose number is in Global.IndexTargetedPoule, where -1 means no
        /// request; FillComponents calls this once loading ends. A modified row with an error
        /// returns before the index is reset, so the request stays pending. Otherwise the index is
        /// reset, and if the number lies within 1 to Nbpoule, pending edits are saved and that
        /// poule is shown.
        /// </summary>
        private void MyTimer_Tick()
        {
            if (Global.IndexTargetedPoule == -1)
            {
                return;
            }

            // Enregistrer les modifications.
            string strError = "";
            foreach (tableaupartieBean tab in ListtableaupartieBean)
            {
                if (tab.BeanState == BeanState.Modified)
                {
                    if (!String.IsNullOrEmpty(tab.Error) && tab.Error != "\n\n\n\n\n")
                    {
                        strError = tab.Error;
                        App.Logger.Error(tab.Error);
                        break;
                    }
                }
            }

            if (!String.IsNullOrWhiteSpace(strError))
            {
                strError = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, strError).ErrorMessage;
                MessageBox.Show(strError, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            int numpoule = 0;
            bool isSuccess = Int32.TryParse(Global.IndexTargetedPoule.ToString(), out numpoule);
            if (isSuccess)
            {
                Global.IndexTargetedPoule = -1;
                // Changer de poule si il ne faut pas remettre la notification
                if (Listpoule.Count.Equals(0))
                {
                    MessageBox.Show(MiteroRes.Error_Listpoule_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (numpoule <= Nbpoule && numpoule > 0)
                {
                    if (!numpoule.Equals(Currentpoule.POUL_CD))
                    {
                        poule poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                        if (HasPendingChanges())
                        {
                            WorkDoneNoData wd = Save();
                            if (!wd.IsOk)
                            {
                                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }

                        Changepoule(poule);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format(MiteroRes.Error_Numpoule_Range, Nbpoule), MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            Global.IndexTargetedPoule = -1;
            double largeurCB = NavBarpoule.GetCbNumCurrent().Width;
        }

        /// <summary>
        /// Enter in the NavBar repeats the combo-selection steps for the number entered; other keys
        /// pass through untouched.
        /// </summary>
        private void NavBarpoule_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enregistrer les modifications.
                string strError = "";
                foreach (tableaupartieBean tab in ListtableaupartieBean)
                {
                    if (tab.BeanState == BeanState.Modified)
                    {
                        if (!String.IsNullOrEmpty(tab.Error) && tab.Error != "\n\n\n\n\n")
                        {
                            strError = tab.Error;
                            App.Logger.Error(tab.Error);
                            break;
                        }
                    }
                }

                if (!String.IsNullOrWhiteSpace(strError))
                {
                    strError = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, strError).ErrorMessage;
                    MessageBox.Show(strError, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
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
                                poule poule = Listpoule.Where(poul => poul.POUL_CD == numpoule.ToString()).FirstOrDefault();
                                if (HasPendingChanges())
                                {
                                    WorkDoneNoData wd = Save();
                                    if (!wd.IsOk)
                                    {
                                        MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                        return;
                                    }
                                }

                                Changepoule(poule);
                            }
                        }
                        else
                        {
                            MessageBox.Show(string.Format(MiteroRes.Error_Numpoule_Range, Nbpoule), MiteroRes.MessageBox_Title,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(MiteroRes.Error_Listpoule_Empty, MiteroRes.MessageBox_Title,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                ManageContent();
                e.Handled = true;
            }
        }

        private void Grid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }

        /// <summary>
        /// Set 1 has no earlier set, so there is nothing to check.
        /// </summary>
        private void Tbmanche1_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Set fields must be filled in order: text typed in set 2 while set 1 is blank is rejected
        /// by clearing Strmanche2 and showing a message. Each handler below does the same for its
        /// own set, checking every earlier set.
        /// </summary>
        private void Tbmanche2_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tableaupartieBean tabBean = tb.DataContext as tableaupartieBean;

            if (tabBean != null && !string.IsNullOrWhiteSpace(tb.Text) && string.IsNullOrWhiteSpace(tabBean.Strmanche1))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                tabBean.Strmanche2 = null;
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Set 3 needs both set 1 and set 2 to be filled.
        /// </summary>
        private void Tbmanche3_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tableaupartieBean tabBean = tb.DataContext as tableaupartieBean;

            if (tabBean != null && !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(tabBean.Strmanche2) || string.IsNullOrWhiteSpace(tabBean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                tabBean.Strmanche3 = null;
            }
        }

        private void Tbmanche4_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tableaupartieBean tabBean = tb.DataContext as tableaupartieBean;

            if (tabBean != null && !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(tabBean.Strmanche3) || string.IsNullOrWhiteSpace(tabBean.Strmanche2) || string.IsNullOrWhiteSpace(tabBean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                tabBean.Strmanche4 = null;
            }
        }

        private void Tbmanche5_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tableaupartieBean tabBean = tb.DataContext as tableaupartieBean;

            if (tabBean != null && !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(tabBean.Strmanche4) || string.IsNullOrWhiteSpace(tabBean.Strmanche3) || string.IsNullOrWhiteSpace(tabBean.Strmanche2) || string.IsNullOrWhiteSpace(tabBean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                tabBean.Strmanche5 = null;
            }
        }

        private void Tbmanche6_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tableaupartieBean tabBean = tb.DataContext as tableaupartieBean;

            if (tabBean != null && !string.IsNullOrWhiteSpace(tb.Text) &&
                (string.IsNullOrWhiteSpace(tabBean.Strmanche5) || string.IsNullOrWhiteSpace(tabBean.Strmanche4) || string.IsNullOrWhiteSpace(tabBean.Strmanche3) || string.IsNullOrWhiteSpace(tabBean.Strmanche2) || string.IsNullOrWhiteSpace(tabBean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                tabBean.Strmanche6 = null;
            }
        }

        private void Tbmanche7_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tableaupartieBean tabBean = tb.DataContext as tableaupartieBean;

            if (tabBean != null && !string.IsNullOrWhiteSpace(tb.Text) && (string.IsNullOrWhiteSpace(tabBean.Strmanche6) || string.IsNullOrWhiteSpace(tabBean.Strmanche5) || string.IsNullOrWhiteSpace(tabBean.Strmanche4) || string.IsNullOrWhiteSpace(tabBean.Strmanche3) || string.IsNullOrWhiteSpace(tabBean.Strmanche2) || string.IsNullOrWhiteSpace(tabBean.Strmanche1)))
            {
                string message = "Vous devez saisir le score de toutes les manches précédentes avant de saisir le score de cette manche !";
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                tabBean.Strmanche7 = null;
            }
        }
        #endregion
    }
}
