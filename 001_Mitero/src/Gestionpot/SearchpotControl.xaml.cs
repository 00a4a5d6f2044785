/*
 * Searches pots by the criteria bound to the form and lists them in a grid sorted by date, then by
 * label. Opened fills the grid and binds a fresh criterion object as DataContext, and Shown wires
 * the search button. That button runs Search directly, while the Enter key runs it only after the
 * criterion validates. Row commands delete a pot after confirmation or open its fiche, refusing to
 * open one when the pot paired with it in Global.PotLies is already open.
 */
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.Gestionpot
{
    public partial class SearchpotControl : GenericDocument, ISearchTemplateControl
    {
        /// <summary>
        /// Set by the host before Shown. Only inscription mode hooks the double click on result
        /// rows.
        /// </summary>
        public WindowMode windowMode;
        private potSearchCriterion potCriterion;
        /// <summary>
        /// Bound as the grid's ItemsSource; Search and delete edit it in place so the grid follows.
        /// </summary>
        public ObservableCollection<potBean> listItemsSource;
        /// <summary>
        /// Static, so it is shared by every search tab: each GetTitle call increments it, which
        /// numbers later titles.
        /// </summary>
        private static int CptNew = 1;

        public object ParentForm;

        public SearchpotControl()
        {
            InitializeComponent();
        }

        private void BindEventsControl()
        {
            BtnSearchpot.Click += new RoutedEventHandler(BtnSearchpot_Click);
            if (windowMode == WindowMode.inscription)
            {
                DataGridResults.MouseDoubleClick += DataGridResults_MouseDoubleClick; ;
            }
        }

        /// <summary>
        /// The first call in the process returns the plain title and raises the counter to 2. The
        /// next call returns the title with " - 2", then " - 3", and so on.
        /// </summary>
        public string GetTitle()
        {
            string title = MiteroRes.Search_pot;
            if (CptNew > 1)
            {
                title = title + " - " + CptNew;
            }
            CptNew = CptNew + 1;
            return title;
        }

        public void Opened(BeanKey beanKey)
        { //Appelé apres InitializeComponent() à l’ouverture du document.
            FillComponents();
            potCriterion = new potSearchCriterion();
            ManageContent();
            DataContext = potCriterion;
        }

        public void Shown()
        {//Appelé après le Opened, une fois que le Ui a été construit et charger dans le container. Permet par exemple d’initialiser une méthode ou event interne (liaison OnChange).
            BindEventsControl();
        }

        public bool OnClosing()
        {//Appelé à la fermeture du control pour controle de sortie
            return true;
        }
        public bool HasPendingChanges()
        {
            return false;
        }

        public WorkDoneNoData IsValid()
        {//Appelé pour valider le formulaire
            return WorkDoneNoData.Build(potCriterion.IsValid());
        }

        public void FillComponents()
        {//Chargement des données
            listItemsSource = new ObservableCollection<potBean>();
            DataGridResults.ItemsSource = listItemsSource;
            // Two sort keys: date first, then label for pots on the same date. The date column's
            // arrow is set to match.
            DataGridResults.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("potDT", System.ComponentModel.ListSortDirection.Ascending));
            DataGridResults.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("potLB", System.ComponentModel.ListSortDirection.Ascending));
            DateColumn.SortDirection = System.ComponentModel.ListSortDirection.Ascending;
            Search();
        }

        public void ManageContent()
        {//Permet d’effectuer des actions qui postent l’affichage du IU, liaison données.
        }

        public void Print()
        {
        }
        public void Search()
        {
            // The list is cleared first, so a failed or empty search leaves an empty grid.
            listItemsSource.Clear();

            WorkDone<IEnumerable<potBean>> workpotList = potService.Searchpot(DbContext, potCriterion);
            if (workpotList.IsOk)
            {
                IEnumerable<potBean> beanpot = workpotList.Data;
                WorkDone<List<potBean>> potResults = UITools.FillDataGrid(DataGridResults, beanpot);
                if (potResults.IsOk)
                {
                    if (potResults.Data.Count <= 0)
                    {
                        return;
                    }

                    // Results are copied one by one into the bound collection.
                    foreach (var item in potResults.Data)
                    {
                        listItemsSource.Add(item);
                    }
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

        private void BtnSearchpot_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void DataGridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
        #region Delete pot

        private void DeletepotCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter holds the pot ID as text. If the lookup fails, nothing is
            // shown and nothing is deleted.
            long ID = long.Parse(e.Parameter.ToString());
            WorkDone<pot> result = potService.GetpotById(DbContext, ID);
            if (result.IsOk && MessageBox.Show(MiteroRes.Msg_Delete_pot + " " + result.Data.POT_LB, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                WorkDoneNoData internalResult = potService.Deletepot(DbContext, result.Data, true);
                if (internalResult.IsOk)
                {
                    // If no row carries that ID, FirstOrDefault yields null and Remove simply
                    // returns false.
                    listItemsSource.Remove(listItemsSource.FirstOrDefault(b => b.ID == ID));
                }
                else
                {
                    // Service errors are shown as warnings and other failures as errors; both are
                    // logged.
                    if (internalResult.Status == WorkDoneStatus.SERVICE_ERROR)
                    {
                        MessageBox.Show(internalResult.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(internalResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    App.Logger.Error(internalResult.ErrorMessage);
                }
            }
            e.Handled = true;
        }

        private void FichepotCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BeanKey beanKey = new BeanKey
            {
                IsNew = false,
                ID = long.Parse(e.Parameter.ToString()),
                BeanType = EnumBeanType.pot
            };

            string lien_venant = "";
            string lien_allant = "";
            string lib = "";
            int peutetreLien = 0;
            // Finds the label of the clicked pot. If several rows share the ID the last one wins,
            // and if none does the label stays empty.
            for (int i = 0; i < listItemsSource.Count; i++)
            {
                if (listItemsSource[i].ID == long.Parse(e.Parameter.ToString()))
                {
                    lib = listItemsSource[i].potLB;
                }
            }
            // Global.PotLies is read as consecutive pairs. If the label is the first of a pair,
            // the second becomes lien_venant; if it is the second, the first becomes lien_allant.
            // Setting i to Count stops the loop at the first matching pair.
            for (int i = 0; i < Global.PotLies.Count; i = i + 2)
            {
                if (Global.PotLies[i] == lib)
                {
                    lien_venant = Global.PotLies[i + 1];
                    i = Global.PotLies.Count;
                }
                else
                    if (Global.PotLies[i + 1] == lib)
                {
                    lien_allant = Global.PotLies[i];
                    i = Global.PotLies.Count;
                }
            }

            DocumentManager localDocumentManager = (System.Windows.Application.Current.MainWindow as MainWindow).MyDocPanel;
            // Open documents are matched on exact title text, so a linked pot is detected only
            // when it is open under the "Modification d'un pot : " title. A later matching
            // document overwrites an earlier verdict.
            for (int i = 0; i < localDocumentManager.DockManager.Documents.Count; i++)
            {
                if (lien_venant != "" && localDocumentManager.DockManager.Documents[i].Title == "Modification d'un pot : " + lien_venant)
                {
                    peutetreLien = 1;
                }
                else if (lien_allant != "" && localDocumentManager.DockManager.Documents[i].Title == "Modification d'un pot : " + lien_allant)
                {
                    peutetreLien = 2;
                }
            }
            // 0 opens or shows the fiche. 1 means the partner of a first-of-pair pot is open and 2
            // means the reverse, each with its own message. Example: with PotLies holding A then
            // B, opening A while "Modification d'un pot : B" is open gives 1.
            if (peutetreLien == 0)
                (System.Windows.Application.Current.MainWindow as MainWindow).MyDocPanel.OpenOrShowDocument(FormType.pot_FICHE, beanKey);
            else
                if (peutetreLien == 1)
            {
                MessageBox.Show("Il est impossible d'ouvrir simultanément deux POT qui sont liés, veuillez d'abord fermer le POT père avant d'ouvrir ce POT fils",
                                   "Information",
                                   MessageBoxButton.OK,
                                   MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Il est impossible d'ouvrir simultanément deux POT qui sont liés, veuillez d'abord fermer le ou les POT fils avant d'ouvrir ce POT père",
                                   "Information",
                                   MessageBoxButton.OK,
                                   MessageBoxImage.Information);
            }
            e.Handled = true;
        }


        #endregion Delete pot
        private void FormSearchpotControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter validates the criterion first. An invalid form shows the empty-form message
            // and logs the validation error instead of searching.
            if (e.Key == Key.Return)
            {
                var result = IsValid();
                if (result.IsOk)
                {
                    Search();
                }
                else
                {
                    MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(result.ErrorMessage);
                }
            }
        }
    }
}
