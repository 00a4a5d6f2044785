/*
 * Lets the user build the entry list of a tableau. Candidates sit in ListinscriptionBeanDispo, and
 * the user moves them with the buttons or by drag and drop into ListinscriptionBeantableau.
 * divisionService then generates or updates the tableau's levels from that list. Opened seeds both
 * lists with a placeholder bean and defers FillComponents, which loads entries already placed and
 * locks or unlocks editing; GenerateList refills the candidates from the pools. Generatetableau
 * and Resettableau set NeedSave, which Save, OnClosing and tirageAuSort read directly or through
 * HasPendingChanges, while ChangeActivate toggles the two move buttons and the IsActivate flag
 * that gates dragging.
 */
using log4net;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Component;
using Mitero.UI.Interface;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour OrgatableauForm.xaml
    /// </summary>
    public partial class OrgatableauForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// The tableau being edited; it must be set before Opened, because ManageContent reads
        /// tableau.tour.division immediately.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Entries placed in the tableau, bound to DataGridtableau; when it has no real entries it
        /// holds a single bean with ID 0 as a placeholder.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> ListinscriptionBeantableau { get; set; }

        /// <summary>
        /// Candidate entries bound to DataGridDispo, following the same ID 0 placeholder convention
        /// as the tableau list.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> ListinscriptionBeanDispo { get; set; }

        /// <summary>
        /// Levels handed to SaveGentableau for deletion; Opened starts it empty and Generatetableau
        /// reassigns it.
        /// </summary>
        private List<niveau> ListniveauToDelete { get; set; }

        /// <summary>
        /// Grid where the current drag started, set in DataGrid_MouseMove; DataGrid_DragDrop only
        /// acts when the drop lands on this same grid.
        /// </summary>
        private DataGrid DragFrom { get; set; }

        /// <summary>
        /// Mirrors the enabled state of the move buttons; DataGrid_MouseMove starts no drag while
        /// it is false.
        /// </summary>
        private Boolean IsActivate { get; set; }

        /// <summary>
        /// Set by generation and reset; Save only writes while it is true and clears it on success.
        /// </summary>
        public Boolean NeedSave { get; set; }


        public OrgatableauForm()
        {
            InitializeComponent();
        }

        public void Paramtableau()
        {
            PopupParamtableau popupParamtableau = new PopupParamtableau();
            // Passes the context and both live lists, so the popup works on the same collections
            // the grids display.
            popupParamtableau.Opened(DbContext, tableau, ListinscriptionBeanDispo, ListinscriptionBeantableau);
            popupParamtableau.Owner = Application.Current.MainWindow;
            popupParamtableau.ShowDialog();
        }

        public void tirageAuSort()
        {

            // Unsaved generation is written before the draw; if the save fails, its error is shown
            // and the draw does not open.
            if (HasPendingChanges())
            {
                WorkDoneNoData _workDone = Save();
                if (!_workDone.IsOk)
                {
                    MessageBox.Show(_workDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
            }

            // A null TABREF_ID means no reference model is chosen, so the draw is refused with a
            // warning.
            if (tableau.TABREF_ID != null)
            {
                PopuptirageAuSort popuptirageAuSort = new PopuptirageAuSort();
                popuptirageAuSort.Opened(DbContext, tableau);
                popuptirageAuSort.Owner = Application.Current.MainWindow;
                popuptirageAuSort.ShowDialog();
            }
            else
            {
                MessageBox.Show(Properties.MiteroRes.Error_tableau_NotSet, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public void AddinscriptionBeanToList(ObservableCollection<inscriptionBean> list, inscriptionBean bean)
        {
            // A list whose only item has ID 0 holds just the placeholder, which is dropped before
            // the first real entry goes in. Example: [placeholder] plus bean 12 gives [bean 12],
            // while [bean 5] plus bean 12 gives [bean 5, bean 12].
            if (list.Count == 1 && list[0].ID == 0)
            {
                list.RemoveAt(0);
            }
            list.Add(bean);
        }

        public void RemoveinscriptionBeanToList(ObservableCollection<inscriptionBean> list, inscriptionBean bean)
        {
            list.Remove(bean);
            // Adds a fresh placeholder once the last entry leaves, so a list is never empty after
            // a removal.
            if (list.Count == 0)
            {
                list.Add(new inscriptionBean());
            }
        }

        /// <summary>
        /// Rebuilds the candidate list from the pools' results, first warning about pools whose
        /// ranking is incomplete.
        /// </summary>
        public void GenerateList()
        {
            if (tableau.TABREF_ID != null)
            {

                MessageBoxResult _Result = MessageBoxResult.Yes;
                String _NoResultTabPoule = "";
                for (int i = 0; i < tableau.poules.Count; i++)
                {
                    // A pool counts as incomplete when any of its rankings lacks CLST_NB_RANG, or
                    // any of its matches has a partie with both PARTI_BL_GAGNE1 and
                    // PARTI_BL_GAGNE2 at 0.
                    Boolean NoResult = false;
                    if (tableau.poules.ToList()[i].classements != null)
                    {
                        for (int c = 0; c < tableau.poules.ToList()[i].classements.Count; c++)
                        {
                            if (!tableau.poules.ToList()[i].classements.ToList()[c].CLST_NB_RANG.HasValue)
                            {
                                NoResult = true;
                            }
                        }
                    }
                    if (tableau.poules.ToList()[i].tableau_parties != null)
                    {
                        for (int c = 0; c < tableau.poules.ToList()[i].tableau_parties.Count; c++)
                        {
                            if (tableau.poules.ToList()[i].tableau_parties.ToList()[c].partie != null&&tableau.poules.ToList()[i].tableau_parties.ToList()[c].partie.PARTI_BL_GAGNE1 == 0&&tableau.poules.ToList()[i].tableau_parties.ToList()[c].partie.PARTI_BL_GAGNE2==0)
                            {
                                NoResult = true;
                            }
                        }
                    }
                    if (NoResult)
                    {
                        _NoResultTabPoule += "\n>> " + tableau.poules.ToList()[i].POUL_LB;
                    }
                }
                // With no incomplete pools, _Result stays Yes and the list is built without
                // asking.
                if (_NoResultTabPoule != "")
                {
                    _Result = MessageBox.Show("Le classement des poules listées ci-dessous n'est pas complet. Voulez-vous continuer?" + _NoResultTabPoule, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }
                if (_Result == MessageBoxResult.Yes)
                {
                    var result = divisionService.SearchinscriptionBeanOftirageAuSort(DbContext, tableau);
                    if (result.IsOk)
                    {
                        // Clears regrouping so GroupByMatch falls back to position order. The
                        // tableau list gets back its lone placeholder and Dispo is refilled from
                        // the result. If the result is empty, Dispo stays empty with no
                        // placeholder.
                        tableau.TAB_BL_REGROUPEMENT = false;
                        ListinscriptionBeanDispo.Clear();
                        ListinscriptionBeantableau.Clear();
                        ListinscriptionBeantableau.Add(new inscriptionBean());
                        foreach (var item in result.Data)
                        {
                            AddinscriptionBeanToList(ListinscriptionBeanDispo, item);
                        }
                        // Unlocks the move buttons and dragging so the tableau can now be filled.
                        ChangeActivate(true);
                    }
                    else
                    {
                        MessageBox.Show(result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                        App.Logger.Error(result.ErrorMessage);
                    }
                }
            }
            else
            {
                MessageBox.Show(Properties.MiteroRes.Error_tableau_NotSet, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Treats both an empty list and a placeholder-only list as empty.
        /// </summary>
        private Boolean IsEmptyList(ObservableCollection<inscriptionBean> list)
        {
            Boolean _isEmpty = false;
            if (list.Count == 0)
            {
                _isEmpty = true;
            }
            else if (list.Count == 1 && list[0].ID == 0)
            {
                _isEmpty = true;
            }
            return _isEmpty;
        }

        /// <summary>
        /// Generates levels from ListinscriptionBeantableau. It needs a reference model, and asks
        /// for confirmation when QuadaVan.Global.GenerationTableau_PouleIncompletes names any
        /// pools.
        /// </summary>
        public void Generatetableau()
        {
            if (tableau.tableau_ref == null)
            {
                MessageBox.Show("Vous devez d'abord sélectionner un modèle de tableau avant de pouvoir générer le tableau !", Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            else
            {
                MessageBoxResult _Result = MessageBoxResult.Yes;
                if (tableau.pot_tableau != null && tableau.pot_tableau.Count == 0)
                {
                    _Result = MessageBoxResult.Yes;
                }
                if (_Result != MessageBoxResult.Yes)
                {
                    return;
                }

                MessageBoxResult result = MessageBoxResult.Yes;
                if (QuadaVan.Global.GenerationTableau_PouleIncompletes.Count > 0)
                {
                    String _LesTabPoulesNo = "Le classement des poules listées ci-dessous n'est pas complet. Voulez-vous continuer?";
                    foreach (string _lesPoules in QuadaVan.Global.GenerationTableau_PouleIncompletes)
                    {
                        _LesTabPoulesNo += "\n>> " + _lesPoules + " ";
                    }
                    result = MessageBox.Show(_LesTabPoulesNo, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }
                if (result == MessageBoxResult.Yes)
                {
                    // With no levels yet, the tableau is generated from scratch; otherwise
                    // Resettableau clears the existing results and the levels are updated in
                    // place.
                    if (tableau.niveaux.Count() == 0)
                    {
                        ListniveauToDelete = tableau.niveaux.ToList();
                        divisionService.GeneratetableauFromListinscriptionBean(DbContext, tableau, ListinscriptionBeantableau);
                    }
                    else
                    {
                        Resettableau();
                        divisionService.UpdatetableauFromListinscriptionBean(DbContext, tableau, ListinscriptionBeantableau);
                    }
                    // After generation, placement stays locked until GenerateList unlocks it, and
                    // the work is marked for saving.
                    ChangeActivate(false);
                    NeedSave = true;
                    MessageBox.Show(Properties.MiteroRes.GenTab_OK, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Clears, through divisionService, every match of every level and the tableau rank of
        /// every inscription, then locks placement and marks the form for saving.
        /// </summary>
        public void Resettableau()
        {
            foreach (niveau niv in tableau.niveaux.ToList())
            {
                foreach (tableau_partie partie in niv.tableau_parties.ToList())
                {
                    divisionService.Resettableaupartie(DbContext, partie, true);
                }
            }
            foreach (inscription insc in tableau.inscriptions.ToList())
            {
                divisionService.Resetrangtableau(DbContext, insc, true);
            }
            ChangeActivate(false);
            NeedSave = true;
        }

        /// <summary>
        /// When TAB_BL_REGROUPEMENT is set, reorders the tableau list so the two entries of each
        /// first-level match sit side by side; otherwise it sorts the grid view by Positiontableau.
        /// </summary>
        public void GroupByMatch()
        {
            if (tableau.tableau_ref == null)
            {
                return;
            }
            if (tableau.TAB_BL_REGROUPEMENT)
            {
                DataGridtableau.Items.SortDescriptions.Clear();
                // Takes the reference level with the lowest ID and walks its reference matches in
                // PAR_RPARTI_ID_PARTIE_REF order; i is the next index to fill.
                niveau_ref nivRef = tableau.tableau_ref.niveau_refs.OrderBy(niv => niv.NIVREF_ID).FirstOrDefault();
                int i = 0;
                foreach (partie_ref partRef in nivRef.partie_refs.OrderBy(part => part.PAR_RPARTI_ID_PARTIE_REF))
                {

                    // Example: if the first match pairs positions 1 and 8, the bean at
                    // Positiontableau 1 moves to index 0 and the bean at 8 to index 1, and the
                    // next match fills indexes 2 and 3. A position with no bean is skipped without
                    // advancing i.
                    inscriptionBean inscPos1 = ListinscriptionBeantableau.FirstOrDefault(insc => insc.Positiontableau == partRef.RPARTI_NM_POSITION1);
                    if (inscPos1 != null)
                    {
                        int oldInsc = ListinscriptionBeantableau.IndexOf(inscPos1);
                        if (oldInsc != i)
                        {
                            ListinscriptionBeantableau.Move(oldInsc, i);
                        }
                        i++;
                    }

                    inscriptionBean inscPos2 = ListinscriptionBeantableau.FirstOrDefault(insc => insc.Positiontableau == partRef.RPARTI_NM_POSITION2);
                    if (inscPos2 != null)
                    {
                        int oldInsc = ListinscriptionBeantableau.IndexOf(inscPos2);
                        if (oldInsc != i)
                        {
                            ListinscriptionBeantableau.Move(oldInsc, i);
                        }
                        i++;
                    }
                }
            }
            else
            {
                // Sorts only the grid's view; the order of the collection itself is unchanged.
                DataGridtableau.Items.SortDescriptions.Add(new SortDescription("Positiontableau", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Enables or disables both move buttons and sets IsActivate, which governs dragging.
        /// </summary>
        public void ChangeActivate(bool value)
        {
            OrgatableauLeft.IsEnabled = value;
            OrgatableauRight.IsEnabled = value;
            IsActivate = value;
        }

        public string GetTitle()
        {
            String Result = null;
            return Result;
        }

        /// <summary>
        /// Starts each list with one placeholder and sets NeedSave to false.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            ListniveauToDelete = new List<niveau>();
            ListinscriptionBeantableau = new SortableObservableCollection<inscriptionBean>();
            ListinscriptionBeantableau.Add(new inscriptionBean());
            ListinscriptionBeanDispo = new SortableObservableCollection<inscriptionBean>();
            ListinscriptionBeanDispo.Add(new inscriptionBean());
            NeedSave = false;
            // FillComponents is queued at Render priority, so it runs after this method returns,
            // and ManageContent below sets the columns first.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                FillComponents();
            }));

            ManageContent();
        }

        public void Shown()
        {
        }

        /// <summary>
        /// Returning false keeps the form open. ChangeActivate(true) is applied before any prompt.
        /// </summary>
        public Boolean OnClosing()
        {
            ChangeActivate(true);
            if (HasPendingChanges())
            {
                MessageBoxResult _result = MessageBox.Show(Properties.MiteroRes.Form_Modified, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (_result)
                {
                    case MessageBoxResult.Yes:
                        WorkDoneNoData _workDone = Save();
                        if (_workDone.IsOk)
                        {
                            return true;
                        }
                        else
                        {
                            MessageBox.Show(_workDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                            return false;
                        }
                    // Discarding passes ClearTempGentableau only the levels still in the Added
                    // state, then falls through to clear NeedSave and close.
                    case MessageBoxResult.No:
                        List<niveau> _tempListNiv = tableau.niveaux.ToList();
                        divisionService.ClearTempGentableau(DbContext, tableau, _tempListNiv.Where(niv => niv.EntityState == System.Data.EntityState.Added));
                        break;
                    case MessageBoxResult.Cancel:
                        return false;
                }
            }

            NeedSave = false;
            return true;
        }

        /// <summary>
        /// Pending changes are exactly the NeedSave flag.
        /// </summary>
        public Boolean HasPendingChanges()
        {
            Boolean ok = false;
            if (NeedSave)
            {
                ok = true;
            }
            return ok;
        }

        public WorkDoneNoData IsValid()
        {
            WorkDoneNoData result = null;
            return result;
        }

        /// <summary>
        /// Binds both grids, then appends the tableau's stored entries; if any are found, placement
        /// is locked, otherwise it is unlocked. GroupByMatch runs even when the search fails.
        /// </summary>
        public void FillComponents()
        {
            DataGridtableau.ItemsSource = ListinscriptionBeantableau;
            DataGridDispo.ItemsSource = ListinscriptionBeanDispo;

            List<inscriptionBean> Lesinscriptions = new List<inscriptionBean>();
            var result = divisionService.SearchinscriptionBeanOfOrgatableau(DbContext, tableau);
            if (result.IsOk)
            {
                Lesinscriptions = result.Data.ToList();
                if (Lesinscriptions.Count() > 0)
                {
                    foreach (var item in Lesinscriptions)
                    {
                        AddinscriptionBeanToList(ListinscriptionBeantableau, item);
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
                MessageBox.Show(result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                App.Logger.Error(result.ErrorMessage);
            }
            GroupByMatch();
        }

        public void ManageContent()
        {
            // A value of 1 shows the clubCorpo columns in both grids and hides the club columns;
            // any other value does the reverse.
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
            MessageBox.Show("En cours de développement.", Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Shows the wait cursor during the call and resets it to the arrow afterwards.
        /// </summary>
        public WorkDoneNoData Save()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            WorkDoneNoData result;
            if (NeedSave)
            {

                // On failure NeedSave stays true, and the service's message is wrapped as
                // GENERIC_ERROR.
                WorkDoneNoData _ResultSave = divisionService.SaveGentableau(DbContext, tableau, true, ListniveauToDelete, ListinscriptionBeantableau.ToList(), ListinscriptionBeanDispo.ToList());
                if (_ResultSave.IsOk)
                {
                    NeedSave = false;
                    result = WorkDoneNoData.OK;
                }
                else
                {
                    result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, _ResultSave.ErrorMessage);
                }
            }
            else
            {
                // With nothing to write, success is reported without calling the service.
                result = WorkDoneNoData.OK;
            }
            Mouse.OverrideCursor = Cursors.Arrow;

            return result;
        }

        /// <summary>
        /// Moves candidates from the top of Dispo into the tableau, up to the model's
        /// TABREF_NB_JOUEURS_REF.
        /// </summary>
        private void OrgatableauLeft_Click(object sender, RoutedEventArgs e)
        {
            int _nb = ListinscriptionBeantableau.Count;
            // The placeholder does not count as a placed entry.
            if (ListinscriptionBeantableau.Count == 1 && ListinscriptionBeantableau[0].ID == 0)
            {
                _nb--;
            }
            if (tableau.tableau_ref != null)
            {

                // Example: a 16-player model with 10 entries placed takes the first 6 candidates.
                // If the tableau is full or over, the count is zero or negative and Take returns
                // nothing. Any placeholder (ID 0) in the slice is skipped.
                List<inscriptionBean> Lesinscription = ListinscriptionBeanDispo.Take(tableau.tableau_ref.TABREF_NB_JOUEURS_REF - _nb).ToList();
                if (Lesinscription.Count() > 0)
                {
                    List<inscriptionBean> Lesinscri = Lesinscription.ToList();
                    foreach (var item in Lesinscri)
                    {
                        if (item.ID != 0)
                        {
                            AddinscriptionBeanToList(ListinscriptionBeantableau, item);
                            RemoveinscriptionBeanToList(ListinscriptionBeanDispo, item);
                        }
                    }
                }
            }

            // Runs even without a model, passing Positiontableau as the sort key.
            ListinscriptionBeantableau.Sort(j => j.Positiontableau);
            e.Handled = true;
        }

        private void OrgatableauRight_Click(object sender, RoutedEventArgs e)
        {
            // Iterates over a snapshot because each move removes from ListinscriptionBeantableau,
            // and changing a collection inside its own foreach throws. Every real entry goes back,
            // leaving only the placeholder.
            List<inscriptionBean> listInscriptions = ListinscriptionBeantableau.ToList();
            foreach (var item in listInscriptions)
            {
                if (item.ID != 0)
                {
                    AddinscriptionBeanToList(ListinscriptionBeanDispo, item);
                    RemoveinscriptionBeanToList(ListinscriptionBeantableau, item);
                }
            }
            ListinscriptionBeanDispo.Sort(j => j.Positiontableau);
            e.Handled = true;
        }

        /// <summary>
        /// Reorders rows within one grid. Positiontableau is 1-based and must equal the row index
        /// plus one for the Move indexes to be right.
        /// </summary>
        private void DataGrid_DragDrop(object sender, DragEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            inscriptionBean bean = e.Data.GetData(typeof(inscriptionBean)) as inscriptionBean;

            // Returns on every routed event except Drop.
            if (e.RoutedEvent.Name != "Drop")
            {
                return;
            }

            String _nameGrid = dataGrid.Name;
            if (_nameGrid.Equals("DataGridtableau"))
            {
                // Drops that started in the other grid are ignored.
                if (DragFrom != dataGrid)
                {
                    return;
                }
                DataGridRow row = UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                if (bean == null || row == null)
                {
                    return;
                }
                // Example: dragging position 5 onto the row at position 2 gives oldValue 4 and
                // newValue 1. Move shifts rows 1 to 3 down, and the loop renumbers indexes 1 to 4
                // as positions 2 to 5.
                int oldValue = bean.Positiontableau.Value - 1;
                int newValue = (row.DataContext as inscriptionBean).Positiontableau.Value - 1;

                ListinscriptionBeantableau.Move(oldValue, newValue);
                // Only the range between the two indexes is renumbered, whichever way the row
                // moved.
                if (oldValue > newValue)
                {
                    for (int i = newValue; i < oldValue + 1; i++)
                    {
                        ListinscriptionBeantableau[i].Positiontableau = i + 1;
                    }
                }
                else
                {
                    for (int i = oldValue; i < newValue + 1; i++)
                    {
                        ListinscriptionBeantableau[i].Positiontableau = i + 1;
                    }
                }
                DataGridtableau.UnselectAll();
            }
            else if (_nameGrid.Equals("DataGridDispo") && DragFrom == dataGrid)
            {
                DataGridRow row = UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);

                // In this grid a bean without Positiontableau is also ignored, and the grid is
                // unselected in every case.
                if (bean != null && bean.Positiontableau != null && row != null)
                {
                    int oldValue = bean.Positiontableau.Value - 1;
                    int newValue = (row.DataContext as inscriptionBean).Positiontableau.Value - 1;
                    ListinscriptionBeanDispo.Move(oldValue, newValue);
                    if (oldValue > newValue)
                    {
                        for (int i = newValue; i < oldValue + 1; i++)
                        {
                            ListinscriptionBeanDispo[i].Positiontableau = i + 1;
                        }
                    }
                    else
                    {
                        for (int i = oldValue; i < newValue + 1; i++)
                        {
                            ListinscriptionBeanDispo[i].Positiontableau = i + 1;
                        }
                    }
                }
                DataGridDispo.UnselectAll();
            }
        }

        /// <summary>
        /// Starts a move drag from the selected row, only while active and while the left button is
        /// held, and never for the placeholder.
        /// </summary>
        private void DataGrid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!IsActivate || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            DataGrid dataGrid = sender as DataGrid;
            object element = dataGrid.SelectedItem;
            if (element != null && (element as inscriptionBean).ID != 0)
            {
                DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(element);
                if (row != null)
                {
                    // Records the source grid before DoDragDrop, which blocks until the drop
                    // completes, so DataGrid_DragDrop can compare against it.
                    DragFrom = dataGrid;
                    DragDrop.DoDragDrop(row, element, System.Windows.DragDropEffects.Move);
                }
            }

        }

    }
}
