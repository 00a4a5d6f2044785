/*
 * Searches divisions by the criteria bound to the form and shows the results in a grid. From there
 * the user can select rows, open a row as a user tab, edit its alias, open its sheet or delete it.
 * Opened must run first: FillComponents binds the two collections, then the criterion object is
 * created, and only then is the criterium combo set to index 1. That selection change normally
 * raises CbCriterium_SelectionChanged, which needs both the epreuve list and the criterion,
 * reloads the epreuves and runs Search. Once the grid has loaded, a timer keeps polling a global
 * flag so that requests made elsewhere trigger a new Search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;
using log4net;
using Mitero.UI.Interface;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;
using Mitero.Gestiondivision.Edition;

using QuadaVan.Services;
using QuadaVan.Criterion;
using Mitero.Properties;
using Mitero.UI;
using Mitero.Gestiondivision;
using System.Collections.ObjectModel;
using Mitero.UI.Custom;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour SearchdivisionForm.xaml
    /// </summary>
    public partial class SearchdivisionForm : GenericDocument, ISearchTemplateControl
    {
        #region Attributs

        /// <summary>
        /// Starts true and is cleared after the first Search reaches UITools.FillDataGrid, so the
        /// negated value passed there is false on the first call and true on every later one.
        /// </summary>
        private bool pFirtsSearchAccueil = true;
        private divisionSearchCriterion divisionCriterion;
        private ObservableCollection<ComboBoxItem> epreuveList;
        private ObservableCollection<divisionBean> listItemsSource;
        /// <summary>
        /// Static, so the counter is shared by every instance of this form. Each GetTitle call
        /// increments it, which numbers the titles of successive search tabs.
        /// </summary>
        private static int CptNew = 1;
        /// <summary>
        /// Created lazily in Grid_Loaded_1 and then reused across later Loaded and Unloaded events.
        /// </summary>
        private System.Windows.Forms.Timer MyTimer;
        #endregion


        public SearchdivisionForm()
        {
            InitializeComponent();
            
        }

      
        /// <summary>
        /// Worked example: on the first call CptNew is 1, so the plain title is returned and the
        /// counter becomes 2. The second call returns the title followed by " - 2" and leaves the
        /// counter at 3.
        /// </summary>
        public string GetTitle()
        {
            string lTitle = MiteroRes.Search_division;
            if (CptNew > 1)
            {
                lTitle = lTitle + " - " + CptNew.ToString();
            }
            CptNew++;
            return lTitle;
        }

        /// <summary>
        /// The order matters. CbCriterium_SelectionChanged writes to divisionCriterion and
        /// epreuveList, so both must exist before SelectedIndex changes. beanKey is ignored.
        /// </summary>
        public void Opened(BeanKey beanKey = null)
        {
            this.FillComponents();
            divisionCriterion = new divisionSearchCriterion();
            this.DataContext = divisionCriterion;
            this.CbCriterium.SelectedIndex = 1;
        }

        public void Shown()
        {

        }

        /// <summary>
        /// Always returns true, so this form never blocks closing. It also reports no pending
        /// changes and always reports OK from IsValid.
        /// </summary>
        public bool OnClosing()
        {
            bool lStatus = true;

            return lStatus;
        }


        public bool HasPendingChanges()
        {
            bool lStatus = false;

            return lStatus;
        }

        public WorkDoneNoData IsValid()
        {
            WorkDoneNoData lStatus = WorkDoneNoData.OK;

            return lStatus;
        }

        /// <summary>
        /// Binds fresh observable collections once. Later Clear and Add calls then update the grid
        /// and the combo without assigning ItemsSource again.
        /// </summary>
        public void FillComponents()
        {
            listItemsSource = new ObservableCollection<divisionBean>();
            DataGridResults.ItemsSource = listItemsSource;

            epreuveList = new ObservableCollection<ComboBoxItem>();
            CbEpreuve.ItemsSource = epreuveList;


        }

        public void ManageContent()
        {
        }

        /// <summary>
        /// Opens the division print popup modally over the main window with the same DbContext. The
        /// current search results are not passed to it.
        /// </summary>
        public void Print()
        {
            PopupPrintdivision lPopupPrintdivision = new PopupPrintdivision(DbContext);
            lPopupPrintdivision.Opened();
            lPopupPrintdivision.Owner = Application.Current.MainWindow;
            lPopupPrintdivision.ShowDialog();
        }

        /// <summary>
        /// Copies the selected epreuve into the criterion, or null when nothing is selected, then
        /// queries the service with the whole criterion.
        /// </summary>
        public void Search()
        {
            if (divisionCriterion != null)
            {
                if (CbEpreuve.SelectedValue != null)
                {
                    this.divisionCriterion.IdEpreuve = Convert.ToInt16(CbEpreuve.SelectedValue);
                }
                else
                {
                    this.divisionCriterion.IdEpreuve = null;
                }
            }

            WorkDone<IEnumerable<divisionBean>> lWorkDone = divisionService.SearchdivisionBean(DbContext, divisionCriterion);
            if (lWorkDone.IsOk)
            {
                // The grid is filled from the data returned by FillDataGrid, not from
                // lWorkDone.Data directly.
                WorkDone<List<divisionBean>> lworkdonetableau = UITools.FillDataGrid(this.DataGridResults, lWorkDone.Data, !pFirtsSearchAccueil);
                // Cleared whether or not FillDataGrid succeeded.
                pFirtsSearchAccueil = false;
                if (lworkdonetableau.IsOk)
                {
                    this.listItemsSource.Clear();
                    // On an empty result the list stays cleared and the controls below keep
                    // whatever visibility they had before.
                    if (lworkdonetableau.Data.Count > 0)
                    {
                        // Sorted by epreuve label, then by division label.
                        List<divisionBean> list = lworkdonetableau.Data.OrderBy(d => d.epreuveLibelle).ThenBy(d => d.divisionLibelle).ToList();
                        foreach (divisionBean tb in list)
                        {
                            this.listItemsSource.Add(tb);
                        }
                        this.SelectControl.Visibility = Visibility.Visible;
                        this.BtnAddRibbon.Visibility = Visibility.Visible;
                        this.LibGroupDivColumn.Visibility = Visibility.Visible;
                        this.tourColumn.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    MessageBox.Show(lworkdonetableau.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(lworkdonetableau.ErrorMessage);
                }

            }
            else
            {
                MessageBox.Show(lWorkDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(lWorkDone.ErrorMessage);

            }
        }

        /// <summary>
        /// Permet de : 
        /// - Verifier si l'élement est null.
        ///    - Si element <> null : on recupère la valeur de l'élément.
        /// - On converti la valeur récupérer en Boolean.
        /// - On met à jour la valeur correspondant du divisionCriterion.IsCriterium.
        /// - On purge la list de liste déroulontes des épreuves.
        /// - On ajout un premiere élément vide à la list des épreuves.
        /// - On vérifie si le WorkDone de récuperation de toutes les épreuves est OK.
        /// - On filtre la list d épreuve par la valeur de l'indicateur epreuve.FlagCriterium correspondant à la cohérence de notre variable "pCriterium"
        /// - On ajout chaque item de notre liste à notre combobox.
        /// - On appel la methode Search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbCriterium_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Does nothing but mark the event handled when there is no selected value. This also
            // covers a selection being cleared.
            ComboBox lCb = sender as ComboBox;
            if (lCb != null && lCb.SelectedValue != null)
            {
                bool pCriterium = Convert.ToBoolean(lCb.SelectedValue);
                this.divisionCriterion.IsCriterium = pCriterium;
                this.epreuveList.Clear();
                WorkDone<IEnumerable<epreuveBean>> lworkdone = divisionService.GetAllepreuveBean(DbContext);
                // A blank entry with a null Tag is added before the service call. If loading the
                // epreuves fails, the combo holds only this entry and no error is shown.
                this.epreuveList.Add(new ComboBoxItem { Tag = null, Content = "" });
                if (lworkdone.IsOk)
                {
                    // Keeps only the epreuves whose flag matches the chosen mode: the criterium
                    // flag when the value is true, and the non-criterium flag otherwise.
                    List<epreuveBean> list = (pCriterium ? lworkdone.Data.Where(ep => ep.epreuveFlag == Constant.FG_epreuve_CRITERIUM) : lworkdone.Data.Where(ep => ep.epreuveFlag == Constant.FG_epreuve_NON_CRITERIUM)).ToList();
                    foreach (var item in list)
                    {
                        this.epreuveList.Add(new ComboBoxItem { Tag = item.ID, Content = item.epreuveLibelle });
                    }
                }
                // Runs even when loading the epreuves failed, so the results still follow the new
                // IsCriterium value.
                this.Search();
            }
            e.Handled = true;
        }

        private void SelectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.listItemsSource != null)
            {
                // Only rows with a tour date are selected. This matches the double-click rule,
                // which refuses to open a row without a date.
                var tabliaux = this.listItemsSource.Where(bean => bean.Datetour != null);
                foreach (divisionBean bean in tabliaux)
                    bean.IsSelected = true;
            }
            e.Handled = true;
        }

        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.listItemsSource != null)
                foreach (divisionBean bean in this.listItemsSource)
                    bean.IsSelected = false;
            e.Handled = true;
        }

        private void EditAliasCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be the numeric id as text. Int64.Parse throws on anything
            // else.
            Int64 pIdTableau = Int64.Parse(e.Parameter.ToString());
            PopupAliasEdit lEditAliasPopup = new PopupAliasEdit();
            lEditAliasPopup.Opened(DbContext, pIdTableau);
            lEditAliasPopup.Owner = Application.Current.MainWindow;
            {
                bool? lres = lEditAliasPopup.ShowDialog();
                if (lres.Value)
                {
                    // Search runs first, so listItemsSource holds freshly loaded beans. Each row
                    // whose ID matches then has its division reloaded, gets that row's tour date
                    // and alias, and is saved with an empty category collection.
                    this.Search();
                    if (this.listItemsSource != null)
                    {
                        ObservableCollection<CategorieBean> listCategoriseParticipants = new ObservableCollection<CategorieBean>();
                        foreach (divisionBean bean in this.listItemsSource)
                        {
                            // Rows are matched on ID here, while delete, the ribbon and
                            // double-click use IdTab.
                            if (pIdTableau == bean.ID)
                            {
                                //Update du tableau
                                WorkDone<division> wtableau = divisionService.GetdivisionById(DbContext, pIdTableau);
                                division tableau = new division();
                                tableau = wtableau.Data;
                                tableau.DIV_DT_TOUR = bean.Datetour;
                                tableau.DIV_LB = bean.Alias;
                                divisionService.Savedivision(DbContext, tableau, listCategoriseParticipants);
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        private void FichedivisionCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the existing division (IsNew false) in a modal sheet. The results are not
            // refreshed when the sheet closes.
            BeanKey pbeanKey = new BeanKey() { IsNew = false, ID = Int64.Parse(e.Parameter.ToString()), BeanType = EnumBeanType.division };
            FichedivisionForm lFichedivisionForm = new FichedivisionForm();
            lFichedivisionForm.Opened(pbeanKey);
            lFichedivisionForm.Owner = Application.Current.MainWindow;
            lFichedivisionForm.ShowDialog();
            e.Handled = true;
        }

        private void DeletedivisionCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Int64 pbeanKey = Int64.Parse(e.Parameter.ToString());
            MessageBoxResult lResult = MessageBox.Show(MiteroRes.Msg_Delete_division, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (MessageBoxResult.Yes == lResult)
            {
                WorkDoneNoData lWD = divisionService.DeletetableauById(DbContext, pbeanKey, true);
                if (lWD.IsOk)
                {
                    // This removes the row of the deleted tableau, whatever row is selected in the
                    // grid.
                    this.listItemsSource.Remove(this.listItemsSource.FirstOrDefault(b => b.IdTab == pbeanKey));
                    DocumentManager docPanel = (Application.Current.MainWindow as MainWindow).MyDocPanel;
                    // Also closes any user tab that was opened for the deleted id.
                    docPanel.RemoveUserTabItem(pbeanKey);
                }
                else
                {
                    // A warning status gets a warning box and anything else gets an error box.
                    // Both are logged at error level.
                    if (lWD.Status == WorkDoneStatus.Warning)
                        MessageBox.Show(lWD.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    else
                        MessageBox.Show(lWD.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(lWD.ErrorMessage);
                }
            }
            e.Handled = true;
        }

        private void BtnAddRibbon_Click(object sender, RoutedEventArgs e)
        {
            // Recuperation de tous les tableaux cochés par l'utilisateur
            var lChecked = listItemsSource.Where(div => div.IsSelected);
            // lChecked is a deferred query, so Count() and the foreach below each evaluate it over
            // the current rows.
            if (lChecked.Count() != 0)
            {
                DocumentManager docPanel = (Application.Current.MainWindow as MainWindow).MyDocPanel;
                // Ajout de chaque tableau dans la ribbon tableau
                foreach (divisionBean bean in lChecked)
                    docPanel.AddUserTabItem(bean.IdTab, bean.Alias);
            }
            else
            {
                MessageBox.Show(MiteroRes.Error_No_division_Selected, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            e.Handled = true;
        }

        private void DataGridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DocumentManager docPanel = (Application.Current.MainWindow as MainWindow).MyDocPanel;
            divisionBean lBean = this.DataGridResults.CurrentItem as divisionBean;
            // The row comes from DataGridResults.CurrentItem. A null item does nothing, and a row
            // without a tour date shows a message instead of opening a tab.
            if (lBean != null && lBean.Datetour == null)
            {
                MessageBox.Show(MiteroRes.Date_tour_empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);

            }
            else if (lBean != null)
            {
                if (lBean.Datetour != null)
                {
                    docPanel.AddUserTabItem(lBean.IdTab, lBean.Alias);
                }
            }
            e.Handled = true;
        }

        private void DataGridResults_Click(object sender, MouseButtonEventArgs e)
        {

            // Marks mouse clicks on the grid as handled so they stop bubbling here.
            e.Handled = true;
        }

        /// <summary>
        /// Méthode coté interface lorsqu'on clique sur le bouton rechercher
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSearchDivision_Click(object sender, RoutedEventArgs e)
        {
            this.Search();
        }

        private void Grid_Loaded_1(object sender, RoutedEventArgs e)
        {

            // The timer is created once, stopped on Unloaded and restarted on Loaded. It polls
            // Global.mustRefreshListDivisions every 50 ms so that changes made elsewhere trigger a new search.
            if (MyTimer == null)
            {
                MyTimer = new System.Windows.Forms.Timer();
                MyTimer.Interval = (50);
                MyTimer.Tick += new EventHandler(MyTimer_Tick);
                ((FrameworkElement)sender).Unloaded += (s, args) => MyTimer.Stop();
            }
            // Started outside the null check, so each Loaded restarts the timer. The Unloaded
            // handler is attached only once, when the timer is created, so repeated loads do not
            // stack handlers.
            MyTimer.Start();
        }

        private void MyTimer_Tick(object sender, EventArgs e)
        {
            if (Global.mustRefreshListDivisions)
            {
                // The flag is reset before the search, so one request causes exactly one refresh
                // here. With several open search forms, the first one to tick clears it for the
                // rest.
                Global.mustRefreshListDivisions = false;
                this.Search();
            }

        }

        /// <summary>
        /// Empty handler. Loading work happens in Grid_Loaded_1 and through Opened.
        /// </summary>
        private void FormSearchdivision_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
