using Mitero.Properties;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Interaction logic for Classemnet tableau form.
    /// </summary>
    public partial class classementForm : GenericDocument, IFicheTemplateControl
    {
        public tableau tableau { get; set; } // La fenêtre spécifique est chargée de recevoir son propre pointeur, lui permettant de faire des modification sur l'élément depuis la page

        private bool isCriterium;

        public classementForm()
        {
            InitializeComponent();
        }

        public void Retrier()
        {
            this.FillComponents();
        }

        public ObservableCollection<inscriptionBean> ListItemsSource { get; set; }


        private System.Windows.Controls.DataGrid DragFrom { get; set; }
        public void RemplirPoint(bool bForce =true) // bForce est mis à FALSE dans le cas d'un retour vers le tableau des détails depuis le tableau des joueurs
        {

            if(this.tableau.tour.division.bareme == null)
            {
                // Without a scale the grid keeps the list loaded by FillComponents, and nothing is
                // marked Modified here.
                return;
            }
            List<bareme_detail> allBareme = new List<bareme_detail>();
            allBareme = this.tableau.tour.division.bareme.bareme_details.ToList();

            // Builds a new list from a fresh query, so unsaved edits in the grid are replaced by
            // what the service returns.
            this.ListItemsSource = new ObservableCollection<inscriptionBean>();
            this.DataGridclassement.ItemsSource = this.ListItemsSource;

            WorkDone<IEnumerable<inscriptionBean>> workDone = divisionService.SearchinscriptionBeanForclassement(DbContext, this.tableau);

            if (workDone.IsOk)
            {
                foreach (var inscriptionBean in workDone.Data)
                {
                    for(int i = 0; i < allBareme.Count; i++)
                    {
                        // A bean with no rank matches no scale row with a place set. If several
                        // rows share a place, with bForce the last one wins; without it, the first
                        // match fills the points and later ones are skipped.
                        if (inscriptionBean.classementtableau == allBareme[i].DBAR_NB_PLACE)
                        {
                            if(!bForce)
                            {
                                if (inscriptionBean.Pointstableau != null)
                                {
                                    continue; // l'utilisateur a déjà saisi le point AU MOINS UN FOIS
                                }
                            }
                            // Example: rank 3 and a scale row {place 3, points 40} gives
                            // Pointstableau = 40.
                            inscriptionBean.Pointstableau = allBareme[i].DBAR_NB_POINT;
                        }
                    }
                    this.ListItemsSource.Add(inscriptionBean);
                    // Every bean is marked Modified, even one whose points did not change. So the
                    // next Save sends the whole list, and HasPendingChanges stays true until
                    // _forcePendingChange is set.
                    inscriptionBean.BeanState = BeanState.Modified;//Pour eviter le pb SF
                }
                TrierSurRang();
            }
            else
            {
                MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
            }

        }
        public void TrierSurRang()
        {
            // D'abord on trie sur rang PUIS sur nom pour que les joueurs sans rang soient bien en dessous
            var sortedItemsSurRang = this.ListItemsSource.Where(insc => insc.classementtableau.HasValue).OrderBy(insc => insc.classementtableau).ThenBy(insc => insc.NomComplet).ToList();
            var sortedItemsSurNom = this.ListItemsSource.Where(insc => !insc.classementtableau.HasValue).OrderBy(insc => insc.NomComplet).ToList();
            sortedItemsSurRang.AddRange(sortedItemsSurNom);
            // The same collection is refilled rather than replaced, so the grid's ItemsSource
            // binding stays on this instance.
            this.ListItemsSource.Clear();
            // Ajouter les éléments triés un par un
            foreach (var inscription in sortedItemsSurRang)
            {
                this.ListItemsSource.Add(inscription);
            }
        }



        /// <summary>
        /// Title à afficher dans la barre de navigation.
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            return null;
        }

        /// <summary>Opens this object.</summary>
        /// <param name="beanKey">Primary key of the bean.</param>
        public void Opened(BeanKey beanKey)
        {
            this.BeanKey = beanKey;

            // Filling, scoring and saving run in this order on the dispatcher at Render priority,
            // after Opened returns.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
              {
                  this.FillComponents();
                  this.ManageContent();
                  // Runs after FillComponents has shown the saved ranks. With false, a bean that
                  // already has points keeps them and only empty ones are filled from the scale.
                  // The Save that follows then writes every row, because RemplirPoint marks them
                  // all Modified.
                  this.RemplirPoint(false); // Remplissage automatique si le tirage est terminé (point null possible) Si on revient des tableaux on rentre dans "!bForce" on ne "force pas le systeme d'avancement"
                  this.Save();// Sauvegarde automatique suite au remplissage 
              }));
        }

        public void Shown()
        {
            this._forcePendingChange = null;
        }

        public bool OnClosing()
        {

            if (HasPendingChanges())
            {
                MessageBoxResult result = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        {
                            WorkDoneNoData workDone = this.Save();
                            if (!workDone.IsOk)
                            {
                                MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }
                            // A failed save keeps the form open.
                            return true;
                        }
                    case MessageBoxResult.Cancel:
                        {
                            return false;
                        }
                    default:
                        break;
                }
            }
            // Reached on No or when nothing changed. Later checks then report no pending change
            // without looking at the beans.
            this._forcePendingChange = false;
            return true;
        }
        public bool HasPendingChanges()
        {
            // null means the answer comes from the bean states. Shown resets it to null, and
            // OnClosing sets it to false once the user has answered No or there was nothing to
            // save.
            if (this._forcePendingChange != null)
                return (bool)this._forcePendingChange;
            // Expects ListItemsSource to be set, which FillComponents does.
            int nbInscBeanModified = this.ListItemsSource.Where(insc => insc.BeanState == BeanState.Modified).Count();
            if (nbInscBeanModified > 0)
            {
                return true;
            }
            return false;
        }

        private bool? _forcePendingChange;


        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }

        public void FillComponents()
        {
            this.ListItemsSource = new ObservableCollection<inscriptionBean>();
            this.DataGridclassement.ItemsSource = this.ListItemsSource; //Certaine panel se vide quand on replace l'itemsource (outre les colonnes qui disparaissent)

            if (tableau.tour.division.epreuve.EPRV_FG != Constant.FG_epreuve_CRITERIUM) // Ce n'est pas une epreuve de type criterium : donc on ignore les colonnes club corpo et points
            {
                // Indices follow the column order in the XAML: 6 is Points and 7 is Lettre. If a
                // column is added or moved, a different column gets hidden.
                this.DataGridclassement.Columns[6].Visibility = Visibility.Collapsed;
                this.DataGridclassement.Columns[7].Visibility = Visibility.Collapsed;
            }

            WorkDone<IEnumerable<inscriptionBean>> workDone = divisionService.SearchinscriptionBeanForclassement(DbContext, this.tableau); // récupère les inscriptionBean

            if (workDone.IsOk)
            {
                foreach (var inscriptionBean in workDone.Data)
                {
                    this.ListItemsSource.Add(inscriptionBean);
                }
                TrierSurRang();
            }
            else
            {
                MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
            }
        }

        public void ManageContent()
        {

            // Exactly one of the two club columns is visible: the corpo one when DIV_BL_CORPO is
            // 1, the plain one otherwise.
            if (this.tableau.tour.division.DIV_BL_CORPO == 1) // Limite corpo
            {
                this.clubColumn.Visibility = Visibility.Collapsed;
                this.clubCorpoColumn.Visibility = Visibility.Visible;
            }
            else
            {
                this.clubColumn.Visibility = Visibility.Visible;
                this.clubCorpoColumn.Visibility = Visibility.Collapsed;
            }
        }

        public void Print()
        {
            if (this.HasPendingChanges())
            {
                this.Save();
            }
            WorkDone<IEnumerable<inscriptionBean>> workDone = divisionService.SearchinscriptionBeanForclassement(DbContext, this.tableau);
            if (this.ListItemsSource == null || this.ListItemsSource.Count > 0)
            {
                PDFClassementTableau pDFClassementTableau = new PDFClassementTableau(this.DbContext, this.ListItemsSource, this.tableau);
                if (tableau.tour.division.epreuve.EPRV_FG == QuadaVan.Commons.Constant.FG_epreuve_CRITERIUM) // classement spécial criterium : avec colonne points + club
                {
                    isCriterium = true;
                }
                // The popup gets the rows from the fresh query, while the PDF export gets the
                // grid's list in its displayed order.
                Edition.PopupPrintclassementtableauFinal popUp = new Edition.PopupPrintclassementtableauFinal(this.DbContext, this.tableau, workDone.Data, isCriterium);
                popUp.Opened();
                popUp.SetExportFile(pDFClassementTableau);
                popUp.Owner = Application.Current.MainWindow;
                popUp.ShowDialog();
            }
            else
            {
                MessageBox.Show(MiteroRes.Error_List, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        public WorkDoneNoData Save()
        {
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            // Only Modified beans are sent. The cursor goes back to Arrow on both outcomes.
            WorkDoneNoData workDone = divisionService.Saveclassementtableau(DbContext, this.ListItemsSource.Where(insc => insc.BeanState == BeanState.Modified));
            if (workDone.IsOk)
            {
                Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;

                return WorkDoneNoData.OK;
            }
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;

            App.Logger.Error(workDone.ErrorMessage);
            // The service error is returned under a generic status, and its message is kept.
            return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, workDone.ErrorMessage);
        }

        private void TextBox_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
            // Up and Down move focus to the box in the next row of the same column. Other keys
            // keep their normal editing behaviour.
            if (e.Key == Key.Down)
            {
                var tb = sender as System.Windows.Controls.TextBox;

                // Déplace le focus vers le contrôle suivant
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                tb.SelectAll(); // le clk   sur le fleche bas sélectionne tout le text
                e.Handled = true; // Empêche la zone de texte de traiter les autres flèches
            }
            else if (e.Key == Key.Up)
            {
                var tb = sender as System.Windows.Controls.TextBox;

                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                tb.SelectAll();  // le clic sur le fleche haut sélectionne tout le text
                e.Handled = true;
            }
        }

        private void TextBox_PreviewKeyDown_2(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                var tb = sender as System.Windows.Controls.TextBox;

                // Déplace le focus vers le contrôle suivant
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                tb.SelectAll(); // le clk   sur le fleche bas sélectionne tout le text
                e.Handled = true; // Empêche la zone de texte de traiter les autres flèches
            }
            else if (e.Key == Key.Up)
            {
                var tb = sender as System.Windows.Controls.TextBox;

                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                tb.SelectAll();  // le clic sur le fleche haut sélectionne tout le text
                e.Handled = true;
            }
        }

        private void TextBox_PreviewKeyDown_3(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                var tb = sender as System.Windows.Controls.TextBox;

                // Déplace le focus vers le contrôle suivant
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                tb.SelectAll(); // le clk   sur le fleche bas sélectionne tout le text
                e.Handled = true; // Empêche la zone de texte de traiter les autres flèches
            }
            else if (e.Key == Key.Up)
            {
                var tb = sender as System.Windows.Controls.TextBox;

                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                tb.SelectAll();  // le clic sur le fleche haut sélectionne tout le text
                e.Handled = true;
            }
        }
    }
}
