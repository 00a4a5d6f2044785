/*
 * Lets the user arrange a tableau's entries across two grids: DataGridtableau holds the
 * inscriptions placed in the tableau and DataGridDispo those still available. Entries move in bulk
 * with the two move buttons, or are reordered within one grid by drag and drop. Opened builds both
 * lists with a placeholder row, then FillComponents, queued on the dispatcher, binds the grids,
 * loads the entries already placed and orders them with GroupByMatch. GenerateList refills the
 * available list for a new draw, while Generatetableau and Resettableau build or reset levels and
 * games through divisionService and set NeedSave, which Save, tirageAuSort and OnClosing then act
 * on. The IsActivate flag set by ChangeActivate gates both the move buttons and the start of any
 * drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Mitero.UI.Component;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using QuadaVan;
using QuadaVan.Models.Bean;
using Mitero.UI.Custom;
using QuadaVan.Models;
using Mitero.Properties;
using QuadaVan.Services;
using Mitero.UI.Interface;
using QuadaVan.Commons;
using Mitero.UI;
using System.ComponentModel;
using System.Data;
using Mitero.UI.Management;

namespace Mitero.Gestiondivision
{

    public partial class OrgatableauForm : GenericDocument, IFicheTemplateControl
    {
        #region internalProp

        /// <summary>
        /// The tableau being organised. It must be set before Opened, because ManageContent reads
        /// its tour's division at once; the other methods read its reference model, levels, pools
        /// and inscriptions.
        /// </summary>
        public tableau tableau { get; set; }
        /// <summary>
        /// Entries placed in the tableau, bound to DataGridtableau. When it has no real entry it
        /// holds one bean with ID 0 as a placeholder row; AddinscriptionBeanToList and
        /// RemoveinscriptionBeanToList keep that rule.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> ListinscriptionBeantableau { get; set; }
        /// <summary>
        /// Entries not yet placed, bound to DataGridDispo. After GenerateList it holds no
        /// placeholder if the search returned nothing.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> ListinscriptionBeanDispo { get; set; }


        /// <summary>
        /// Levels handed to SaveGentableau for deletion; Opened starts it as an empty list.
        /// </summary>
        private List<niveau> ListniveauToDelete { get; set; }
        /// <summary>
        /// Grid in which the current drag started, recorded by DataGrid_MouseMove, so a drop onto
        /// the other grid can be ignored.
        /// </summary>
        private DataGrid DragFrom { get; set; }
        /// <summary>
        /// Mirrors the enabled state of the two move buttons; while false, DataGrid_MouseMove
        /// starts no drag.
        /// </summary>
        private bool IsActivate { get; set; }
        /// <summary>
        /// Set by Generatetableau and Resettableau, cleared by a successful Save and by OnClosing;
        /// it is the only input to HasPendingChanges.
        /// </summary>
        public bool NeedSave { get; set; }
        #endregion

        #region openform
        public OrgatableauForm()
        {
            InitializeComponent();
        }

        public void Paramtableau()
        {
            var productsWindow = new PopupParamtableau();
            // The popup receives both lists along with the tableau; ShowDialog blocks until it
            // closes.
            productsWindow.Opened(DbContext, tableau, ListinscriptionBeanDispo, ListinscriptionBeantableau);
            productsWindow.Owner = Application.Current.MainWindow;
            productsWindow.ShowDialog();
        }

        public void tirageAuSort()
        {
            // Unsaved generation work is saved before the draw opens; if that save fails the error
            // is shown and no popup appears.
            if (HasPendingChanges())
            {
                WorkDoneNoData wdn = this.Save();
                if (!wdn.IsOk)
                {
                    MessageBox.Show(wdn.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            // Without a reference model id there is nothing to draw into, so the user is warned
            // and nothing opens.
            if (tableau.TABREF_ID == null)
            {
                MessageBox.Show(MiteroRes.Error_tableau_NotSet, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var productsWindow = new PopuptirageAuSort();
            productsWindow.Opened(DbContext, tableau);
            productsWindow.Owner = Application.Current.MainWindow;
            productsWindow.ShowDialog();
        }

        public void AddinscriptionBeanToList(ObservableCollection<inscriptionBean> list, inscriptionBean bean)
        {
            // A list whose only item has ID 0 counts as empty, so that placeholder is removed
            // before the first real entry is added.
            if (list.Count == 1 && list[0].ID == 0)
            {
                list.RemoveAt(0);
            }
            list.Add(bean);
        }
        public void RemoveinscriptionBeanToList(ObservableCollection<inscriptionBean> list, inscriptionBean bean)
        {
            // When the last entry leaves, a fresh placeholder is added so the grid keeps one row.
            list.Remove(bean);
            if (list.Count == 0)
            {
                list.Add(new inscriptionBean());
            }
        }


        #endregion

        #region Actiontableau


        public void GenerateList()
        {
            // Same guard as tirageAuSort: no reference model id, no list.
            if (tableau.TABREF_ID == null)
            {
                MessageBox.Show(MiteroRes.Error_tableau_NotSet, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            MessageBoxResult resultCont = MessageBoxResult.Yes;
            string pouleNames = string.Empty;
            // Vérification que toutes les poules sont terminées
            for (int i = 0; i < tableau.poules.Count; i++)
            {
                // A pool counts as unfinished when any of its rankings has no rank, or any game
                // with a partie has both winner flags at 0; games without a partie are not
                // checked.
                bool hasBadResult = false;
                if (tableau.poules.ToList()[i].classements != null)
                {
                    for (int j = 0; j < tableau.poules.ToList()[i].classements.Count; j++)
                    {
                        if (tableau.poules.ToList()[i].classements.ToList()[j].CLST_NB_RANG == null)
                        {
                            hasBadResult = true;
                        }
                    }
                }
                if (tableau.poules.ToList()[i].tableau_parties != null)
                { 
                    for (int j = 0; j < tableau.poules.ToList()[i].tableau_parties.Count; j++)
                    {
                        if (tableau.poules.ToList()[i].tableau_parties.ToList()[j].partie != null && 
                            tableau.poules.ToList()[i].tableau_parties.ToList()[j].partie.PARTI_BL_GAGNE1 == 0 && 
                            tableau.poules.ToList()[i].tableau_parties.ToList()[j].partie.PARTI_BL_GAGNE2 == 0)
                        {
                            hasBadResult = true;
                        }
                    }
                }
                if (hasBadResult)
                {
                    // Each unfinished pool adds one line with its label; the prompt lists them all
                    // and anything but Yes stops here.
                    pouleNames += "\n>> " + tableau.poules.ToList()[i].POUL_LB;
                }
            }
            if (pouleNames != string.Empty)
            {
                resultCont = MessageBox.Show("Le classement des poules listées ci-dessous n'est pas complet. Voulez-vous continuer?" + pouleNames, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }
            if (resultCont != MessageBoxResult.Yes)
            {
                return;
            }

            var wd = divisionService.SearchinscriptionBeanOftirageAuSort(DbContext, tableau);
            if (wd.IsOk)
            {
                // On success the organisation restarts: grouping is turned off, both lists are
                // emptied, the placed list gets back its placeholder, every bean found goes to the
                // available list, and moving is enabled.
                tableau.TAB_BL_REGROUPEMENT = false;
                ListinscriptionBeanDispo.Clear();
                ListinscriptionBeantableau.Clear();
                ListinscriptionBeantableau.Add(new inscriptionBean());
                foreach (var bean in wd.Data)
                {
                    AddinscriptionBeanToList(ListinscriptionBeanDispo, bean);
                }
                ChangeActivate(true);
            }
            else
            {
                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(wd.ErrorMessage);
            }
        }

        /// <summary>
        /// True for a list with no items or with only the placeholder; one bean with ID 0 gives
        /// true, one bean with ID 5 gives false.
        /// </summary>
        private bool IsEmptyList(ObservableCollection<inscriptionBean> list)
        {
            bool isEmpty = false;

            if (list.Count == 0)
            {
                isEmpty = true;
            }
            else if (list.Count == 1 && list[0].ID == 0)
            {
                isEmpty = true;
            }

            return isEmpty;
        }


        public void Generatetableau()
        {
            // Generation needs a chosen reference model; without one the user is warned and
            // nothing changes.
            if (tableau.tableau_ref == null)
            {
                MessageBox.Show("Vous devez d'abord sélectionner un modèle de tableau avant de pouvoir générer le tableau !", MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            MessageBoxResult resultCont = MessageBoxResult.Yes;
            if (tableau.pot_tableau != null && tableau.pot_tableau.Count == 0)
            {
                resultCont = MessageBoxResult.Yes;
            }
            if (resultCont != MessageBoxResult.Yes)
            {
                return;
            }
            MessageBoxResult result = MessageBoxResult.Yes;

            // Each name in Global.GenerationTableau_PouleIncompletes is listed under a Yes/No
            // prompt; No leaves the tableau untouched.
            if (Global.GenerationTableau_PouleIncompletes.Count > 0)
            {
                String pouleNames = "Le classement des poules listées ci-dessous n'est pas complet. Voulez-vous continuer?";
                foreach (string pouleName in Global.GenerationTableau_PouleIncompletes)
                {
                    pouleNames += "\n>> " + pouleName + " ";
                }
                result = MessageBox.Show(pouleNames, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (result == MessageBoxResult.Yes)
            {
                // With no levels yet, the tableau is generated from the placed entries; otherwise
                // its games and ranks are reset first and the existing levels updated. Either way
                // the move buttons are locked and the form is flagged for saving.
                if (tableau.niveaux.Count() == 0)
                {
                    // niveaux is empty in this branch, so the deletion list becomes an empty list.
                    ListniveauToDelete = tableau.niveaux.ToList();
                    divisionService.GeneratetableauFromListinscriptionBean(DbContext, tableau, ListinscriptionBeantableau);
                }
                else
                {
                    Resettableau();
                    divisionService.UpdatetableauFromListinscriptionBean(DbContext, tableau, ListinscriptionBeantableau);
                }
                ChangeActivate(false);
                NeedSave = true;
                MessageBox.Show(MiteroRes.GenTab_OK, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }



        public void Resettableau()
        {
            // Every game of every level is reset, then every inscription's tableau rank; the
            // levels themselves remain, which is what lets Generatetableau update them. Copies of
            // the collections are iterated.
            foreach (var niv in tableau.niveaux.ToList())
            {
                foreach (var inscriptionPartie in niv.tableau_parties.ToList())
                {
                    divisionService.Resettableaupartie(DbContext, inscriptionPartie, true);
                }
            }
            foreach (var inscriptionTableau in tableau.inscriptions.ToList())
            {
                divisionService.Resetrangtableau(DbContext, inscriptionTableau, true);
            }

            ChangeActivate(false);
            NeedSave = true;
        }

        /// <summary>
        /// With grouping on, the placed list is reordered so the two entries of each first-round
        /// game sit next to each other; with it off, the grid view is sorted by position instead.
        /// </summary>
        public void GroupByMatch()
        {
            if (tableau.tableau_ref == null)
            {
                return;
            }
            if (tableau.TAB_BL_REGROUPEMENT )
            {
                // Any position sort is removed first, since a view sort would hide the manual
                // order built below.
                DataGridtableau.Items.SortDescriptions.Clear();
                // On récupère la grill de référence
                niveau_ref nivRef = tableau.tableau_ref.niveau_refs.OrderBy(niv => niv.NIVREF_ID).FirstOrDefault();
                // pos is the next index to fill. For games ordered (1,8) then (4,5), the beans at
                // positions 1, 8, 4 and 5 end at indexes 0 to 3; beans matching no game position
                // stay after them in their previous relative order.
                int pos = 0;
                foreach (partie_ref partRef in nivRef.partie_refs.OrderBy(part=>part.PAR_RPARTI_ID_PARTIE_REF))
                {
                    // Position pour le premier joueur
                    {
                        inscriptionBean bean = ListinscriptionBeantableau.FirstOrDefault(insc => insc.Positiontableau == partRef.RPARTI_NM_POSITION1);
                        if (bean != null)
                        {
                            int beanIndex = ListinscriptionBeantableau.IndexOf(bean);
                            if (beanIndex != pos)
                            {
                                ListinscriptionBeantableau.Move(beanIndex, pos);
                            }
                            pos++;
                        }
                    }
                    // Position pour le deuxième joueur
                    {
                        inscriptionBean bean = ListinscriptionBeantableau.FirstOrDefault(insc => insc.Positiontableau == partRef.RPARTI_NM_POSITION2);
                        if (bean != null)
                        {
                            int beanIndex = ListinscriptionBeantableau.IndexOf(bean);
                            if (beanIndex != pos)
                            {
                                ListinscriptionBeantableau.Move(beanIndex, pos);
                            }
                            pos++;
                        }
                    }
                    
                }
            }
            else
            {
                // Only the grid's view is sorted here; the collection order itself is unchanged.
                DataGridtableau.Items.SortDescriptions.Add(new SortDescription("Positiontableau", ListSortDirection.Ascending));
            }

        }


        #endregion

        #region IDocument

        public void ChangeActivate(bool value)
        {
            // Both move buttons and the drag gate follow the same value.
            OrgatableauLeft.IsEnabled = value;
            OrgatableauRight.IsEnabled = value;
            IsActivate = value;
        }

        public string GetTitle()
        {
            return null;
        }

        public void Opened(BeanKey beanKey)
        {
            // Each opening starts clean: empty deletion list, each grid list with its placeholder
            // row, nothing to save.
            ListniveauToDelete = new List<niveau>();

            ListinscriptionBeantableau = new SortableObservableCollection<inscriptionBean>();
            ListinscriptionBeantableau.Add(new inscriptionBean());
            ListinscriptionBeanDispo = new SortableObservableCollection<inscriptionBean>();
            ListinscriptionBeanDispo.Add(new inscriptionBean());

            NeedSave = false;

            // FillComponents is queued at Render priority, so it runs after Opened returns;
            // ManageContent runs synchronously before it.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
            {
                FillComponents();
            }));
            ManageContent();

        }


        public void Shown()
        { }

        public bool OnClosing()
        {
            // The move buttons are re-enabled first, whatever the user answers below.
            ChangeActivate(true);
            if (HasPendingChanges())
            {
                // Yes saves and keeps the form open if the save fails; No discards; Cancel keeps
                // the form open.
                MessageBoxResult res = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (res)
                {
                    case MessageBoxResult.Yes:
                        WorkDoneNoData wdn = this.Save();
                        if (!wdn.IsOk)
                        {
                            MessageBox.Show(wdn.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                            return false;
                        }
                        break;
                    case MessageBoxResult.No:
                        // Si on ferme la fenêtre et que le fiolage n'a pas été ajouté, il faut supprimer les niveaux et les parties temporaire de la base pour ne pas polluer
                        List<niveau> nivs = tableau.niveaux.ToList();
                        // Only levels in the Added state are passed, so levels loaded from the
                        // database are not among them.
                        divisionService.ClearTempGentableau(this.DbContext, this.tableau, nivs.Where(niv => niv.EntityState == EntityState.Added));
                        break;
                    case MessageBoxResult.Cancel:
                        return false;
                    default:
                        break;
                }
            }
            // Reached after a successful save, after No, or with nothing pending; returning true
            // allows the close.
            NeedSave = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            bool hasPendingChanges = false;
            if (NeedSave)
            {
                hasPendingChanges = true;
            }
            return hasPendingChanges;
        }

        public WorkDoneNoData IsValid()
        {
            return null;
        }
        #endregion

        #region FillComponents
        public void FillComponents()
        {
            // The grids are bound to the lists created in Opened, so later changes to those lists
            // show directly.
            DataGridtableau.ItemsSource = ListinscriptionBeantableau;
            DataGridDispo.ItemsSource = ListinscriptionBeanDispo;
            List<inscriptionBean> inscriptionBeans = new List<inscriptionBean>();
            // Entries already placed are loaded; if any exist the tableau counts as organised and
            // moving is locked, otherwise moving is enabled. On failure the error is shown and
            // logged, and GroupByMatch still runs.
            var wd = divisionService.SearchinscriptionBeanOfOrgatableau(DbContext, tableau);
            if (wd.IsOk)
            {
                inscriptionBeans = wd.Data.ToList();
                if (inscriptionBeans.Count() > 0)
                {
                    foreach (var bean in inscriptionBeans)
                    {
                        AddinscriptionBeanToList(ListinscriptionBeantableau, bean);
                    }
                    ChangeActivate(false);
                }
                else
                {
                    ChangeActivate(true);
                }
            }
            else
            {
                MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(wd.ErrorMessage);
            }

            GroupByMatch();
        }
        #endregion

        #region FormCommand

        public void ManageContent()
        {
            // DIV_BL_CORPO equal to 1 shows the corporate club column in both grids instead of the
            // club column; any other value shows the club column.
            if (tableau.tour.division.DIV_BL_CORPO == 1)
            {
                clubCorpoColumntableau.Visibility = Visibility.Visible;
                clubColumntableau.Visibility = Visibility.Collapsed;
                
                clubCorpoColumnDispo.Visibility = Visibility.Visible;
                clubColumnDispo.Visibility = Visibility.Collapsed;
            }
            else
            {
                clubCorpoColumntableau.Visibility = Visibility.Collapsed;
                clubColumntableau.Visibility = Visibility.Visible;
                
                clubCorpoColumnDispo.Visibility = Visibility.Collapsed;
                clubColumnDispo.Visibility = Visibility.Visible;
            }

        }

        public void Print()
        {
            MessageBox.Show("En cours de développement.", MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public WorkDoneNoData Save()
        {
            // Wait cursor for the duration of the save, set back to the arrow before returning.
            Mouse.OverrideCursor = Cursors.Wait;
            WorkDoneNoData wd;
            if (NeedSave)
            {
                // Both lists are passed as they stand, placeholders included, together with the
                // levels to delete; NeedSave is cleared only when the service reports success.
                var res = divisionService.SaveGentableau(this.DbContext, this.tableau, true, ListniveauToDelete, ListinscriptionBeantableau.ToList(), ListinscriptionBeanDispo.ToList());
                if (res.IsOk)
                {
                    NeedSave = false;
                    wd = WorkDoneNoData.OK;
                }
                else
                {
                    wd = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, res.ErrorMessage);
                }
            }
            else
            {
                // Nothing pending counts as a successful save.
                wd = WorkDoneNoData.OK;
            }
            Mouse.OverrideCursor = Cursors.Arrow;
            return wd;
        }
        #endregion

        #region Event
        private void OrgatableauLeft_Click(object sender, RoutedEventArgs e)
        {
            // cpt counts real placed entries; a lone placeholder is not counted.
            int cpt = ListinscriptionBeantableau.Count;
            if (ListinscriptionBeantableau.Count == 1 && ListinscriptionBeantableau[0].ID == 0)
            {
                cpt = cpt - 1;
            }
            if (tableau.tableau_ref != null)
            {
                // Only as many entries as the model still has room for are taken, from the top of
                // the available list. A 16-player model with 10 placed takes the first 6; with 16
                // placed, Take gets zero and nothing moves.
                List<inscriptionBean> beans = ListinscriptionBeanDispo.Take(tableau.tableau_ref.TABREF_NB_JOUEURS_REF - cpt).ToList();
                if (beans.Count() > 0)
                {
                    foreach (var bean in beans.ToList())
                    {
                        // The placeholder may be among the taken beans and is skipped.
                        if (bean.ID != 0)
                        {
                            AddinscriptionBeanToList(ListinscriptionBeantableau, bean);
                            RemoveinscriptionBeanToList(ListinscriptionBeanDispo, bean);
                        }
                    }
                }
            }
            // Moved entries are put in position order within the placed list.
            ListinscriptionBeantableau.Sort(j => j.Positiontableau);
            e.Handled = true;
        }

        private void OrgatableauRight_Click(object sender, RoutedEventArgs e)
        {
            // Every real entry goes back to the available list, which leaves the placed list with
            // only its placeholder.
            foreach (var bean in ListinscriptionBeantableau.ToList())
            {
                if (bean.ID != 0)
                {
                    AddinscriptionBeanToList(ListinscriptionBeanDispo, bean);
                    RemoveinscriptionBeanToList(ListinscriptionBeantableau, bean);
                }
            }
            ListinscriptionBeanDispo.Sort(j => j.Positiontableau);
            e.Handled = true;
        }

        private void DataGrid_DragDrop(object sender, DragEventArgs e)
        {
            // Only drops within the same grid are handled, and they reorder entries by
            // Positiontableau.
            DataGrid grid = sender as DataGrid;
            inscriptionBean bean = e.Data.GetData(typeof(inscriptionBean)) as inscriptionBean;

            if (e.RoutedEvent.Name == "Drop")
            {
                switch (grid.Name)
                {
                    case "DataGridtableau":
                        {
                            // A drop coming from the other grid is ignored.
                            if (DragFrom != grid)
                                return;

                            DataGridRow targetItem = UITools.FindVisualParent<DataGridRow>((e.OriginalSource as UIElement));
                            if (bean == null || targetItem == null)
                                return;

                            // Positiontableau is read as a one-based list index, so list order and
                            // positions must agree. Dragging position 6 onto the row at position 2
                            // gives Move(5,1), then indexes 1 to 5 get positions 2 to 6.
                            int oldTableauIndex = bean.Positiontableau.Value - 1;
                            int newTableauIndex = (targetItem.DataContext as inscriptionBean).Positiontableau.Value - 1;

                            ListinscriptionBeantableau.Move(oldTableauIndex, newTableauIndex);
                            if (oldTableauIndex > newTableauIndex)
                            {
                                for (int i = newTableauIndex; i < oldTableauIndex + 1; i++)
                                {
                                    ListinscriptionBeantableau[i].Positiontableau = i + 1;
                                }
                            }
                            else
                            {
                                for (int i = oldTableauIndex; i < newTableauIndex + 1; i++)
                                {
                                    ListinscriptionBeantableau[i].Positiontableau = i + 1;
                                }
                            }

                            DataGridtableau.UnselectAll();
                        }
                        break;
                    case "DataGridDispo":
                        {
                            if (DragFrom != grid)
                                return;

                            DataGridRow targetItem = UITools.FindVisualParent<DataGridRow>((e.OriginalSource as UIElement));
                            // Here the dragged bean must also have a position; otherwise nothing
                            // moves, but the selection is still cleared.
                            if (bean != null && bean.Positiontableau != null && targetItem != null)
                            {
                                int oldDispoIndex = bean.Positiontableau.Value - 1;
                                int newDispoIndex = (targetItem.DataContext as inscriptionBean).Positiontableau.Value - 1;

                                ListinscriptionBeanDispo.Move(oldDispoIndex, newDispoIndex);
                                if (oldDispoIndex > newDispoIndex)
                                {
                                    for (int i = newDispoIndex; i < oldDispoIndex + 1; i++)
                                    {
                                        ListinscriptionBeanDispo[i].Positiontableau = i + 1;
                                    }
                                }
                                else
                                {
                                    for (int i = oldDispoIndex; i < newDispoIndex + 1; i++)
                                    {
                                        ListinscriptionBeanDispo[i].Positiontableau = i + 1;
                                    }
                                }
                            }
                            DataGridDispo.UnselectAll();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // No drag starts while moving is locked.
            if (!IsActivate)
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            DataGrid dg = sender as DataGrid;


            object bean = dg.SelectedItem;

            // The placeholder row cannot be dragged.
            if (bean != null && (bean as inscriptionBean).ID != 0)
            {
                DataGridRow dgr = (DataGridRow)dg.ItemContainerGenerator.ContainerFromItem(bean);
                if (dgr != null)
                {
                    // DragFrom is recorded before DoDragDrop, which does not return until the drag
                    // ends, so DataGrid_DragDrop can compare the source grid with the target.
                    DragFrom = dg;

                    DragDrop.DoDragDrop(dgr, bean, DragDropEffects.Move);
                }
            }
        }

        #endregion
    }
}
