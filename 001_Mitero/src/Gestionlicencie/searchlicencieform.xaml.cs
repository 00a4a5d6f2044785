/*
 * Provides a search screen for licenciés that is used in two modes: plain search, and inscription,
 * where found licenciés are added to a parent inscription form. The host sets windowMode,
 * tableauId and ParentForm and then calls Opened and Shown, in that order. Opened builds the
 * criterion that the form binds to, loads the lookup combos and, in inscription mode, the tableau
 * and its tour. ManageContent then switches buttons and grid columns to match the mode. Search
 * fills the grid and stores its rows in listItemsSource, the shared list that the select-all,
 * delete and add handlers later act on.
 */
using log4net;
using Mitero.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mitero.Gestiondivision;
using Mitero.UI;
using Mitero.UI.Component;
using Mitero.UI.Custom;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.UI.Interface;

namespace Mitero.Gestionlicencie
{
    /// <summary>
    /// Logique d'interaction pour SearchlicencieForm.xaml
    /// </summary>
    public partial class SearchlicencieForm : GenericDocument, ISearchTemplateControl
    {
        /// <summary>
        /// Created in Opened and set as the DataContext, so the criteria fields bind to it; IsValid
        /// and Search dereference it and need Opened to have run first.
        /// </summary>
        private licencieSearchCriterion licencieCriterion;
        /// <summary>
        /// Holds the rows that the grid currently shows; it stays null until the first search that
        /// binds successfully.
        /// </summary>
        public List<licencieBean> listItemsSource;
        /// <summary>
        /// Read by BindEventsControl, Search, Opened and ManageContent, so it must be set before
        /// Opened and Shown are called.
        /// </summary>
        public WindowMode windowMode;
        /// <summary>
        /// Used only in inscription mode; when it is null, tableau and tour stay unset.
        /// </summary>
        public long? tableauId;
        private tableau tableau;
        /// <summary>
        /// Tour of the loaded tableau; Search reads its division, and the add handler passes it to
        /// divisionService.ChecktourRules.
        /// </summary>
        private tour tour;
        /// <summary>
        /// Static, so the counter is shared by every instance of this form and numbers the titles
        /// across all windows opened in the process.
        /// </summary>
        private static int CptNew = 1;
        /// <summary>
        /// The add and double-click handlers cast it to inscriptionForm and call AddinscriptionBean
        /// on it, so in inscription mode it must hold an inscriptionForm.
        /// </summary>
        public Object ParentForm;
        public SearchlicencieForm()
        {
            this.InitializeComponent();

        }
        /// <summary>
        /// Wired from Shown, after Opened has set the mode, so the double-click handler is only
        /// attached when the form is opened for inscription.
        /// </summary>
        private void BindEventsControl()
        {
            BtnSearchlicencie.Click += (BtnSearchlicencie_Click);

            if (windowMode == WindowMode.inscription)
            {
                DataGridResults.MouseDoubleClick += new MouseButtonEventHandler(DataGridResults_MouseDoubleClick);
            }

        }

        /// <summary>
        /// Wraps the criterion's own check in a WorkDoneNoData so that callers can test IsOk and
        /// read ErrorMessage.
        /// </summary>
        public WorkDoneNoData IsValid()
        {

            return WorkDoneNoData.Build(licencieCriterion.IsValid());

        }

