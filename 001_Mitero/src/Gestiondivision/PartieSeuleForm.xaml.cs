/*
 * Edits the single matches (partieBean) of one tableau. Opened stores the key and queues
 * FillComponents, which loads the matches from divisionService into ListItemsSource, and the grid
 * is bound to that collection. The user adds a match by typing two dossard numbers, flips winner
 * flags by clicking player names, and deletes rows; deletes go to the service at once. Save sends
 * only the beans whose BeanState is Modified, and OnClosing offers to save when HasPendingChanges
 * finds any. _forcePendingChange overrides that check from a confirmed close until the next Shown.
 */
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan;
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
using System.Windows.Input;
using System.Windows.Threading;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour partieSeuleForm.xaml
    /// </summary>
    public partial class partieSeuleForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Tri-state override for HasPendingChanges: null means count Modified beans, and false is
        /// set once a close is accepted so later checks report no changes. Shown resets it to null.
        /// </summary>
        private bool? _forcePendingChange;


        public partieSeuleForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tableau whose matches are listed; it is passed to every divisionService call, so it must
        /// be set before Opened runs.
        /// </summary>
        public tableau tableau
        {
            get;
            set;
        }

        /// <summary>
        /// Replaced with a new collection on every FillComponents and rebound to the grid, so
        /// reloading drops any unsaved edits held in the old one.
        /// </summary>
        public ObservableCollection<partieBean> ListItemsSource
        {
            get;
            set;
        }

        #region Generic Application Method

        public string GetTitle()
        {
            return null;
        }

        /// <summary>
        /// Loading is queued on the dispatcher at Render priority, so FillComponents runs after
        /// Opened returns rather than inside it.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            BeanKey = beanKey;
            Dispatcher.BeginInvoke(DispatcherPriority.Render,
               new Action(() =>
               {
                   FillComponents();
               }));

        }

        public void Shown()
        {
            this._forcePendingChange = null;
        }


        /// <summary>
        /// Returns false to keep the form open. Cancel, or Yes followed by a failed Save, keeps it
        /// open. No, or the case with no changes, falls through and marks the form clean.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    var rc = Save();
                    if (rc.IsOk)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(rc.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }

            }
            this._forcePendingChange = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            // A forced value wins. Otherwise the result is true as soon as one bean in
            // ListItemsSource is in the Modified state.
            if (this._forcePendingChange != null) return this._forcePendingChange.Value;
            bool result = false;
            if (ListItemsSource.Where(part => part.BeanState == BeanState.Modified).Count() > 0)
            {
                result = true;
            }
            return result;
        }

        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }


        #endregion

        #region Custom  Method

        /// <summary>
        /// Resets both player labels to the unknown text before listing. On a load error the grid
        /// stays bound to an empty collection and the message is shown.
        /// </summary>
        public void FillComponents()
        {
            //On  initialise le labelle des dossards
            Tbkjoueur1NomPrenom.Text = MiteroRes.Unknow;
            Tbkjoueur2NomPrenom.Text = MiteroRes.Unknow;

            //On remplit la liste des parties seules de ce tableau
            ListItemsSource = new ObservableCollection<partieBean>();
            DataGridpartie.ItemsSource = ListItemsSource;
            WorkDone<IEnumerable<partieBean>> LoadData = divisionService.SearchpartieSeule(tableau);
            if (LoadData.IsOk)
            {
                foreach (var part in LoadData.Data)
                {
                    ListItemsSource.Add(part);
                }
            }
            else
            {
                MessageBox.Show(LoadData.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        public void ManageContent()
        {
        }

        public void Print()
        {
            MessageBox.Show("En cours de développement.", MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Only Modified beans are passed to the service, together with the shared DbContext. The
        /// wait cursor covers the call. On failure the error is logged and wrapped as GENERIC_ERROR
        /// for OnClosing to display.
        /// </summary>
        public WorkDoneNoData Save()
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            var LoadData = divisionService.SavepartieSeule(DbContext, tableau, ListItemsSource.Where(part => part.BeanState == BeanState.Modified));


            WorkDoneNoData result;
            if (LoadData.IsOk)
            {
                result = WorkDoneNoData.OK;
            }
            else
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, LoadData.ErrorMessage);
                App.Logger.Error(LoadData.ErrorMessage);
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            return result;
        }

        /// <summary>
        /// Manage change on dossard numeric  textBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tbjoueur1Dossard_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Looks up the player for the typed dossard as the user types. Any unknown or blank
            // name shows the unknown label.
            TextBox tb = sender as TextBox;
            int  newValue = 0;
            if (int.TryParse(tb.Text, out newValue))
            {
                string nomPrenom = divisionService.GetinscriptionNameByDossard(tableau, newValue);
                if (!string.IsNullOrWhiteSpace(nomPrenom))
                    Tbkjoueur1NomPrenom.Text = nomPrenom;
                else
                    Tbkjoueur1NomPrenom.Text = MiteroRes.Unknow;
            }
            else
            {
                // Non-numeric text is cleared. Setting Text to null raises this handler again with
                // empty text, which then takes the whitespace branch and shows the unknown label.
                if (string.IsNullOrWhiteSpace(tb.Text))
                    Tbkjoueur1NomPrenom.Text = MiteroRes.Unknow;
                else
                    tb.Text = null;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Same logic as the first-player handler, applied to the second dossard box and its label.
        /// </summary>
        private void Tbjoueur2Dossard_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            int newValue = 0;
            if (int.TryParse(tb.Text, out newValue))
            {
                string nomPrenom = divisionService.GetinscriptionNameByDossard(tableau, newValue);
                if (!string.IsNullOrWhiteSpace(nomPrenom))
                    Tbkjoueur2NomPrenom.Text = nomPrenom;
                else
                    Tbkjoueur2NomPrenom.Text = MiteroRes.Unknow;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(tb.Text))
                    Tbkjoueur2NomPrenom.Text = MiteroRes.Unknow;
                else
                    tb.Text = null;
            }
            e.Handled = true;
        }

        /// <summary>
        /// On  ajoute une partie  en reccupérant le dossard dans l'interface
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddpartie_Click(object sender, RoutedEventArgs e)
        {
            int dossard1 = 0;
            int dossard2 = 0;
            // The raw texts are compared before parsing, so two identical entries are refused
            // before any service call.
            if(!Tbjoueur1Dossard.Text.Equals(Tbjoueur2Dossard.Text))
            {
                if (int.TryParse(Tbjoueur1Dossard.Text, out dossard1) && int.TryParse(Tbjoueur2Dossard.Text, out dossard2))
                {

                    var ajouPartieBean = divisionService.CreatepartieBean(tableau, dossard1, dossard2);
                    if (ajouPartieBean.IsOk)
                    {
                        var train = ajouPartieBean.Data;
                        // A pair counts as already listed in either player order: if (A,B) exists,
                        // adding (B,A) is refused as well.
                        var existing = ListItemsSource.FirstOrDefault(insc => (insc.joueur1licencieId == train.joueur1licencieId && insc.joueur2licencieId == train.joueur2licencieId)
                                                                        || (insc.joueur1licencieId == train.joueur2licencieId && insc.joueur2licencieId == train.joueur1licencieId));
                        if (existing == null)
                        {
                            ListItemsSource.Add(train);
                            MessageBox.Show(MiteroRes.Error_Form_Create_partie_OK, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show(MiteroRes.Error_Form_Create_partie_Exist, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                    else
                    {
                        MessageBox.Show(ajouPartieBean.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
                else
                {
                    MessageBox.Show(MiteroRes.Error_Form_Create_partie_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            else
            {
                MessageBox.Show(MiteroRes.Error_Form_Create_partie_Equal, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            e.Handled = true;
        }

        /// <summary>
        ///Quand on clique sur le joueur1Win 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void joueur1NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking a name flips that player's win flag on the row's bean. The two flags are
            // toggled independently here.
            partieBean partieBean = (sender as TextBlock).DataContext as partieBean;
            partieBean.Isjoueur1Win = !partieBean.Isjoueur1Win;
        }

        /// <summary>
        ///Quand on clique sur le joueur2Win 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void joueur2NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            partieBean partieBean = (sender as TextBlock).DataContext as partieBean;
            partieBean.Isjoueur2Win = !partieBean.Isjoueur2Win;
        }


        /// <summary>
        /// On  supprimer  un partieBean
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void delete_Click(object sender, RoutedEventArgs e)
        {
            if ((MessageBox.Show(MiteroRes.Msg_Delete_partieSeule, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question)) == MessageBoxResult.Yes)
            {
                var part = (sender as Button).DataContext as partieBean;
                // The delete is sent to the service immediately rather than waiting for Save. The
                // row leaves the grid only if the service succeeds.
                var LoadData = divisionService.DeletepartieById(DbContext, part.ID, true);
                if (LoadData.IsOk)
                {
                    ListItemsSource.Remove(part);
                }
                else
                {
                    // SERVICE_ERROR is shown as a warning and other statuses as errors. Both cases
                    // are logged.
                    if (LoadData.Status == WorkDoneStatus.SERVICE_ERROR)
                    {
                        MessageBox.Show(LoadData.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                        MessageBox.Show(LoadData.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(LoadData.ErrorMessage);
                }
            }
            e.Handled = true;
        }
        #endregion
    }
}
