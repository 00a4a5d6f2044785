/*
 * A search form for licencie records that runs in one of two modes, chosen by windowMode:
 * inscription mode, where found licencies are picked and passed to a parent inscription form, and
 * a browsing mode with delete and name-link columns. Opened builds the criterion, fills the combo
 * boxes, loads the tableau and its tour when in inscription mode, sets column visibility and binds
 * the criterion as DataContext, and Shown then attaches the event handlers. The search button and
 * the Return key both validate the criterion and call Search, which stores the results in
 * listItemsSource. The select, delete and add handlers all work on that list, so windowMode,
 * tableauId and ParentForm must be set before Opened and Shown run.
 */
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Component;
using Mitero.UI.Interface;
using Mitero.Gestiondivision;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using System.Windows;

namespace Mitero.Gestionlicencie {

    /// <summary>
    /// Logique d'interaction pour SearchlicencieForm.xaml
    /// </summary>
    public partial class SearchlicencieForm : GenericDocument, ISearchTemplateControl {
        /// <summary>
        /// Shared by every instance of this form and counted up on each GetTitle call, so that
        /// later search windows get numbered titles.
        /// </summary>
        private static int CptNew = 1;
        /// <summary>
        /// Created in Opened and bound as DataContext so the form's fields write into it; IsValid
        /// and Search dereference it, so neither may run before Opened.
        /// </summary>
        licencieSearchCriterion licencieCriterion;
        /// <summary>
        /// Holds the rows of the last successful grid fill and stays null until then; the
        /// select-all, unselect-all, delete and add handlers act on this list rather than on the
        /// grid.
        /// </summary>
        public List<licencieBean> listItemsSource;

        /// <summary>
        /// Read in Opened, ManageContent, BindEventsControl and Search at the time they run, so
        /// changing it later does not re-lay the form.
        /// </summary>
        public WindowMode windowMode;

        /// <summary>
        /// Filled only in Opened, in inscription mode with a tableauId; tour is then passed to the
        /// rule check when licencies are added.
        /// </summary>
        tableau tableau;
        tour tour;
        /// <summary>
        /// Cast to inscriptionForm by both add paths, which call its AddinscriptionBean.
        /// </summary>
        public object ParentForm;

        public long? tableauId = null;

        public SearchlicencieForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Called from Shown; the double-click handler that adds one licencie is hooked only in
        /// inscription mode, so a double-click on a row does nothing from this class in the other
        /// mode.
        /// </summary>
        private void BindEventsControl() {
            BtnSearchlicencie.Click += BtnSearchlicencie_Click;
            if (windowMode == Mitero.UI.WindowMode.inscription) {
                this.DataGridResults.MouseDoubleClick += DataGridResults_MouseDoubleClick;
            }

        }


        #region ISearchTemplateControl Membres

        /// <summary>
        /// Wraps the criterion's own validity check in a WorkDoneNoData so callers can test IsOk.
        /// </summary>
        public WorkDoneNoData IsValid() {
            return WorkDoneNoData.Build(licencieCriterion.IsValid());
        }