        /// <summary>
        /// Runs the service search with the bound criterion, binds the rows to the grid through
        /// UITools.FillDataGrid, and keeps the bound list for the other handlers; a failure from
        /// the service or from the binding is shown in an error box and logged.
        /// </summary>
        public void Search()
        {
            var rs = licencieService.Searchlicencie(this.DbContext, licencieCriterion);
            if (rs.IsOk)
            {
                var licencies = rs.Data;
              
                if  (windowMode == WindowMode.inscription)
                    {
                    // Les licenciés doivent correspondre aux types de division

                    // recup Type Division

                    if (tour.division.DIV_BL_DOUBLE == 1)
                        {
                        // Rechercher les licenciés doubles
                        licencies.Where(bean => bean.IsDouble == tour.division.DIV_BL_DOUBLE);
                        }
                    else
                        {
                        licencies.Where(bean => bean.IsDouble == 1 || bean.IsDouble == null);
                        }

                }

                

                var bindResult = UITools.FillDataGrid(DataGridResults, licencies);
                if (bindResult.IsOk)
                {
                    // listItemsSource is the list that select-all, delete and add act on, so
                    // the grid must show this same list, empty when the search returns no rows.
                    // SelectControl is then left as the previous search set it.
                    listItemsSource = bindResult.Data;
                    DataGridResults.ItemsSource = listItemsSource;
                    // SelectControl is only touched when rows were returned: it is shown in
                    // inscription mode, where rows can be selected and added, and hidden
                    // otherwise.
                    if (bindResult.Data.Count > 0)
                    {

                        if (windowMode == WindowMode.inscription)
                        {
                            SelectControl.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            SelectControl.Visibility = Visibility.Hidden;
                        }



                    }

                }
                else
                {
                    MessageBox.Show(bindResult.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(bindResult.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(rs.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(rs.ErrorMessage);
            }
        }

        /// <summary>
        /// Worked example: the first call returns the plain title and moves CptNew to 2, and the
        /// second call returns the title followed by " - 2" and moves CptNew to 3. Each call moves
        /// the counter on, even when the window is later discarded.
        /// </summary>
        public string GetTitle()
        {
            var titleText =  MiteroRes.Search_licencie;

            if (CptNew > 1)
            {
                titleText = titleText + " - " + CptNew;
            }

            CptNew++;

            return titleText; ;
        }

        /// <summary>
        /// The steps keep this order: the combos are filled before the criterion exists, the
        /// tableau and tour are loaded before ManageContent sets up the mode, and DataContext is
        /// set last, so the bindings attach to the new criterion. The beanKey argument is not read.
        /// </summary>
        public void Opened(BeanKey beanKey = null)
        {
            // Starts each opening with the "all" radio button checked.
            RbAll.IsChecked = true;

            FillComponents();

            licencieCriterion = new licencieSearchCriterion();

            // When loading the tableau fails, the error is shown and logged but Opened goes on,
            // leaving tableau and tour unset.
            if (windowMode == WindowMode.inscription && tableauId !=null)
                {
                // Recuperer le tableau et son tour

                var databaseresult = divisionService.GettableauById(DbContext, tableauId.Value);

                if (databaseresult.IsOk)
                {
                    tableau = databaseresult.Data;
                    tour = tableau.tour;
                    
                }
                else
                {
                    MessageBox.Show(databaseresult.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(databaseresult.ErrorMessage);

                }
            }

            ManageContent();


            // Create data binding    


            this.DataContext = licencieCriterion;
        }

        /// <summary>
        /// Registers the control events once the form is displayed.
        /// </summary>
        public void Shown()
        {
            BindEventsControl();
        }

        /// <summary>
        /// Returning true lets the form close without any prompt.
        /// </summary>
        public bool OnClosing()
        {


            return true;
        }

        /// <summary>
        /// Reports no unsaved state, since the form only searches and does not edit anything.
        /// </summary>
        public bool HasPendingChanges()
        {
            return false;
        }

        /// <summary>
        /// Loads the category and certificate combos. A failure loading categories is shown and
        /// logged, and the certificate combo is filled anyway.
        /// </summary>
        public void FillComponents()
        {

            // Chargement des catégories sportives.
            var rsCatSport = ReferentielService.GetAllCategorieSportives(DbContext);
            if (rsCatSport.IsOk)
            {

                var categorieChoice = new List<ComboBoxItem>();


                // A leading item with empty content and an empty tag lets the user pick no
                // category; the real items carry the category id as their Tag and its label as
                // their Content.
                categorieChoice.Add(new ComboBoxItem() { Content = "", Tag = "" });
                categorieChoice.AddRange(rsCatSport.Data.Select(cat => new ComboBoxItem { Tag = cat.CAT_SPORT_ID, Content = cat.CAT_LB }));
                CbCategorie.ItemsSource = categorieChoice;
            }
            else
            {
                MessageBox.Show(rsCatSport.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(rsCatSport.ErrorMessage);
            }


            // chargement des differents types de certificat  Classe
            CbCertificat.ItemsSource = ReferentielService.GetAllTypeCertificatForComboBox().Select(o => new ComboBoxItem
            {
                Content = o.Value,
                Tag = o.Key
            });



        }

        /// <summary>
        /// Inscription mode shows the add button and the selection column and shows the name as a
        /// plain label. Any other mode hides these and instead shows the delete column and the name
        /// as a link.
        /// </summary>
        public void ManageContent()
        {
            if (windowMode == WindowMode.inscription)
            {
                BtnAddlicencie.Visibility = Visibility.Visible;

                // Adapter les colonnes



                SelectColumn.Visibility = Visibility.Visible;
                DeleteColumn.Visibility = Visibility.Hidden;

                NomLabelColumn.Visibility = Visibility.Visible;
                NomLinkColumn.Visibility = Visibility.Hidden;
            }
            else
            {
                BtnAddlicencie.Visibility = Visibility.Hidden;



                // Adapter les colonnes

                SelectColumn.Visibility = Visibility.Hidden;
                DeleteColumn.Visibility = Visibility.Visible;

                NomLabelColumn.Visibility = Visibility.Hidden;
                NomLinkColumn.Visibility = Visibility.Visible;

            }



        }

        public void Print()
        {

        }

        /// <summary>
        /// Marks every row in listItemsSource as selected and refreshes the grid so the rows are
        /// redrawn with the new flags; the handler does nothing when no search has bound yet.
        /// </summary>
        private void SelectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listItemsSource != null)
            {
                foreach (var licencie in listItemsSource)
                {
                    licencie.IsSelected = true;
                }
                this.DataGridResults.Items.Refresh();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Mirror of select-all: it clears the flag on every row and refreshes the grid.
        /// </summary>
        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listItemsSource != null)
            {
                foreach (var licencie in listItemsSource)
                {
                    licencie.IsSelected = false;
                }
                this.DataGridResults.Items.Refresh();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Searches only when the criterion is valid; otherwise it shows the empty-form message and
        /// logs the validation error.
        /// </summary>
        private void BtnSearchlicencie_Click(object sender, RoutedEventArgs e)
        {
            var iValid = IsValid();
            if (iValid.IsOk)
            {
                Search();
            }
            else
            {
                MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                App.Logger.Error(iValid.ErrorMessage);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The command parameter is the licencié's id as text; long.Parse throws if it is not
        /// numeric. The fiche opens in the main window's document panel, or is brought forward if
        /// it is already open.
        /// </summary>
        private void FichelicencieCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BeanKey beanKey = new BeanKey()
            {
                IsNew = false,
                ID = long.Parse(e.Parameter.ToString()),
                BeanType = EnumBeanType.licencie
            };

            var mainWindow = Application.Current.MainWindow as MainWindow;

            mainWindow.MyDocPanel.OpenOrShowDocument(FormType.licencie_FICHE, beanKey);

            e.Handled = true;

        }

        /// <summary>
        /// Deletes only after the user confirms. A SERVICE_ERROR status is shown as a warning and
        /// any other failure as an error; both are logged.
        /// </summary>
        private void DeletelicencieCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var licencieID = long.Parse(e.Parameter.ToString());
            if (MessageBox.Show(MiteroRes.Msg_Delete_licencie, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var deleteResult = licencieService.Deletelicencie(this.DbContext, licencieID);
                if (deleteResult.IsOk)
                {
                    // The deleted licencié's row is removed from the local list. The refresh
                    // makes the grid drop it.
                    listItemsSource.Remove(listItemsSource.FirstOrDefault(l => l.ID == licencieID));
                    DataGridResults.Items.Refresh();
                }
                else
                {
                    if (deleteResult.Status == WorkDoneStatus.SERVICE_ERROR)
                    {
                        MessageBox.Show(deleteResult.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(deleteResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    
                    App.Logger.Error(deleteResult.ErrorMessage);
                }

            }


            e.Handled = true;
        }

        /// <summary>
        /// Each selected row is reloaded by id and added to the parent inscription form, and every
        /// added licencié is then checked against the tour's rules. Load and add failures go into
        /// one error text, and rule breaches go into a separate warning text. Example: three rows
        /// are selected, one fails to load, two are added, and one of those two breaks a rule. The
        /// user then sees an error box with one line, a warning box with one entry, and the success
        /// box.
        /// </summary>
        private void BtnAddlicencie_Click(object sender, RoutedEventArgs e)
        {
            var error = "";
            var noMatchError = "";
            var bSuccess = false;

            if (listItemsSource != null)
            {
                var licenciesSel = listItemsSource.Where(bean => bean.IsSelected);

                foreach (var licencie in licenciesSel)
                {

                    var result = licencieService.GetlicencieByID(this.DbContext, licencie.ID);
                    if (result.IsOk)
                    {
                        
                        var res = ((this.ParentForm as inscriptionForm).AddinscriptionBean(result.Data));
                        if (res.IsOk)
                        {
                            // Set on the first successful add, so a single success is enough to
                            // show the success message.
                            bSuccess = true;

                            // Check rules 
                            var checkRes = divisionService.ChecktourRules(licencie, tour);

                            if (!string.IsNullOrWhiteSpace(checkRes))
                            {
                                // A rule breach does not undo the add; it only produces a warning
                                // naming the licencié.
                                noMatchError = noMatchError + "Licencie: " + licencie.Nom + " " + licencie.Prenom  + " : " + checkRes + "\n\n";
                            }

                        }
                        else
                        {
                            error = error + "\n" + res.ErrorMessage;
                        }

                    }
                    else
                    {
                        error = error + "\n" + result.ErrorMessage;
                        App.Logger.Error(result.ErrorMessage);
                    }
                }

                if (!string.IsNullOrWhiteSpace(error))
                {
                    MessageBox.Show(error, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                if (!string.IsNullOrWhiteSpace(noMatchError))
                {
                    MessageBox.Show(noMatchError, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // The "no selection" message is shown whenever nothing was added, which also
                // covers the case where every selected add failed.
                if (bSuccess)
                {
                    MessageBox.Show(MiteroRes.AddInscrit_Success, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    
                }
                else
                {
                    MessageBox.Show(MiteroRes.Aucune_selection, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }

            e.Handled = true;

        }



        /// <summary>
        /// Return runs the same validation and search as the search button.
        /// </summary>
        private void FormSearchlicencie_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var iValid = IsValid();
                if (iValid.IsOk)
                {
                    Search();
                }
                else
                {
                    MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(iValid.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Adds the current row of the grid directly to the parent inscription form. When no row is
        /// current, a not-found warning is shown instead.
        /// </summary>
        private void DataGridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            licencieBean licencieBean;
            licencieBean = this.DataGridResults.CurrentItem as licencieBean;

            if (licencieBean != null)
            {
                var result = licencieService.GetlicencieByID(this.DbContext, licencieBean.ID);
                if (result.IsOk)
                {

                    var res = ((this.ParentForm as inscriptionForm).AddinscriptionBean(result.Data));
                    if (res.IsOk)
                    {
                        MessageBox.Show(MiteroRes.AddInscrit_Success, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        // A refused add is shown as a warning, not an error, and it is logged.
                        MessageBox.Show(res.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        App.Logger.Error(res.ErrorMessage);
                    }

                }
                else
                {
                    MessageBox.Show(result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                   App.Logger.Error(result.ErrorMessage);
                }


            }
            else
            {
                MessageBox.Show(MiteroRes.Error_licencie_Not_Found, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }

}
