/*
 * Shows the standalone matches of one tableau in a data grid and lets the user add, score, delete
 * and save them. Opened stores the key and queues FillComponents on the dispatcher, which loads
 * the matches from divisionService into a fresh ListItemsSource bound to DataGridpartie. Adding
 * reads two bib numbers, creates a bean through the service and appends it unless the same pair
 * already exists, while deletion goes straight to the database. HasPendingChanges checks the item
 * states unless _forcePendingChange overrides them, and OnClosing uses it to prompt and possibly
 * call Save, which sends only modified items. Every service call receives tableau, and nothing in
 * this class assigns it.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour partieSeuleForm.xaml
    /// </summary>
    public partial class partieSeuleForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Passed to the search, save, bib lookup and creation calls, so it must be set before the
        /// form is filled or used.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Replaced on each FillComponents; the BeanState of its items decides both
        /// HasPendingChanges and what Save sends.
        /// </summary>
        public ObservableCollection<partieBean> ListItemsSource { get; set; }

        /// <summary>
        /// Three-state override: null means work it out from the items, and false makes every later
        /// check report no changes; only OnClosing sets it to false and Shown sets it back to null.
        /// </summary>
        private bool? _forcePendingChange = null;

        public partieSeuleForm() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Retourne le titre de l'onglet
        /// Null pour ne pas avoir de titre
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            return null;
        }

        /// <summary>
        /// Quand l'onglet est ouvert ou que l'objet qu'il contient a changé
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            this.BeanKey = beanKey;

            //On attend que le document soit chargé pour le remplir
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new System.Action(() =>
            {
                // Each call builds a new collection, so reopening or changing the object drops
                // unsaved edits without a prompt.
                FillComponents();
            }));
        }

        /// <summary>
        /// Méthode appelée lorsqu'un document est affiché dans AvalonDock par l'utilisateur vient de la sélection d'un document non ou plus affiché ou par l'ouverture d'un document.
        /// </summary>
        public void Shown()
        {
            // Clearing the override makes HasPendingChanges inspect the item states again.
            _forcePendingChange = null;
        }

        /// <summary>
        /// Méthode appelée lorsqu'un document va être fermé.
        /// </summary>
        /// <returns>true pour fermer le document, false pour l'annuler</returns>
        public bool OnClosing()
        {
            //Y a-t-il des choses à enregistrer ?
            if (HasPendingChanges())
            {
                //Affichage d'un message strandard
                MessageBoxResult result = MessageBox.Show(Properties.MiteroRes.Form_Modified, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                // Yes closes only if the save succeeds; No breaks out and closes without saving;
                // Cancel keeps the tab open.
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        {
                            var WorkDone = Save();

                            if (WorkDone.IsOk)
                            {
                                return true;
                            }
                            else
                            {
                                MessageBox.Show(WorkDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);

                                return false;
                            }
                        }
                    case MessageBoxResult.No:

                        break;

                    case MessageBoxResult.Cancel:
                        return false;
                }
            }

            //Oui on peut fermer.
            //Pas de sauvegarde à faire. Donc rien à rafraichir
            _forcePendingChange = false;
            return true;
        }

        /// <summary>
        /// Retourne s'il y a des modifications dans les TB et dans les listes
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            // When set, the override wins even if some items are Modified.
            if (_forcePendingChange != null)
            {
                return (bool)_forcePendingChange;
            }
            else
            {
                //Modifié
                if (ListItemsSource.Where(part => part.BeanState == BeanState.Modified).Count() > 0)
                {
                    // One Modified item is enough; items in any other state are not counted.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Retourne si tout les champs sont valides
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            // No field is checked, so validation always succeeds.
            return WorkDoneNoData.OK;
        }

        #region LOAD

        /// <summary>
        /// Rempli tout les composants avec les parties du tableau
        /// </summary>
        public void FillComponents()
        {
            // Both player labels go back to the unknown text because the bib boxes are not cleared
            // here.
            Tbkjoueur1NomPrenom.Text = Mitero.Properties.MiteroRes.Unknow;
            Tbkjoueur2NomPrenom.Text = Mitero.Properties.MiteroRes.Unknow;


            // The grid is bound to the new empty collection first, so it updates as rows arrive;
            // if the search fails the grid stays empty and the error is shown.
            ListItemsSource = new ObservableCollection<partieBean>();
            DataGridpartie.ItemsSource = ListItemsSource;

            var result = divisionService.SearchpartieSeule(tableau);
            if (result.IsOk)
            {
                foreach (var part in result.Data)
                {
                    ListItemsSource.Add(part);
                }
            }
            else
            {
                MessageBox.Show(result.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Gère l'affichage des contenus
        /// </summary>
        public void ManageContent()
        {
        }

        /// <summary>
        /// Méthode pour imprimer le contenu de l'onglet
        /// </summary>
        public void Print()
        {
            MessageBox.Show("En cours de développement.", Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        #endregion LOAD

        /// <summary>
        /// Enregistre le contenu de la fiche
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData Save()
        {
            // The wait cursor covers the synchronous service call and is set back to the arrow
            // just before returning.
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            // Only rows whose state is Modified are handed to the service, together with the
            // shared DbContext.
            var workDone = divisionService.SavepartieSeule(DbContext, tableau, ListItemsSource.Where(part => part.BeanState == BeanState.Modified));

            WorkDoneNoData wDone;
            //L'enregistrement est ok
            if (workDone.IsOk)
            {
                wDone = WorkDoneNoData.OK;
            }
            else
            {
                // Any save failure is reported with Exception status and the service's message,
                // and it is also logged.
                wDone = WorkDoneNoData.BuildError(WorkDoneStatus.Exception, workDone.ErrorMessage);
                App.Logger.Error(workDone.ErrorMessage);
            }
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            return wDone;
        }

        /// <summary>
        /// Shows the player 1 name for the typed bib. For example, "12" parses and shows the name
        /// registered under bib 12, or the unknown text if none is found. "1a" fails to parse and
        /// is not blank, so the text is cleared, which raises this handler again with an empty text
        /// and resets the label.
        /// </summary>
        private void Tbjoueur1Dossard_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            int DossardInt = 0;
            if (int.TryParse(tb.Text, out DossardInt))
            {
                var name = divisionService.GetinscriptionNameByDossard(tableau, DossardInt);
                if (!string.IsNullOrWhiteSpace(name))
                {
                    Tbkjoueur1NomPrenom.Text = name;
                }
                else
                {
                    Tbkjoueur1NomPrenom.Text = Mitero.Properties.MiteroRes.Unknow;
                }                
            }
            else
            {
                //Si texte vide alors ok sinon annulation
                if (string.IsNullOrWhiteSpace(tb.Text))
                {
                    Tbkjoueur1NomPrenom.Text = Mitero.Properties.MiteroRes.Unknow;
                }
                else
                {
                    tb.Text = null;
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// Same rules as the player 1 handler, applied to the second bib box and its label.
        /// </summary>
        private void Tbjoueur2Dossard_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            int DossardInt = 0;
            if (int.TryParse(tb.Text, out DossardInt))
            {
                var name = divisionService.GetinscriptionNameByDossard(tableau, DossardInt);
                if (!string.IsNullOrWhiteSpace(name))
                {
                    Tbkjoueur2NomPrenom.Text = name;
                }
                else
                {
                    Tbkjoueur2NomPrenom.Text = Mitero.Properties.MiteroRes.Unknow;
                }
            }
            else
            {
                //Si texte vide alors ok sinon annulation
                if (string.IsNullOrWhiteSpace(tb.Text))
                {
                    Tbkjoueur2NomPrenom.Text = Mitero.Properties.MiteroRes.Unknow;
                }
                else
                {
                    tb.Text = null;
                }
            }
            e.Handled = true;
        }

        private void BtnAddpartie_Click(object sender, RoutedEventArgs e)
        {
            int dossier1 = 0;
            int dossier2 = 0;
            // The raw texts are compared before parsing, so typing the same bib twice gives the
            // Equal warning.
            if (!Tbjoueur1Dossard.Text.Equals(Tbjoueur2Dossard.Text))
            {
                // Both boxes must parse as integers; an empty or non-numeric box gives the Empty
                // warning.
                if (int.TryParse(Tbjoueur1Dossard.Text, out dossier1) && int.TryParse(Tbjoueur2Dossard.Text, out dossier2))
                {
                    var newpart = divisionService.CreatepartieBean(tableau, dossier1, dossier2);
                    if (newpart.IsOk)
                    {
                        // The duplicate test ignores order: a new A against B matches an existing
                        // B against A, compared by licencie ids.
                        var part = ListItemsSource.FirstOrDefault(insc => (insc.joueur1licencieId == newpart.Data.joueur1licencieId && insc.joueur2licencieId == newpart.Data.joueur2licencieId) || (insc.joueur1licencieId == newpart.Data.joueur2licencieId && insc.joueur2licencieId == newpart.Data.joueur1licencieId));
                        if (part == null)
                        {
                            // The row appears in the grid at once; nothing is written to the
                            // database here.
                            ListItemsSource.Add(newpart.Data);
                            MessageBox.Show(Mitero.Properties.MiteroRes.Error_Form_Create_partie_OK, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            MessageBox.Show(Mitero.Properties.MiteroRes.Error_Form_Create_partie_Exist, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(newpart.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    MessageBox.Show(Mitero.Properties.MiteroRes.Error_Form_Create_partie_Empty, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show(Mitero.Properties.MiteroRes.Error_Form_Create_partie_Equal, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Clicking player 1's name on a row flips that row's Isjoueur1Win; the player 2 flag is
        /// not touched here.
        /// </summary>
        private void joueur1NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            TextBlock tb = sender as TextBlock;
            partieBean part = tb.DataContext as partieBean;

            part.Isjoueur1Win = !part.Isjoueur1Win;
        }
        /// <summary>
        /// Flips only the player 2 win flag of the clicked row's bean.
        /// </summary>
        private void joueur2NomComplet_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            TextBlock tb = sender as TextBlock;
            partieBean part = tb.DataContext as partieBean;

            part.Isjoueur2Win = !part.Isjoueur2Win;
        }

        private void delete_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show(MiteroRes.Msg_Delete_partieSeule, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                var match = (sender as Button).DataContext as partieBean;

                // The delete is sent to the database at once through DbContext, not deferred to
                // Save.
                var done = divisionService.DeletepartieById(DbContext, match.ID, true);
                if (done.IsOk)
                {
                    // The row leaves the grid only after the service reports success.
                    ListItemsSource.Remove(match);
                }
                else
                {
                    // A Warning status is shown with a warning icon and any other failure as an
                    // error; both are logged.
                    if (done.Status == WorkDoneStatus.Warning)
                    {
                        MessageBox.Show(done.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show(done.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    App.Logger.Error(done.ErrorMessage);
                }
            }
            e.Handled = true;
        }
    }
}
