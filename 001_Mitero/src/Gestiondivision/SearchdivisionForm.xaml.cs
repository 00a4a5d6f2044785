/*
 * Division search document. Opened builds empty collections bound to the result grid and the
 * epreuve combo, sets a fresh criterion as DataContext, then selects a criterium entry; that
 * selection loads the matching epreuves and runs the first search. Search queries the division
 * service, sorts by epreuve then division label, attaches pot colours looked up by tableau id, and
 * refills the grid collection in place. Row commands edit an alias, open a division form, delete a
 * tableau or change the selection, and selected or double-clicked rows open as tabs in the main
 * window's document manager. A 50 ms timer polls a global flag so that other screens can ask for a
 * new search.
 */
using log4net;
using Mitero.Gestiondivision.Edition;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using Mitero.UI.Component;
using System.Collections.ObjectModel;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour SearchdivisionForm.xaml
    /// </summary>
    public partial class SearchdivisionForm : GenericDocument, ISearchTemplateControl
    {
        /// <summary>
        /// Static, so it is shared by every instance: the first title is plain, and later ones get
        /// " - 2", " - 3" and so on.
        /// </summary>
        static int CptNew = 1;
        private divisionSearchCriterion divisionCriterion;
        /// <summary>
        /// Passed negated to FillDataGrid, so that call gets false only on the first search of this
        /// form.
        /// </summary>
        private bool pFirtsSearchAccueil = true;
        ObservableCollection<ComboBoxItem> epreuveList;
        ObservableCollection<divisionBean> listItemsSource;
        /// <summary>
        /// Created on the first grid Loaded and reused after that.
        /// </summary>
        private Forms.Timer myTimer;
        
        public SearchdivisionForm()
        {
            InitializeComponent();
        }

        #region IDocument Members

        public string GetTitle()
        {
            string LvTitre = MiteroRes.Search_division;
            // Trace: with CptNew at 1 the plain title is returned and CptNew becomes 2; the next
            // call returns the title with " - 2". Every call increments the counter, including
            // repeated calls for the same form.
            if (CptNew > 1)
            {
                LvTitre = LvTitre + " - " + CptNew.ToString();
            }
            CptNew++;
            return LvTitre;
        }

        // fonction appelée juste avant l'affichage de la fenêtre, les données peuvent donc être initialisées ici
        public void Opened(BeanKey beanKey = null)
        {
            // Must come first: setting SelectedIndex below raises CbCriterium_SelectionChanged,
            // which fills epreuveList and writes to divisionCriterion.
            FillComponents();

            divisionCriterion = new divisionSearchCriterion();
            this.DataContext = divisionCriterion;
            // Selecting the second criterium entry triggers the handler, which converts its value
            // to a bool and runs the first search.
            CbCriterium.SelectedIndex = 1;
        }

        // fonction appelée juste après l'affichage de la fenêtre
        public void Shown()
        {
        }

        // Fonction qui permet d'afficher un message et de proposer d'annuler la fermeture du document
        public bool OnClosing()
        {
            // Closing is never refused, and no changes are ever reported as pending.
            return true;
        }

        // Fonction qui retourne s'il y a eu des changements de valeurs de l'objet courant
        public bool HasPendingChanges()
        {
            return false;
        }

        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }

        // Fonction alimentant les combo du formulaire
        // Ne pas utiliser le databinding pour remplir les combos
        public void FillComponents()
        {
            // The grid and the combo stay bound to these instances; Search and the criterium
            // handler only clear and refill them.
            listItemsSource = new ObservableCollection<divisionBean>();
            DataGridResults.ItemsSource = listItemsSource;
            epreuveList = new ObservableCollection<ComboBoxItem>();
            this.CbEpreuve.ItemsSource = epreuveList;
        }

        public void ManageContent()
        {
        }

        #endregion

        #region ISearchTemplateControl members

        public void Print()
        {
            // Opens the division print popup modally over the main window, with the document's
            // database context.
            PopupPrintdivision PopupPrintdivisions = new PopupPrintdivision(DbContext);
            PopupPrintdivisions.Opened();
            PopupPrintdivisions.Owner = Application.Current.MainWindow;
            PopupPrintdivisions.ShowDialog();
        }

        public void Search()
        {
            // search
            if (divisionCriterion != null)
            {
                // A null selection clears the epreuve filter; otherwise the value is converted to
                // Int16, which throws for values outside its range.
                if (CbEpreuve.SelectedValue != null)
                    divisionCriterion.IdEpreuve = Convert.ToInt16(CbEpreuve.SelectedValue);
                else
                    divisionCriterion.IdEpreuve = null;
            }
            WorkDone<IEnumerable<divisionBean>> wsd = divisionService.SearchdivisionBean(DbContext, divisionCriterion);
            if (wsd.IsOk)
            {
                // results
                WorkDone<List<divisionBean>> wsd1 = UITools.FillDataGrid(DataGridResults, wsd.Data, !pFirtsSearchAccueil);
                pFirtsSearchAccueil = false;
                if (wsd1.IsOk)
                {
                    // Cleared before refilling; with zero results the grid is left empty, and the
                    // columns and button keep the visibility they already had.
                    listItemsSource.Clear();
                    if (wsd1.Data.Count > 0)
                    {
                        // Tri personnalisé par epreuveLibelle en tant que String
                        var sortedListdivision = wsd1.Data
                            .OrderBy(d => d.epreuveLibelle)
                            .ThenBy(d => d.divisionLibelle)
                            .ToList();

                        // Appel de GetPotColorsByTableau une seule fois
                        var potColorsResult = divisionService.GetPotColorsByTableau(DbContext);
                        if (!potColorsResult.IsOk)
                        {
                            App.Logger.Error(potColorsResult.ErrorMessage);
                        }

                        foreach (divisionBean beanTmp in sortedListdivision)
                        {
                            // Rows whose IdTab is missing from the map keep whatever
                            // CodeCouleurPot they already had.
                            if (potColorsResult.IsOk && potColorsResult.Data.TryGetValue(beanTmp.IdTab, out var pot))
                            {
                                beanTmp.CodeCouleurPot = pot;
                            }
                            listItemsSource.Add(beanTmp);
                        }

                        // Visibilité dynamique de PotColorColumn
                        PotColorColumn.Visibility = sortedListdivision.Any(d => d.CodeCouleurPot != null)
                            ? Visibility.Visible
                            : Visibility.Collapsed;

                        SelectControl.Visibility = Visibility.Visible;
                        // Afficher l'ajout de l'élément
                        BtnAddRibbon.Visibility = Visibility.Visible;
                        LibGroupDivColumn.Visibility = Visibility.Visible;
                        tourColumn.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    MessageBox.Show(wsd1.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    App.Logger.Error(wsd1.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(wsd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                App.Logger.Error(wsd.ErrorMessage);
            }
        }
        #endregion

        private void CbCriterium_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null && combo.SelectedValue != null)
            {
                // The combo value becomes the criterium flag, which selects which epreuve flag the
                // list below keeps.
                bool selectedValue = Convert.ToBoolean(combo.SelectedValue);
                divisionCriterion.IsCriterium = selectedValue;
                // The list is rebuilt on each change. Its first entry is blank with a null Tag, so
                // a choice that filters on no epreuve stays available.
                this.epreuveList.Clear();
                var epreuveBeans = divisionService.GetAllepreuveBean(DbContext);
                this.epreuveList.Add(new ComboBoxItem { Tag = null, Content = "" });
                // If the service call fails, only the blank entry remains and the search still
                // runs.
                if (epreuveBeans.IsOk)
                {
                    List<epreuveBean> list;
                    if (!selectedValue)
                        list = epreuveBeans.Data.Where(ep => ep.epreuveFlag == Constant.FG_epreuve_NON_CRITERIUM).ToList();
                    else
                        list = epreuveBeans.Data.Where(ep => ep.epreuveFlag == Constant.FG_epreuve_CRITERIUM).ToList();
                    foreach (epreuveBean ep in list)
                    {
                        this.epreuveList.Add(new ComboBoxItem { Tag = ep.ID, Content = ep.epreuveLibelle });
                    }
                }
                // Runs after IsCriterium has been updated, so the grid matches the new criterium.
                Search();
            }
            e.Handled = true;
        }

        private void SelectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listItemsSource != null)
            {
                // Only rows that have a tour date get selected, the same rule the double-click
                // uses before opening a tab.
                foreach (divisionBean bean in listItemsSource.Where(bean => bean.Datetour != null))
                {
                    bean.IsSelected = true;
                }
            }
            e.Handled = true;
        }

        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listItemsSource != null)
            {
                foreach (divisionBean bean in listItemsSource)
                {
                    bean.IsSelected = false;
                }
            }
            e.Handled = true;
        }

        private void EditAliasCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter is a tableau id; text that is not a number makes long.Parse
            // throw.
            long IdtableauEdit = long.Parse(e.Parameter.ToString());

            PopupAliasEdit PopupAliasEdit = new PopupAliasEdit();
            PopupAliasEdit.Opened(DbContext, IdtableauEdit);
            PopupAliasEdit.Owner = Application.Current.MainWindow;
            // The edits are applied only when the dialog returns true; a cancel skips both the
            // search and the save.
            if (PopupAliasEdit.ShowDialog().Value)
            {
                // The search runs first so the alias and tour date copied into the entity come
                // from the freshly loaded row of the edited tableau.
                this.Search();

                if (listItemsSource != null)
                {
                    foreach (divisionBean bean in listItemsSource)
                    {
                        // Every row of the edited tableau is saved, so divisions that share an
                        // IdTab all receive the same alias and date.
                        if (IdtableauEdit == bean.IdTab)
                        {
                            // The stored division is loaded, then only its tour date and label are
                            // overwritten with the row's values.
                            WorkDone<division> wsdivision = QuadaVan.Services.divisionService.GetdivisionById(DbContext, bean.ID);
                            division division = new division();
                            division = wsdivision.Data;
                            // The division's own categories are passed back, since Savedivision
                            // replaces them with the list it is given.
                            IEnumerable<CategorieBean> listCategoriesCheck = division.categorie_epreuves.Select(cat => new CategorieBean { ID = cat.CAT_ID }).ToList();
                            division.DIV_DT_TOUR = bean.Datetour;
                            division.DIV_LB = bean.Alias;

                            QuadaVan.Services.divisionService.Savedivision(DbContext, division, listCategoriesCheck);
                        }
                    }
                }
            }
            e.Handled = true;
        }

        private void FichedivisionCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the division form modally for the id in the parameter; the grid is not
            // searched again afterwards.
            BeanKey lBeanKey = new BeanKey { IsNew = false, ID = long.Parse(e.Parameter.ToString()), BeanType = EnumBeanType.division };
            FichedivisionForm LwTournoisForm = new FichedivisionForm();
            LwTournoisForm.Opened(lBeanKey);
            LwTournoisForm.Owner = System.Windows.Application.Current.MainWindow;
            LwTournoisForm.ShowDialog();

            e.Handled = true;
        }

        private void DeletedivisionCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is a tableau id, and the row lookup below matches on IdTab.
            long idDeleted = long.Parse(e.Parameter.ToString());
            MessageBoxResult result = MessageBox.Show(MiteroRes.Msg_Delete_division, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                var ws = divisionService.DeletetableauById(DbContext, idDeleted, true);
                if (ws.IsOk)
                {
                    // After a successful delete, the first row with that IdTab leaves the grid and
                    // the main window closes the tab opened for it.
                    listItemsSource.Remove(listItemsSource.FirstOrDefault(b => b.IdTab == idDeleted));
                    MainWindow MyMainWindow = Application.Current.MainWindow as MainWindow;
                    MyMainWindow.MyDocPanel.RemoveUserTabItem(idDeleted);
                }
                else
                {
                    // A service error is shown as a warning under the normal title, and any other
                    // failure as an error; both are logged.
                    if (ws.Status == WorkDoneStatus.SERVICE_ERROR)
                    {
                        MessageBox.Show(ws.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(ws.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    App.Logger.Error(ws.ErrorMessage);
                }
            }
            e.Handled = true;
        }

        #region Click / Doubleclick

        private void BtnAddRibbon_Click(object sender, RoutedEventArgs e)
        {
            // A deferred query: Count() runs it once, and the foreach runs it again over the
            // current selection.
            IEnumerable<divisionBean> beans = listItemsSource.Where(div => div.IsSelected);

            if (beans.Count() !=0)
            {
                // document manager
                MainWindow MyMainWindow = Application.Current.MainWindow as MainWindow;
                DocumentManager lDocumentManager = MyMainWindow.MyDocPanel;

                foreach (var bean in beans)
                {
                    // One tab per selected row, keyed by its tableau id and titled with its alias.
                    lDocumentManager.AddUserTabItem(bean.IdTab, bean.Alias);
                }
            }
            else
            {
                MessageBox.Show(MiteroRes.Error_No_division_Selected, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            e.Handled = true;
        }

        private void DataGridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // document manager
            MainWindow MyMainWindow = Application.Current.MainWindow as MainWindow;
            DocumentManager lDocumentManager = MyMainWindow.MyDocPanel;
            // CurrentItem is the row that has focus; it is null when nothing is current, and then
            // nothing happens.
            divisionBean classementBean = DataGridResults.CurrentItem as divisionBean;
            if (classementBean == null) return;

            // Rows without a tour date are refused with a message instead of opening a tab.
            if (classementBean.Datetour == null)
            {
                MessageBox.Show(MiteroRes.Date_tour_empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                lDocumentManager.AddUserTabItem(classementBean.IdTab, classementBean.Alias);
            }
            e.Handled = true;
        }

        private void DataGridResults_Click(object sender, MouseButtonEventArgs e)
        {
            // Marks the click as handled so the event stops bubbling.
            e.Handled = true;
        }
        #endregion

        private void BtnSearchDivision_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Grid_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Loaded fires again whenever the grid re-enters the visual tree; the single timer
            // is restarted here and stopped when the grid is unloaded.
            if (myTimer == null)
            {
                myTimer = new Forms.Timer();
                myTimer.Interval = 50;
                myTimer.Tick += new EventHandler(MyTimer_Tick);
                ((FrameworkElement)sender).Unloaded += (s, args) => myTimer.Stop();
            }
            myTimer.Start();

        }

        /// <summary>
        /// This runs every 50 ms on the UI thread. The flag is cleared before one search, so when
        /// several search forms are open only the first one to tick refreshes.
        /// </summary>
        private void MyTimer_Tick(object sender, EventArgs e)
        {
            if (Global.mustRefreshListDivisions)
            {
                Global.mustRefreshListDivisions = false;
                Search();
            }
        }

        private void FormSearchdivision_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
