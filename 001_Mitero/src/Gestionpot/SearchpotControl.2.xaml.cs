/*
 * Provides a search panel for pot records whose results fill a data grid, and from whose rows the
 * user can delete a pot or open its detail form. Opened calls FillComponents, which binds an
 * observable list to the grid and runs a first Search, then creates the criterion object that
 * becomes the DataContext. Shown must follow, because it attaches the search button handler.
 * Search, the button, the Enter key and the delete command all work on the shared listItemsSource.
 * The detail command checks Global.PotLies and the open documents so that a pot and its linked
 * parent or child are not edited side by side.
 */
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mitero.UI;
using Mitero.UI.Interface;
using Mitero.UI.Custom;

namespace Mitero.Gestionpot
{
    /// <summary>
    /// Logique d'interaction pour SearchpotControl.xaml
    /// </summary>
    public partial class SearchpotControl : GenericDocument, ISearchTemplateControl
    {
        /// <summary>
        /// Static, so the counter is shared by every instance: the first title is the plain
        /// resource text, and the next ones get " - 2", " - 3" and so on.
        /// </summary>
        private static int CptNew = 1;

        public WindowMode windowMode;

        private potSearchCriterion potCriterion;
        public ObservableCollection<potBean> listItemsSource;
        public object ParentForm;
        
        public SearchpotControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from Shown, so the button does nothing until the host has shown the control; the
        /// double-click handler is attached only in inscription mode.
        /// </summary>
        private void BindEventsControl()
        {
            BtnSearchpot.Click += BtnSearchpot_Click;
            if (windowMode == WindowMode.inscription)
            {
                DataGridResults.MouseDoubleClick += new MouseButtonEventHandler(DataGridResults_MouseDoubleClick);
            }
        }

        #region ISearchTemplateControl
        /// <summary>
        /// Le titre de la fenêtre
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            string result = Properties.MiteroRes.Search_pot;
            if (CptNew > 1)
            {
                result = result + " - " + CptNew.ToString();
            }
            // Incremented on every call, so each call to GetTitle uses up a number even if the
            // title is not shown.
            CptNew++;
            return result;
        }

        /// <summary>
        /// L'ouverture de la fenêtre
        /// </summary>
        /// <param name="beanKey"></param>
        public void Opened(BeanKey beanKey)
        {
            // FillComponents runs before potCriterion is assigned below, so its first Search uses
            // whatever the field held before this call.
            FillComponents();
            potCriterion = new potSearchCriterion();
            ManageContent();
            this.DataContext = potCriterion;
        }

        /// <summary>
        /// Le rendu de la fenêtre
        /// </summary>
        public void Shown()
        {
            BindEventsControl();
        }

        /// <summary>
        /// La fermeture de la fenêtre
        /// </summary>
        /// <returns></returns>
        public bool OnClosing()
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// S'il y a des modifications en attente a sauvegardées
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Fonction qui vérifie qu'il n'y a pas d'erreur dans les champs saisies
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IsValid()
        {
            // Wraps the criterion's own validation result; the Enter key handler relies on this
            // before it searches.
            WorkDoneNoData result = WorkDoneNoData.Build<GenericCriterion>(potCriterion.IsValid());
            return result;
        }

        /// <summary>
        /// Permet de remplir les composants du formulaire
        /// </summary>
        public void FillComponents()
        {
            // A new collection replaces any earlier one, so rows from an earlier open are dropped
            // and Search can fill this one.
            listItemsSource = new ObservableCollection<potBean>();
            DataGridResults.ItemsSource = listItemsSource;
            Search();
        }

        /// <summary>
        /// Permet de gérer les contenus du formulaire
        /// </summary>
        public void ManageContent()
        {
        }

        /// <summary>
        /// L'impression du formulaire
        /// </summary>
        public void Print()
        {
        }
        #endregion

