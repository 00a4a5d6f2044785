/*
 * Shows the tableaux available for a pot in a grid and lets the user tick the ones to assign and
 * pick a colour for each. The caller sets pot and Selectedpottableaux before Opened. Opened
 * derives the criterium flag from the pot, and FillComponents loads the tableaux for that flag,
 * pre-ticking those already in Selectedpottableaux. The save button writes the ticked rows back
 * into Selectedpottableaux and closes with DialogResult true; Save instead sends them to
 * potService.Savepottableau.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Component;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Mitero.Gestionpot
{
    /// <summary>
    /// Gestion d'écran d'affectation des tableaux à des pots.
    /// </summary>
    public partial class PopupSelectpottableau : GenericPopup, IFicheTemplateControl
    {
        #region Données

        /// <summary>
        /// Rows bound to the grid. FillComponents rebuilds it and it is null until then, which is
        /// why the select and unselect commands check it.
        /// </summary>
        private ObservableCollection<pottableauBean> listItemsSource { get; set; }
        public pot pot { get; set; }
        public System.Collections.Generic.List<pot_tableau> listpottableau { get; set; }
        public bool IsCriterium { get; set; }
        /// <summary>
        /// Shared with the caller in both directions: read as the pre-selection when the grid is
        /// filled, and refilled with the ticked rows when the save button succeeds.
        /// </summary>
        public List<pottableauBean> Selectedpottableaux { get; set; }
        #endregion Données



        public PopupSelectpottableau()

        {
            InitializeComponent();
        }

        #region Méthodes publiques



        /// <summary>
        /// Persists the ticked rows through the service and closes the dialog on success. With none
        /// ticked it returns the empty-selection error without calling the service. The cursor goes
        /// back to the arrow on both returned paths.
        /// </summary>
        public WorkDoneNoData Save()

        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            // Deferred query, evaluated again by Count and by the service, each time reading the
            // current IsSelected values.
            var pottableauSelectionnees = listItemsSource.Where(nb => nb.IsSelected);

            WorkDoneNoData workDone;

            if (pottableauSelectionnees.Count() > 0)
            {
                WorkDoneNoData res = potService.Savepottableau(DbContext, pot, pottableauSelectionnees);

                if (res.IsOk)
                {
                    DialogResult = true;
                    workDone = WorkDoneNoData.OK;
                }
                else
                {
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, res.ErrorMessage);
                    App.Logger.Error(res.ErrorMessage);
                }
            }
            else
            {
                workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, MiteroRes.Error_tabSelect_Empty);
            }

            Application.Current.MainWindow.Cursor = Cursors.Arrow;

            return workDone;
        }
        #endregion Méthodes publiques

        #region IDocument        

        public string GetTitle()
        {
            // Relies on BeanKey being set by Opened. When IsNew is true it also needs a non-null
            // pot for its label.
            if (BeanKey.IsNew)
            {
                return MiteroRes.Selection_pot_tableau_pot + pot.POT_LB;
            }
            else
            {
                return MiteroRes.Selection_pot_tableau_Nouveau_pot;
            }
        }

        public void Opened(BeanKey beanKey)
        {
            BeanKey = beanKey;
            // Chooses which set of tableaux FillComponents asks the service for, so pot must be
            // set before Opened is called.
            if (pot.POT_EPRV_FG == Constant.FG_epreuve_CRITERIUM)
            {
                IsCriterium = true;
            }
            else
            {
                IsCriterium = false;
            }
            FillComponents();
        }

        public void Shown()
        {
        }

        public bool OnClosing()
        {
            return true;
        }

        /// <summary>
        /// Savoir si une modification est en cours
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            return false;
        }

        public WorkDoneNoData IsValid()
        {
            string message = string.Empty;
            int resultcheck = 1;

            if (resultcheck != 0)
            {
                return WorkDoneNoData.OK;
            }
            return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, message);
        }

        public void FillComponents()
        {
            listItemsSource = new ObservableCollection<pottableauBean>();

            WorkDone<IEnumerable<pottableauBean>> workpotList = potService.SearchAllpottableau(DbContext, IsCriterium);
            if (workpotList.IsOk)
            {
                var potResults = UITools.FillDataGrid(DataGridResults, workpotList.Data);
                if (potResults.IsOk)
                {
                    // With no rows it returns early, leaving the grid empty and the selection
                    // control, ribbon save button and colour column at their initial visibility.
                    if (potResults.Data.Count <= 0)
                    {
                        return;
                    }

                    listItemsSource.Clear();

                    //afficher les tableaux existant dans les tableaux disponibles sélectionnables pour ce pot
                    foreach (var item in potResults.Data)
                    {
                        // Selectedpottableaux must not be null here. A row matches a pre-selected
                        // bean when that bean's ID equals the row's IdTab; a match is ticked and
                        // takes the saved colour unless that colour is null.
                        if (Selectedpottableaux.Count() > 0)
                        {
                            foreach (var itemSelect in Selectedpottableaux)
                            {
                                if (itemSelect.ID == item.IdTab)
                                {
                                    item.IsSelected = true;
                                    if (itemSelect.CodeCouleurpottableau != null)
                                    {
                                        item.CodeCouleurpottableau = itemSelect.CodeCouleurpottableau;
                                    }
                                    item.ID = itemSelect.ID; //pour le passage à dataGridPot plus tard
                                    item.potID = pot.POT_ID;
                                }
                            }
                        }
                        else
                        {
                            item.CodeCouleurpottableau = "#FF6600";
                        }

                        // Any row left unticked gets the default colour. Example: with one
                        // pre-selected bean of ID 7 and colour #00FF00, row IdTab 7 is ticked and
                        // green, while row IdTab 8 is unticked and #FF6600.
                        if (item.IsSelected == false)
                        {
                            item.CodeCouleurpottableau = "#FF6600";
                        }
                        listItemsSource.Add(item);
                    }
                    DataGridResults.ItemsSource = listItemsSource;

                    SelectControl.Visibility = Visibility.Visible;
                    BtnSaveRibbon.Visibility = Visibility.Visible;
                    LibGroupDivColumn.Visibility = Visibility.Visible;

                }
                else
                {
                    MessageBox.Show(potResults.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(potResults.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(workpotList.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workpotList.ErrorMessage);
            }
        }

        public void ManageContent()
        {
        }

        public void Print()
        {
        }

        #endregion IDocument

        /// <summary>
        /// Unticks every row. Before the grid is filled the list is null and nothing happens.
        /// </summary>
        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listItemsSource != null)
            {
                foreach (var item in listItemsSource)
                {
                    item.IsSelected = false;
                }
            }
            e.Handled = true;
        }

        private void SelecltAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listItemsSource != null)
            {
                string tourNonValides = "";
                // Only rows with a tour date get ticked. Example: five rows, two of them without a
                // date, ticks three and shows a message listing the two division labels followed
                // by the missing-date text.
                var toursPPValides = listItemsSource.Where(bean => (bean.Datetour) != null);
                foreach (var item in toursPPValides)
                {
                    item.IsSelected = true;
                }
                if (toursPPValides.Count() < listItemsSource.Count())
                {
                    foreach (var tour in listItemsSource.Where(bean => (bean.Datetour) == null))
                    {
                        tourNonValides += "\n" + tour.divisionLibelle;
                    }
                    tourNonValides += "\n" + MiteroRes.Date_tour_Empty_list;
                }
                // The message is built, and shown, only when some rows lacked a date.
                if (!string.IsNullOrWhiteSpace(tourNonValides))
                {
                    MessageBox.Show(tourNonValides, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
            e.Handled = true;
        }

        private void BtnSaveRibbon_Click(object sender, RoutedEventArgs e)
        {
            var result = IsValid();
            if (result.IsOk)
            {
                // With nothing checked the dialog stays open, DialogResult is not set and the
                // fiche's list is left as it was.
                if (!listItemsSource.Any(item => item.IsSelected))
                {
                    MessageBox.Show(MiteroRes.Error_tabSelect_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // remplir la liste des pot_tableaux sélectionnés
                Selectedpottableaux.Clear();
                // Selectedpottableaux is emptied and refilled from the ticked rows, each with ID
                // set to its IdTab. That is the key FillComponents matches on when the dialog is
                // reopened with this list. Nothing is written to the database here; Save does that
                // through the service.
                foreach (var item in listItemsSource)
                {
                    if (item.IsSelected)
                    {
                        item.ID = item.IdTab;
                        Selectedpottableaux.Add(item);
                    }
                }
                e.Handled = true;
                DialogResult = true;
            }
            else
            {
                MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void BtnColorColumn_Click(object sender, RoutedEventArgs e)
        {
            // The sender is a row's colour button, whose DataContext is that row's bean.
            var bean = (sender as Button).DataContext as pottableauBean;
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Named colours are stored by name, such as Red; others are stored as their ARGB
                // hex name with a # prefix, such as #ff336699. Cancelling the dialog leaves the
                // colour unchanged.
                if (dlg.Color.IsNamedColor)
                {
                    bean.CodeCouleurpottableau = dlg.Color.Name;
                }
                else
                {
                    bean.CodeCouleurpottableau = "#" + dlg.Color.Name;
                }
            }
            e.Handled = true;
        }
    }
}