        /// <summary>
        /// Queries the service with the bound criterion, then lets UITools.FillDataGrid turn the
        /// results into a list that is saved and set as the grid source; a failure at either step
        /// shows an error box and logs the message without touching the grid.
        /// </summary>
        public void Search() {

            WorkDone<IEnumerable<licencieBean>> result = licencieService.Searchlicencie(
                DbContext,
                licencieCriterion);
            if (result.IsOk) {
                IEnumerable<licencieBean> data = result.Data;
                if (windowMode == Mitero.UI.WindowMode.inscription) {
                    if (tour.division.DIV_BL_DOUBLE == 1) {
                        data.Where((bean) => { return bean.IsDouble == tour.division.DIV_BL_DOUBLE; });
                    }
                    else {
                        data.Where((bean) => { return bean.IsDouble == 1 || bean.IsDouble == null; });
                    }



                }
                WorkDone<List<licencieBean>> lstbean = UITools.FillDataGrid<licencieBean>(DataGridResults, data);

                if (lstbean.IsOk) {
                    // Save the result
                    listItemsSource = lstbean.Data;

                    // Fill Datagrid
                    DataGridResults.ItemsSource = listItemsSource;

                    // An empty result empties the grid and the saved list, and leaves the select
                    // links as they were from the previous search.
                    if (lstbean.Data.Count > 0) {
                        // The select links appear only in inscription mode, where selected rows
                        // can be added to the parent form.
                        if (this.windowMode == Mitero.UI.WindowMode.inscription) {
                            SelectControl.Visibility = Visibility.Visible;
                        }
                        else {
                            SelectControl.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else {
                    MessageBox.Show(lstbean.ErrorMessage,
                       MiteroRes.MessageBox_Title_Error,
                       MessageBoxButton.OK,
                       MessageBoxImage.Error);

                    App.Logger.Error(lstbean.ErrorMessage);
                }
            }
            else {
                MessageBox.Show(result.ErrorMessage,
                   MiteroRes.MessageBox_Title_Error,
                   MessageBoxButton.OK,
                   MessageBoxImage.Error);

                App.Logger.Error(result.ErrorMessage);
            }
        }

        /// <summary>
        /// The first call returns the resource text alone and sets the counter to 2; the second
        /// returns the text followed by " - 2", and so on, because the counter rises on every call.
        /// </summary>
        public String GetTitle() {
            // Build title
            String title = MiteroRes.Search_licencie;
            if (CptNew > 1) {
                title += " - " + CptNew;
            }
            CptNew++;
            return title;
        }



        /// <summary>
        /// The beanKey argument is not used. DataContext is set last, so the bindings attach to the
        /// criterion that was just created. If the tableau cannot be loaded, an error is shown and
        /// tour stays null on this new form.
        /// </summary>
        public void Opened(BeanKey beanKey = null) {
            // Init components
            this.RbAll.IsChecked = true;
            FillComponents();
            licencieCriterion = new licencieSearchCriterion();
            if (windowMode == Mitero.UI.WindowMode.inscription
                    && tableauId != null) {
                WorkDone<tableau> _tableau = divisionService.GettableauById(DbContext, tableauId.Value);
                if (_tableau.IsOk) {
                    tableau = _tableau.Data;
                    tour = tableau.tour;
                }
                else {
                    MessageBox.Show(_tableau.ErrorMessage,
                        MiteroRes.MessageBox_Title_Error,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    App.Logger.Error(_tableau.ErrorMessage);

                }
            }
            ManageContent();


            // Fill defaut value
            this.DataContext = licencieCriterion;
        }

        public void Shown() {
            BindEventsControl();
        }

        /// <summary>
        /// Closing is never blocked, and HasPendingChanges below reports nothing to save, since the
        /// form holds no edits of its own.
        /// </summary>
        public Boolean OnClosing() {
            return true;
        }

        #endregion

        #region IDocument Membres
        public Boolean HasPendingChanges() {
            return false;
        }


        #endregion

        /// <summary>
        /// The category combo gets a first entry with empty content and an empty Tag, so no
        /// category can be chosen; the other entries carry CAT_SPORT_ID as Tag. If the categories
        /// cannot be loaded, that combo is left unfilled while the certificate combo is still
        /// filled, with no empty entry, the key as Tag and the value as text.
        /// </summary>
        public void FillComponents() {

            WorkDone<IEnumerable<cat_sport>> lstCat = ReferentielService.GetAllCategorieSportives(DbContext);

            if (lstCat.IsOk) {
                List<ComboBoxItem> comboBoxCategorie = new List<System.Windows.Controls.ComboBoxItem>();
                // Empty value in combo
                comboBoxCategorie.Add(new System.Windows.Controls.ComboBoxItem { Content = "", Tag = "" });

                // Add List category
                comboBoxCategorie.AddRange(lstCat.Data.Select(cat => new System.Windows.Controls.ComboBoxItem { Tag = cat.CAT_SPORT_ID, Content = cat.CAT_LB }));

                // Set content
                CbCategorie.ItemsSource = comboBoxCategorie;
            }
            else {
                MessageBox.Show(lstCat.ErrorMessage,
                       MiteroRes.MessageBox_Title_Error,
                       MessageBoxButton.OK,
                       MessageBoxImage.Error);

                App.Logger.Error(lstCat.ErrorMessage);
            }

            CbCertificat.ItemsSource = ReferentielService.GetAllTypeCertificatForComboBox().Select(o => new ComboBoxItem { Content = o.Value, Tag = o.Key });
        }

        /// <summary>
        /// Inscription mode shows the add button, the select column and the plain name label; the
        /// other mode shows the delete column and the name link instead, so each pair is kept
        /// mutually exclusive.
        /// </summary>
        public void ManageContent() {
            if (this.windowMode == Mitero.UI.WindowMode.inscription) {
                BtnAddlicencie.Visibility = Visibility.Visible;
                SelectColumn.Visibility = Visibility.Visible;
                DeleteColumn.Visibility = Visibility.Collapsed;

                NomLabelColumn.Visibility = Visibility.Visible;
                NomLinkColumn.Visibility = Visibility.Collapsed;
            }
            else {
                BtnAddlicencie.Visibility = Visibility.Collapsed;
                SelectColumn.Visibility = Visibility.Collapsed;
                DeleteColumn.Visibility = Visibility.Visible;

                NomLabelColumn.Visibility = Visibility.Collapsed;
                NomLinkColumn.Visibility = Visibility.Visible;
            }
        }

        public void Print() {

        }


        #region Commands handlers Management


        /// <summary>
        /// Marks every row of the saved list as selected; Items.Refresh re-reads the rows so the
        /// grid shows the new flags. Nothing happens before a first search.
        /// </summary>
        private void SelectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e) {

            if (listItemsSource != null) {
                foreach (licencieBean Bean in listItemsSource) {
                    Bean.IsSelected = true;
                }

                DataGridResults.Items.Refresh();
            }


            e.Handled = true;
        }

        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e) {

            if (listItemsSource != null) {
                foreach (licencieBean Bean in listItemsSource) {
                    Bean.IsSelected = false;
                }

                DataGridResults.Items.Refresh();
            }
            e.Handled = true;
        }
        /// <summary>
        /// An invalid criterion shows the Form_Empty notice and logs the validation message instead
        /// of searching.
        /// </summary>
        private void BtnSearchlicencie_Click(object sender, System.Windows.RoutedEventArgs e) {
            WorkDoneNoData IsNotEmpty = IsValid();
            if (IsNotEmpty.IsOk) {
                Search();
            }
            else {
                MessageBox.Show(MiteroRes.Form_Empty,
                    MiteroRes.MessageBox_Title,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                App.Logger.Error(IsNotEmpty.ErrorMessage);
            }
            e.Handled = true;
        }

        private void FichelicencieCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            // The command parameter is parsed as a long from its string form, so a non-numeric
            // parameter throws; the key marks an existing licencie, which the main window's
            // document panel opens or brings forward.
            BeanKey beanKey = new BeanKey() { IsNew = false, ID = long.Parse(e.Parameter.ToString()), BeanType = EnumBeanType.licencie };
            (System.Windows.Application.Current.MainWindow as MainWindow).MyDocPanel.OpenOrShowDocument(FormType.FichelicencieForm, beanKey);
            e.Handled = true;
        }

        /// <summary>
        /// Asks for confirmation first. A successful delete also drops the row from the saved list;
        /// a KOWarning result is shown as a warning and any other failure as an error, and both are
        /// logged.
        /// </summary>
        private void DeletelicencieCmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            long LicencieId = long.Parse(e.Parameter.ToString());

            MessageBoxResult result = MessageBox.Show(MiteroRes.Msg_Delete_licencie,
                MiteroRes.MessageBox_Title,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes) {

                WorkDoneNoData workResult = licencieService.Deletelicencie(DbContext, LicencieId);

                if (workResult.IsOk) {
                    // Update GUI
                    listItemsSource.Remove(listItemsSource.FirstOrDefault(l => l.ID == LicencieId));
                    DataGridResults.Items.Refresh();
                }
                else {
                    if (workResult.Status == WorkDoneStatus.KOWarning) {
                        MessageBox.Show(workResult.ErrorMessage,
                      MiteroRes.MessageBox_Title,
                      MessageBoxButton.OK,
                      MessageBoxImage.Warning);
                    }
                    else {
                        MessageBox.Show(workResult.ErrorMessage,
                      MiteroRes.MessageBox_Title_Error,
                      MessageBoxButton.OK,
                      MessageBoxImage.Error);
                    }
                    App.Logger.Error(workResult.ErrorMessage);
                }
            }

            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Each selected row is reloaded as a full licencie and handed to the parent inscription
        /// form; for each one added, the tour rules are checked and any message is collected as
        /// "Licencie: Nom Prenom : error". Load and add failures are collected separately. An error
        /// box, then a warning box and then a final notice follow, and the final notice shows
        /// Aucune_selection whenever nothing was added, including when every selected add failed.
        /// With no search done yet, no message appears at all.
        /// </summary>
        private void BtnAddlicencie_Click(object sender, System.Windows.RoutedEventArgs e) {
            String message = "";
            String warnMessage = "";
            Boolean isAdded = false;

            if (listItemsSource != null) {
                foreach (licencieBean licencieBean in listItemsSource.Where(bean => bean.IsSelected)) {
                    WorkDone<licencie> lic = licencieService.GetlicencieByID(DbContext, licencieBean.ID);

                    if (lic.IsOk) {
                        WorkDoneNoData result = (ParentForm as inscriptionForm).AddinscriptionBean(lic.Data);
                        if (result.IsOk) {
                            isAdded = true;
                            String error = divisionService.ChecktourRules(licencieBean, tour);
                            if (!String.IsNullOrWhiteSpace(error)) {
                                warnMessage += "Licencie: " + licencieBean.Nom + " " + licencieBean.Prenom + " : " + error + "\n\n";
                            }
                        }
                        else {
                            message += "\n" + result.ErrorMessage;
                        }
                    }
                    else {
                        message += "\n" + lic.ErrorMessage;
                        App.Logger.Error(lic.ErrorMessage);
                    }
                }

                // Show result messages
                if (!String.IsNullOrWhiteSpace(message)) {
                    MessageBox.Show(message,
                        MiteroRes.MessageBox_Title_Error,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
                if (!String.IsNullOrWhiteSpace(warnMessage)) {
                    MessageBox.Show(warnMessage,
                        MiteroRes.MessageBox_Title,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                }
                if (isAdded) {
                    MessageBox.Show(MiteroRes.AddInscrit_Success,
                       MiteroRes.MessageBox_Title,
                       MessageBoxButton.OK,
                       MessageBoxImage.Information);
                }
                else {
                    MessageBox.Show(MiteroRes.Aucune_selection,
                       MiteroRes.MessageBox_Title,
                       MessageBoxButton.OK,
                       MessageBoxImage.Information);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Same validate-then-search path as the search button, triggered by Return; the key event
        /// is not marked handled.
        /// </summary>
        private void FormSearchlicencie_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                WorkDoneNoData IsNotEmpty = IsValid();
                if (IsNotEmpty.IsOk) {
                    Search();
                }
                else {
                    MessageBox.Show(MiteroRes.Form_Empty,
                        MiteroRes.MessageBox_Title,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);

                    App.Logger.Error(IsNotEmpty.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Uses the grid's current item and adds that single licencie through the parent
        /// inscription form; a refused add is shown as a warning with the service message, and with
        /// no current item a not-found warning appears instead.
        /// </summary>
        private void DataGridResults_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            licencieBean selectedBean = DataGridResults.CurrentItem as licencieBean;
            if (selectedBean != null) {
                WorkDone<licencie> lic = licencieService.GetlicencieByID(DbContext, selectedBean.ID);
                if (lic.IsOk) {
                    WorkDoneNoData result = (ParentForm as inscriptionForm).AddinscriptionBean(lic.Data);
                    if (result.IsOk) {
                        MessageBox.Show(MiteroRes.AddInscrit_Success,
                            MiteroRes.MessageBox_Title,
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                    else {
                        MessageBox.Show(result.ErrorMessage,
                            MiteroRes.MessageBox_Title,
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning);

                        App.Logger.Error(result.ErrorMessage);
                    }
                }
                else {
                    MessageBox.Show(lic.ErrorMessage,
                           MiteroRes.MessageBox_Title_Error,
                           MessageBoxButton.OK,
                           MessageBoxImage.Error);

                    App.Logger.Error(lic.ErrorMessage);
                }
            }
            else {
                MessageBox.Show(MiteroRes.Error_licencie_Not_Found,
                    MiteroRes.MessageBox_Title,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

            }
        }
    }
}