        public void Search()
        {
            // Clearing first means a failed search leaves the grid empty rather than showing stale
            // rows.
            listItemsSource.Clear();
            WorkDone<IEnumerable<potBean>> woSearchpot = potService.Searchpot(DbContext, potCriterion);
            if (woSearchpot.IsOk)
            {
                IEnumerable<potBean> datas = woSearchpot.Data;
                // The service result goes through UITools.FillDataGrid, and only the beans it
                // returns are copied into the bound list; an empty result adds nothing.
                var woFillDataGrid = UITools.FillDataGrid(DataGridResults, datas);
                if (woFillDataGrid.IsOk)
                {
                    if (woFillDataGrid.Data.Count > 0)
                    {
                        foreach (potBean bean in woFillDataGrid.Data)
                        {
                            listItemsSource.Add(bean);
                        }
                    }
                }
                else
                {
                    // A failure in either step is shown to the user and also logged, and the
                    // search ends with no rows.
                    System.Windows.MessageBox.Show(woFillDataGrid.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(woFillDataGrid.ErrorMessage);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(woSearchpot.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(woSearchpot.ErrorMessage);
            }

        }

        #region Event Handler

        private void BtnSearchpot_Click(object sender, RoutedEventArgs e)
        {

            Search();

        }
        private void DataGridResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
          
        }
        
        #endregion

        private void DeletepotCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be the pot ID as numeric text; Int64.Parse throws on
            // anything else.
            long id = Int64.Parse(e.Parameter.ToString());
            WorkDone<pot> woBean = potService.GetpotById(DbContext, id);
            if (woBean.IsOk)
            {
                // The label of the loaded pot is added to the confirmation text so that the user
                // sees which pot will be deleted.
                MessageBoxResult result = System.Windows.MessageBox.Show(Properties.MiteroRes.Msg_Delete_pot + " " + woBean.Data.POT_LB, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    WorkDoneNoData woDelete = potService.Deletepot(DbContext, woBean.Data, true);
                    if (woDelete.IsOk)
                    {
                        // Only the row with the same ID is removed from the list; the grid is not
                        // searched again after a delete.
                        listItemsSource.Remove(listItemsSource.FirstOrDefault(b => b.ID == id));
                    }
                    else
                    {
                        // A delete blocked by a foreign key is shown as a warning instead of an
                        // error, but both cases are logged.
                        if (woDelete.Status == WorkDoneStatus.protectByForeignKey)
                        {
                            System.Windows.MessageBox.Show(woDelete.ErrorMessage, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(woDelete.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        App.Logger.Error(woDelete.ErrorMessage);
                    }
                }
            }
            // Marked handled even when loading fails or the user answers No.
            e.Handled = true;
        }

        /// <summary>
        /// Opens the detail form for the clicked pot unless its linked parent or child pot is
        /// already open.
        /// </summary>
        private void FichepotCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BeanKey beanKey = new BeanKey() { IsNew = false, ID = Int64.Parse(e.Parameter.ToString()), BeanType = EnumBeanType.pot };


            string potFils = "";
            string potParent = "";
            string potLBByButton = "";
            //On récupère les pot pour savoir si ce pot est un pot père de pot fils ou un pot fils d'un pot père
            for (int i = 0; i < listItemsSource.Count; i++)
            {
                if (listItemsSource[i].ID == Int64.Parse(e.Parameter.ToString()))
                {
                    potLBByButton = listItemsSource[i].potLB;
                }
            }

            // Global.PotLies is read as consecutive parent/child label pairs: the body and the
            // loop header each add one to i, so pairs are read at 0, 2, 4. A label match at the
            // even slot gives the child, and a match at the odd slot gives the parent. Setting i
            // to Count ends the loop after the first match.
            for (int i = 0; i < Global.PotLies.Count; i++)
            {
                if (Global.PotLies[i] == potLBByButton)
                {
                    potFils = Global.PotLies[i + 1];
                    i = Global.PotLies.Count;
                }
                else if (Global.PotLies[i + 1] == potLBByButton)
                {
                    potParent = Global.PotLies[i];
                    i = Global.PotLies.Count;
                }
                i++;
            }
            //On regarde si le pot père / fils n'est pas déjà ouvert, s'il l'est renvoyer un message d'erreur
            var myDocPanel = (Application.Current.MainWindow as MainWindow).MyDocPanel;
            int isDocPotFilsOpen = 0;

            // Open documents are matched by their exact title, "Modification d'un pot : " followed
            // by the linked label. If several match, the last matching document sets the flag.
            for (int i = 0; i < myDocPanel.DockManager.Documents.Count; i++)
            {
                if (potFils != "" && myDocPanel.DockManager.Documents[i].Title == "Modification d\'un pot : " + potFils)
                {
                    isDocPotFilsOpen = 1;
                }
                else if (potParent != "" && myDocPanel.DockManager.Documents[i].Title == "Modification d\'un pot : " + potParent)
                {
                    isDocPotFilsOpen = 2;
                }
            }

            //Si on a pas encore de POT qui n'est pas père ou fils
            switch (isDocPotFilsOpen)
            {
                // 0 means no linked document is open, so the form is opened or brought to the
                // front.
                case 0:
                    (Application.Current.MainWindow as MainWindow).MyDocPanel.OpenOrShowDocument(FormType.pot, beanKey);
                    break;
                // 1 means the linked child's document is open, and the pot is not opened.
                case 1:
                    MessageBox.Show("Il est impossible d'ouvrir simultanément deux POT qui sont liés, veuillez d'abord fermer le POT père avant d'ouvrir ce POT fils", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                // Any other value, which here can only be 2, means the linked parent's document is
                // open.
                default:
                    MessageBox.Show("Il est impossible d'ouvrir simultanément deux POT qui sont liés, veuillez d'abord fermer le ou les POT fils avant d'ouvrir ce POT père", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
            }
            e.Handled = true;
        }

        private void FormSearchpotControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter starts a search only when the criterion is valid; otherwise the user sees the
            // empty-form message and the validation error is logged.
            if (e.Key == Key.Enter)
            {
                WorkDoneNoData result = IsValid();
                if (result.IsOk == true)
                {
                    Search();
                }
                else
                {
                    System.Windows.MessageBox.Show(Properties.MiteroRes.Form_Empty, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(result.ErrorMessage);
                }
            }
        }
    }
}
