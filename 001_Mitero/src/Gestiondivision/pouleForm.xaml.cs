/*
 * Lets the user share a tableau's inscriptions among its poules. Each poule is shown by a
 * pouleControl with its own grid, and unplaced inscriptions sit in DataGridinscription. Opened
 * queues FillComponents, which loads both through divisionService, and then ManageContent. Drags,
 * the Delete key, bib entry and FillAllpoule move beans between lists, renumber Positionpoule and
 * record changes in ListinscriptionToSave and ListpouleToSave. Save later writes these poule by
 * poule, while Parampoule, Ajouterpoule, Supprimerpoule and Emptypoule call divisionService
 * directly.
 */
using Mitero.UI;
using Mitero.UI.Component;
using Mitero.UI.Custom;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Services;
using QuadaVan.Models.Bean;
using Mitero.UI.Interface;
using Mitero.Gestiondivision.Edition;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour pouleForm.xaml
    /// </summary>
    public partial class pouleForm : GenericDocument, IFicheTemplateControl
    {

        public pouleForm()
        {
            InitializeComponent();
        }

        #region _________________________________________GENERAL__________________________________________________________


        #region  PROPERTIES

        /// <summary>
        /// Tableau whose poules are edited; it and its tour must be set before the queued
        /// FillComponents and ManageContent run, since both read it without a null check.
        /// </summary>
        public tableau tableau { get; set; }
        /// <summary>
        /// One pouleControl per poule. FillAllpoule and Supprimerpoule address entries by their
        /// position in the dictionary's enumeration, so the order in which FillListpoule adds them
        /// matters.
        /// </summary>
        public Dictionary<poule, pouleControl> ListpouleControl { get; set; }
        /// <summary>
        /// Unassigned inscriptions bound to DataGridinscription. Several paths add a new
        /// inscriptionBean when it would otherwise be empty, and the counting and moving code skips
        /// rows whose ID is 0.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> Listinscriptions { get; set; }
        /// <summary>
        /// Pending changes keyed by inscription ID: the poule the inscription should belong to
        /// (null for unassigned) and its rank there. A later tag for the same ID replaces the
        /// earlier one, and Saveinscription removes the entry once written.
        /// </summary>
        public Dictionary<long, KeyValuePair<poule, int?>> ListinscriptionToSave { get; set; }
        /// <summary>
        /// Poules whose inscriptions must be written by Save; a null entry stands for the
        /// unassigned list. Any entry here makes HasPendingChanges true.
        /// </summary>
        public List<poule> ListpouleToSave { get; set; }
        /// <summary>
        /// Poules whose grille changed in Parampoule; Savepoule generates their parties once and
        /// then removes them from this list.
        /// </summary>
        public List<poule> ListpouleGeneratepartie { get; set; }
        /// <summary>
        /// Grid the current move started from, set by the mouse drag, the Delete key and bib entry;
        /// DeleteRowFromGrid uses its Name and DataContext to find the list to remove from and the
        /// poule to tag.
        /// </summary>
        public DataGrid DragFrom { get; set; }

        #endregion PROPERTIES


        #region IFicheTemplateControl

        public string GetTitle()
        {
            return null;
        }

        /// <summary>
        /// Both calls are queued at the same Render priority, so they run in order after this
        /// method returns: FillComponents first, then ManageContent.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            BeanKey = beanKey;

            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
            {
                FillComponents();
            }));
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
            {
                ManageContent();
            }));
        }
        public void Shown()
        {

        }

        /// <summary>
        /// Returns false to keep the form open, either when the user cancels or when they answer
        /// Yes and Save fails. On No, the pending poule list is simply cleared, which drops the
        /// pending state without writing anything.
        /// </summary>
        public bool OnClosing()
        {
            if (HasPendingChanges())
            {
                MessageBoxResult result = MessageBox.Show(Mitero.Properties.MiteroRes.Form_Modified, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    WorkDoneNoData workDone = Save();
                    if (!workDone.IsOk)
                    {
                        MessageBox.Show(workDone.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }
            ListpouleToSave.Clear();
            return true;
        }

        /// <summary>
        /// Only ListpouleToSave is checked; this is enough because TaginscriptionForSave always
        /// tags a poule as well.
        /// </summary>
        public bool HasPendingChanges()
        {
            bool result = false;
            if(ListpouleToSave.Count > 0)
            {
                result = true;
            }
            return result;
        }

        public WorkDoneNoData IsValid()
        {
            return null;
        }
        #endregion IFicheTemplateControl

        /// <summary>
        /// Recreates all five collections, discarding any pending tags, then loads poules and free
        /// inscriptions. The second load runs even if the first fails, and both errors are joined
        /// into one message box; Supprimerpoule calls it again to rebuild the whole form.
        /// </summary>
        public void FillComponents()
        {
            string errorMessage = "";

            ListpouleControl = new Dictionary<poule, pouleControl>();
            Listinscriptions = new SortableObservableCollection<inscriptionBean>();
            ListinscriptionToSave = new Dictionary<long, KeyValuePair<poule, int?>>();
            ListpouleGeneratepartie = new List<poule>();
            ListpouleToSave = new List<poule>();
            
            WorkDoneNoData workDone = FillListpoule();
            if (!workDone.IsOk)
            {
                errorMessage += "\n" + workDone.ErrorMessage;
                App.Logger.Error(workDone.ErrorMessage);
            }

            WorkDoneNoData workDone2 = FillListinscription();
            if (!workDone2.IsOk)
            {
                errorMessage += "\n" + workDone2.ErrorMessage;
                App.Logger.Error(workDone2.ErrorMessage);
            }
                
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                MessageBox.Show(errorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows clubCorpoColumn and hides clubColumn only when the division's DIV_BL_CORPO is 1;
        /// any other value shows clubColumn instead.
        /// </summary>
        public void ManageContent()
        {
            if (tableau.tour.division.DIV_BL_CORPO == 1)
            {
                clubCorpoColumn.Visibility = Visibility.Visible;
                clubColumn.Visibility = Visibility.Collapsed;
            }
            else
            {
                clubCorpoColumn.Visibility = Visibility.Collapsed;
                clubColumn.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Pending changes are saved first so the popup prints the current assignment; a failed
        /// save shows the error and cancels printing. Each poule is passed with a new list built
        /// from its control's items.
        /// </summary>
        public void Print()
        {
            if (HasPendingChanges())
            {
              WorkDoneNoData workDone = Save();
              if (!workDone.IsOk)
              {
                  MessageBox.Show(workDone.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                  return;
              }
            }

            PopupPrintpoule popup = new PopupPrintpoule(ListpouleControl.Select(item => new KeyValuePair<poule, List<inscriptionBean>>(item.Key, item.Value.listItemSource.ToList())));
            popup.Owner = Application.Current.MainWindow;
            popup.ShowDialog();
        }

        /// <summary>
        /// The first loop writes inscriptions: a null entry saves the rows of DataGridinscription
        /// with no poule, and any other entry goes through Savepoule. A list is passed on only when
        /// it is non-empty and its first row has a non-zero ID. The second loop clears the
        /// classement of each non-null poule, only after all poules were saved. The pending list is
        /// cleared whatever the outcome, and all errors come back joined in one WorkDoneNoData.
        /// </summary>
        public WorkDoneNoData Save()
        {
            string errorMessage = "";

            Mouse.OverrideCursor = Cursors.Wait;
            foreach (poule poule in ListpouleToSave)
            {
                if (poule == null)
                {
                    List<inscriptionBean> beanInscriptions = (DataGridinscription.ItemsSource as IEnumerable<inscriptionBean>).ToList();
                    if (beanInscriptions.Count > 0 && beanInscriptions[0].ID != 0)
                    {
                        errorMessage += SaveListinscription(beanInscriptions);
                    }
                }
                else
                {
                    errorMessage += Savepoule(poule);
                }
            }
            foreach (poule poule in ListpouleToSave)
            {
                if (poule != null)
                {
                    WorkDoneNoData workDone = divisionService.CleanclassementOfpoule(DbContext, poule);
                    if (!workDone.IsOk)
                    {
                        errorMessage += "\n" + workDone.ErrorMessage;
                        App.Logger.Error(workDone.ErrorMessage);
                    }
                }
            }
            ListpouleToSave.Clear();
            WorkDoneNoData workDoneResult = string.IsNullOrWhiteSpace(errorMessage) ? WorkDoneNoData.OK : WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, errorMessage);
            Mouse.OverrideCursor = Cursors.Arrow;
            return workDoneResult; 
        }

        /// <summary>
        /// Sets IsBold on each bean that shares its Numclub with at least one other bean in the
        /// list, comparing every pair. Example: clubs [A, B, A] give bold [true, false, true].
        /// </summary>
        public void CheckinscriptionSameclub(ObservableCollection<inscriptionBean> list)
        {
            foreach (inscriptionBean beanFirst in list)
            {
                bool colorBeanFirst = false;
                
                foreach (inscriptionBean beanSecond in list.Where(bean => bean != beanFirst))
                {
                    if (beanFirst.Numclub == beanSecond.Numclub)
                    {
                        colorBeanFirst = true;
                    }
                }
                beanFirst.IsBold = colorBeanFirst;
            }
        }

        /// <summary>
        /// Builds a pouleControl for each poule returned by the service and wires its drag, drop,
        /// settings button, bib box and Delete-key handlers to this form. A poule already present
        /// as a key has its control replaced. The dictionary is not cleared here, so callers that
        /// rebuild from scratch empty it first.
        /// </summary>
        public WorkDoneNoData FillListpoule()
        {
            WorkDone<IEnumerable<poule>> result = divisionService.SearchpouleBean(DbContext, tableau);

            if (result.IsOk)
            {
                if (ListpouleControl == null)
                {
                    ListpouleControl = new Dictionary<poule, pouleControl>();
                }
                // Orders by the numeric value of POUL_CD, so "10" comes after "9"; int.Parse
                // requires every code to be an integer string.
                foreach (poule poule in result.Data.ToList().OrderBy(poule => int.Parse(poule.POUL_CD)))
                {
                    pouleControl pouleControl = new pouleControl();
                    pouleControl.Initialize(DbContext, poule, tableau.TAB_ID);
                    pouleControl.DataGridpoule.MouseMove += DataGridResults_MouseMove;
                    pouleControl.DataGridpoule.Drop += DataGridResults_DragDrop;
                    pouleControl.parampoule.Click += parampoule_Click;
                    pouleControl.TbAjoutDossard.KeyDown += TbAjoutDossard_KeyDown;
                    pouleControl.DataGridpoule.PreviewKeyDown += PouleControlGrid_PreviewKeyDown;
                    if (ListpouleControl.ContainsKey(poule))
                    {
                        ListpouleControl[poule] = pouleControl;
                    }
                    else
                    {
                        ListpouleControl.Add(poule, pouleControl);
                    }
                }
                ListBoxpoules.ItemsSource = ListpouleControl.Values;
                return WorkDoneNoData.OK;
            }
            App.Logger.Error(result.ErrorMessage);
            return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, result.ErrorMessage);
        }

        /// <summary>
        /// Lets UITools.FillDataGrid fill DataGridinscription, then copies the rows it returns into
        /// Listinscriptions, sorts them by Positiontour and rebinds the grid to that collection so
        /// later moves update it. Rows are appended, so the collection is expected to be fresh, as
        /// FillComponents makes it. An empty result gives one new inscriptionBean.
        /// </summary>
        public WorkDoneNoData FillListinscription()
        {
            string errorMessage = "";
            WorkDone<IEnumerable<inscriptionBean>> workDone = divisionService.SearchDispopouleinscriptionBean(DbContext, tableau);
            if (workDone.IsOk)
            {
                WorkDone<List<inscriptionBean>> workDone2 = UITools.FillDataGrid<inscriptionBean>(DataGridinscription, workDone.Data, false, false);
                if (workDone2.IsOk)
                {
                    if (workDone2.Data.Count == 0)
                    {
                        Listinscriptions.Add(new inscriptionBean());
                    }
                    else
                    {
                        foreach (inscriptionBean item in workDone2.Data)
                        {
                            Listinscriptions.Add(item);
                        }
                    }

                    Listinscriptions.Sort(insc => insc.Positiontour);
                    DataGridinscription.ItemsSource = Listinscriptions;
                }
                else
                {
                    errorMessage += workDone2.ErrorMessage;
                    App.Logger.Error(workDone2.ErrorMessage);
                }
            }
            else
            {
                errorMessage += workDone.ErrorMessage;
                App.Logger.Error(workDone.ErrorMessage);
            }

            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, errorMessage);
            }
        }

        /// <summary>
        /// Records the latest target poule and rank for an inscription and tags that poule, or null
        /// for the unassigned list. Example: tagging ID 42 to poule P at rank 2 and then to
        /// null/null leaves only (null, null) for 42.
        /// </summary>
        public void TaginscriptionForSave(long idinscription, poule poule, int? rang)
        {
            if (ListinscriptionToSave.ContainsKey(idinscription))
            {
                ListinscriptionToSave.Remove(idinscription);
            }
            ListinscriptionToSave.Add(idinscription, new KeyValuePair<poule, int?>(poule, rang));
            TagpouleForSave(poule);
        }

        /// <summary>
        /// Removing before adding keeps each poule in the list at most once and moves it to the
        /// end, so Save handles poules in the order they were last touched.
        /// </summary>
        public void TagpouleForSave(poule poule)
        {
            if (ListpouleToSave.Contains(poule))
            {
                ListpouleToSave.Remove(poule);
            }
            ListpouleToSave.Add(poule);
        }

        /// <summary>
        /// Moves a bean back to the unassigned list. Its rank is cleared, it is inserted and the
        /// list re-sorted by Positiontour with missing values last, and it is tagged with no poule.
        /// The old rank is read first because DeleteRowFromGrid needs it to close the gap in the
        /// source list.
        /// </summary>
        private void DropDataGridinscription(inscriptionBean dragItem)
        {
            int? oldRang = dragItem.Positionpoule;
            dragItem.Positionpoule = null;

            Listinscriptions.Insert(0, dragItem);
            Listinscriptions.Sort(insc =>
            {
                if (insc.Positiontour.HasValue)
                {
                    return insc.Positiontour;
                }
                else
                {
                    return int.MaxValue;
                }
            });
            TaginscriptionForSave(dragItem.ID, null, null);
            DeleteRowFromGrid(dragItem, oldRang);
        }

        /// <summary>
        /// Places dragItem in the target poule at the rank of the row it was dropped on. A drop
        /// from another grid is refused when the target list already holds more than GRIL_NB_EQUIPE
        /// items, counting every row. Any exception, such as a null dropRow when the drop lands
        /// outside a row, ends the method without a message.
        /// </summary>
        private void DropDataGridpoule(inscriptionBean dragItem, pouleControl pControlDrop, bool isSameGrid, DataGridRow dropRow)
        {
            try
            {
                poule pouleDrop = pControlDrop.poule;
                SortableObservableCollection<inscriptionBean> listDropGrid = pControlDrop.listItemSource;

                if (!isSameGrid && listDropGrid.Count > pouleDrop.grille_rencontre.GRIL_NB_EQUIPE)
                {
                    MessageBox.Show(Mitero.Properties.MiteroRes.Error_Max_joueur_poule, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                inscriptionBean dropRowItem = dropRow.DataContext as inscriptionBean;
                inscriptionBean itemSource = listDropGrid.First(insc => insc.ID == dropRowItem.ID);
                // A target row with no rank maps to the list's count, i.e. after the last rank.
                int rang = itemSource.Positionpoule ?? listDropGrid.Count;
                int? oldRang = dragItem.Positionpoule;

                if (!isSameGrid)
                {
                    // Beans from the drop rank onward move one place down to open a slot; the bean
                    // is then added with that rank and removed from its source grid.
                    foreach (inscriptionBean ins in listDropGrid.Where(ins => ins.Positionpoule >= rang))
                    {
                        inscriptionBean dt = ins;
                        dt.Positionpoule = dt.Positionpoule + 1;

                        TaginscriptionForSave(ins.ID, pouleDrop, ins.Positionpoule);
                    }
                    dragItem.Positionpoule = rang;
                    listDropGrid.Add(dragItem);
                    DeleteRowFromGrid(dragItem, oldRang);
                }
                else
                {
                    // Within the same grid, the bean's old slot is closed first, then a slot is
                    // opened at the drop rank. Example: A0 B1 C2 D3, dragging A onto C (rang 2):
                    // B, C, D become 0, 1, 2, then D moves to 3 and A takes 2, giving B0 C1 A2 D3.
                    foreach (inscriptionBean ins in listDropGrid.Where(ins => ins.Positionpoule > oldRang))
                    {
                        inscriptionBean nb = ins;
                        nb.Positionpoule = nb.Positionpoule - 1;
                        TaginscriptionForSave(ins.ID, pouleDrop, ins.Positionpoule);
                    }
                    foreach (inscriptionBean ins in listDropGrid.Where(ins => ins.Positionpoule >= rang))
                    {
                        inscriptionBean dt = ins;
                        dt.Positionpoule = dt.Positionpoule + 1;
                        TaginscriptionForSave(ins.ID, pouleDrop, ins.Positionpoule);
                    }
                    // A drop on an unranked row gives rang equal to the count, which is turned
                    // into count - 1 here.
                    dragItem.Positionpoule = rang == listDropGrid.Count() ? rang - 1 : rang;
                }
                // Rows are sorted by rank, with any row without a rank at the bottom.
                listDropGrid.Sort(insc => insc.Positionpoule ?? int.MaxValue);
                CheckinscriptionSameclub(listDropGrid);
                // This final tag overrides the one the shifting loops may have written for
                // dragItem.
                TaginscriptionForSave(dragItem.ID, pouleDrop, dragItem.Positionpoule);

                pControlDrop.DataGridpoule.UnselectAll();

            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Removes the bean from the list behind DragFrom: Listinscriptions for
        /// DataGridinscription, or the enclosing pouleControl's list for a DataGridpoule. Each
        /// remaining bean ranked after oldRang then moves up one rank and is tagged with DragFrom's
        /// poule. Example: ranks 0 to 3 with rank 1 removed leave 0, 1, 2. With a null oldRang the
        /// lifted comparison is false for every bean, so nothing is renumbered.
        /// </summary>
        public void DeleteRowFromGrid(inscriptionBean bean, int? oldRang)
        {
            ObservableCollection<inscriptionBean> itemSourceGrid = null;
            if (DragFrom.Name.Equals("DataGridinscription"))
            {
                itemSourceGrid = Listinscriptions;
            }
            else if (DragFrom.Name.Equals("DataGridpoule"))
            {
                itemSourceGrid = UITools.FindVisualParent<pouleControl>(DragFrom).listItemSource;
            }

            itemSourceGrid.Remove(bean);
            foreach (inscriptionBean dt in itemSourceGrid.Where(i => i.Positionpoule > oldRang))
            {
                dt.Positionpoule = dt.Positionpoule - 1;
                TaginscriptionForSave(dt.ID, DragFrom.DataContext as poule, dt.Positionpoule);
            }

            CheckinscriptionSameclub(itemSourceGrid);

            // The source poule, or null when the drag started in the unassigned grid, is marked as
            // needing save.
            if (DragFrom.DataContext is poule)
            {
                TagpouleForSave(DragFrom.DataContext as poule);
            }
            else
            {
                TagpouleForSave(null);
            }
        }

        /// <summary>
        /// Returns every bean with a non-zero ID in one poule to the unassigned list with no rank
        /// and tags it for save without poule. The poule's list is then reset to a single new
        /// inscriptionBean, its grid rebound and refreshed, and the unassigned list re-sorted by
        /// Positiontour with missing values last.
        /// </summary>
        public void RemoveAllinscriptionOfpoule(pouleControl control)
        {
            foreach (inscriptionBean bean in control.listItemSource)
            {
                if (bean.ID != 0)
                {
                    bean.Positionpoule = null;

                    Listinscriptions.Add(bean);
                    TaginscriptionForSave(bean.ID, null, null);
                }
            }

            control.listItemSource.Clear();
            control.listItemSource.Add(new inscriptionBean());
            control.DataGridpoule.ItemsSource = control.listItemSource;
            control.DataGridpoule.Items.Refresh();
            Listinscriptions.Sort(insc => insc.Positiontour ?? int.MaxValue);
        }

        /// <summary>
        /// Same as RemoveAllinscriptionOfpoule for every poule, but the poule grids are not rebound
        /// or refreshed here.
        /// </summary>
        public void RemoveAllinscriptionOfAllpoule()
        {
            foreach (pouleControl control in ListpouleControl.Values)
            {
                foreach (inscriptionBean bean in control.listItemSource)
                {
                    if (bean.ID != 0)
                    {
                        bean.Positionpoule = null;

                        Listinscriptions.Add(bean);
                        TaginscriptionForSave(bean.ID, null, null);
                    }
                }
                control.listItemSource.Clear();
                control.listItemSource.Add(new inscriptionBean());
            }
            Listinscriptions.Sort(insc => insc.Positiontour ?? int.MaxValue);
        }

        /// <summary>
        /// Deals unassigned beans into the poules in a back-and-forth order, in their current list
        /// order. The modulo on the next lines divides by the poule count before the try, so at
        /// least one poule must exist, as Fillpoule ensures. Placements are only tagged and stay
        /// pending until Save.
        /// </summary>
        public void FillAllpoule()
        {
            int pouleIndex = ListpouleControl.Count;
            int inscriptionIndex = 0;
            int depart = 0;
            int sens = 1;
            int index = Listinscriptions.Where(i => i.ID != 0).Count();
            // robine is the size of the last, partial round; index is the number of beans with a
            // non-zero ID.
            int robine = index % ListpouleControl.Count;
            List<inscriptionBean> listTofillitem = new List<inscriptionBean>();

            try
            {
                foreach (inscriptionBean itemtoFill in Listinscriptions)
                {
                    if (itemtoFill.ID != 0)
                    {
                        // For beans in the last partial round, the start poule is recomputed so
                        // the remainder goes to the poules at the end of the current direction.
                        if (robine > 0 && inscriptionIndex >= index - (robine))
                        {
                            if (sens > 0)
                            {
                                // Going forward, example with 3 poules and 8 beans: robine is 2,
                                // and bean 6 gets depart 3 - (8 - 6) = 1 while bean 7 gets 2.
                                depart = ListpouleControl.Count - (index - inscriptionIndex);
                            }
                            else
                            {
                                // Going backward, depart is N - (i % N) - 1. With 3 poules and 4
                                // beans, bean 3 gets 3 - 0 - 1 = 2.
                                depart = ListpouleControl.Count - (inscriptionIndex % ListpouleControl.Count) - 1;
                            }
                        }

                        bool isOk = false;
                        var tmpDepart = depart;
                        do
                        {
                            pouleControl Colindex = ListpouleControl.ElementAt(depart).Value;
                            poule pouleFilling = Colindex.poule;
                            DataGrid dtFilling = Colindex.DataGridpoule;
                            SortableObservableCollection<inscriptionBean> itemSourceGridToFilling = Colindex.listItemSource;

                            // A poule accepts beans while it holds fewer than GRIL_NB_EQUIPE + 1
                            // rows. Otherwise the search moves on in the current direction with
                            // wrap-around. When it returns to its start, that start poule was
                            // already full, so isOk stays false, the loop ends and the bean
                            // remains unassigned.
                            if (itemSourceGridToFilling.Count < pouleFilling.grille_rencontre.GRIL_NB_EQUIPE + 1)
                            {
                                listTofillitem.Add(itemtoFill);

                                // The rank is the list's count before adding, so with the single
                                // row left by a reset the first bean placed gets rank 1.
                                int rang = itemSourceGridToFilling.Count;
                                itemtoFill.Positionpoule = rang;
                                itemSourceGridToFilling.Add(itemtoFill);
                                itemSourceGridToFilling.Sort(insc => insc.Positionpoule ?? int.MaxValue);
                                TaginscriptionForSave(itemtoFill.ID, pouleFilling, itemtoFill.Positionpoule);
                                break;
                            }
                            else
                            {
                                depart = depart + sens;
                                if (depart < 0)
                                    depart = pouleIndex - 1;
                                else if (depart >= pouleIndex)
                                    depart = 0;

                                if(depart == tmpDepart)
                                {
                                    pouleControl Tcol = ListpouleControl.ElementAt(tmpDepart).Value;
                                    poule pouleTmp = Tcol.poule;
                                    if (Tcol.listItemSource.Count < pouleTmp.grille_rencontre.GRIL_NB_EQUIPE)
                                    {
                                        isOk = true;
                                    }
                                }

                            }
                        } while (isOk || depart != tmpDepart);

                        // After each bean the start advances and turns at either end, repeating
                        // the end poule. With 3 poules the order is 0, 1, 2, 2, 1, 0, 0, 1, ...
                        depart = depart + sens;
                        if (depart < 0)
                        {
                            depart = 0;
                            sens = 1;
                        }
                        else if (depart >= pouleIndex)
                        {
                            depart = (pouleIndex - 1) ;
                            sens = -1;
                        }
                        inscriptionIndex++;
                        
                    }
                }

                foreach (pouleControl control in ListpouleControl.Values)
                {
                    control.CheckinscriptionSameclub();
                }

                // Placed beans are removed from the unassigned list only after the loop, since
                // changing the collection inside its own foreach would throw.
                foreach (inscriptionBean bean in listTofillitem)
                {
                    Listinscriptions.Remove(bean);
                }

                if (Listinscriptions.Count == 0)
                {
                    Listinscriptions.Add(new inscriptionBean());
                }
            }
            catch
            {
                // Any exception in the distribution, for example a poule without grille_rencontre,
                // ends here with a warning, and beans placed so far keep their new rows.
                MessageBox.Show("Veuillez vérifier le paramétrage des poules", "Attention", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Confirms when poules exist, and again when the service reports a played partie. It then
        /// drops pending edits, returns every bean to the unassigned list and saves those
        /// inscriptions without poule. Each poule's tableau parties are reset and its classement
        /// cleared, then Save handles whatever is still tagged.
        /// </summary>
        public void Emptypoule()
        {
            MessageBoxResult result0 = MessageBoxResult.Yes;
            if (ListpouleControl.Count > 0)
            {
                result0 = MessageBox.Show(Mitero.Properties.MiteroRes.Msg_Empty_All_poules, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (result0 != MessageBoxResult.Yes)
            {
                return;
            }

            MessageBoxResult result = MessageBoxResult.Yes;
            if (divisionService.HaspartiePlayedInListpoule(this.ListpouleControl.Keys.ToList()))
            {
                result = MessageBox.Show(Mitero.Properties.MiteroRes.Msg_All_poule_Has_partie_Played, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;
            if (ListpouleControl.Count > 0)
            {
                ListinscriptionToSave.Clear();
                ListpouleToSave.Clear();
                ListpouleGeneratepartie.Clear();
                RemoveAllinscriptionOfAllpoule();
                string errorMessage = SaveListinscription(Listinscriptions.ToList());
                foreach (poule poule in ListpouleControl.Keys)
                {
                    foreach (tableau_partie tabpartie in poule.tableau_parties)
                    {
                        WorkDoneNoData workDoneReset = divisionService.Resettableaupartie(DbContext, tabpartie, false);
                        if (!workDoneReset.IsOk)
                        {
                            errorMessage += "\n" + workDoneReset.ErrorMessage;
                            App.Logger.Error(workDoneReset.ErrorMessage);
                        }
                    }
                    WorkDoneNoData workDoneClean = divisionService.CleanclassementOfpoule(DbContext, poule);
                    if (!workDoneClean.IsOk)
                    {
                        errorMessage += "\n" + workDoneClean.ErrorMessage;
                        App.Logger.Error(workDoneClean.ErrorMessage);
                    }
                }
                WorkDoneNoData workDoneSave = Save();
                if (!workDoneSave.IsOk)
                {
                    errorMessage += "\n" + workDoneSave.ErrorMessage;
                }
                // The context is saved even when errors were collected; the cursor is reset before
                // any error box so the wait cursor does not stay during the message.
                DbContext.SaveChanges();
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    Mouse.OverrideCursor = Cursors.Arrow;
                    MessageBox.Show(errorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Drops pending inscription tags, empties every poule and redistributes the beans with
        /// FillAllpoule. Nothing is written here: the new placements stay in the pending lists
        /// until Save.
        /// </summary>
        public void Fillpoule()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            if (ListpouleControl.Count > 0)
            {
                ListinscriptionToSave.Clear();
                RemoveAllinscriptionOfAllpoule();
                FillAllpoule();
            }
           
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Opens the settings popup for the whole set of poules.
        /// </summary>
        public void Parampoule()
        {
            Parampoule(null);
        }

        /// <summary>
        /// With no control, the popup defines a new set of poules. After up to three confirmations,
        /// ParamAllpoule rebuilds them and the tour's poule count and grille are saved. With a
        /// control, the popup edits that poule's grille, and the poule is queued for save and
        /// partie generation. Declining the played-parties question writes back the grille ID read
        /// before the popup opened.
        /// </summary>
        public void Parampoule(pouleControl control)
        {
            string errorMessage = "";
            PopupParampoule popupParampoule = new PopupParampoule();
            poule poule = control == null ? null : control.poule;

            long idGrille = poule == null ? 0 : poule.GRIL_ID_RENC;
            popupParampoule.Opened(DbContext, tableau.tour, poule);
            popupParampoule.Owner = Application.Current.MainWindow;
            // The dialog result is stored globally because Ajouterpoule reads it after this call
            // to decide whether to generate parties.
            Global.isSaveNewPoule = popupParampoule.ShowDialog().Value;

            if (Global.isSaveNewPoule)
            {
                if (control == null)
                {
                    MessageBoxResult result0 = MessageBoxResult.Yes;
                    if (ListpouleControl.Count > 0)
                    {
                        result0 = MessageBox.Show(Mitero.Properties.MiteroRes.Msg_Reset_All_poules, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    }

                    if (result0 != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    int tabCount = 0;
                    foreach(poule currentpoule in ListpouleControl.Keys)
                    {
                        foreach(tableau_partie tabPart in currentpoule.tableau_parties)
                        {
                            // Counts the tableau parties of current poules that have at least one
                            // cellule_pot row; any such partie triggers an extra confirmation.
                            if(DbContext.cellule_pot.FirstOrDefault(cel => cel.TABPART_ID_TABLEAU == tabPart.TABPART_ID_TABLEAU) != null)
                            {
                                tabCount++;
                            }
                        }
                    }

                    if (tabCount > 0)
                    {
                        result0 = MessageBox.Show(Mitero.Properties.MiteroRes.Cell_pot, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    }

                    if (result0 != MessageBoxResult.Yes)
                    {
                        return;
                    }
                    MessageBoxResult result = MessageBoxResult.Yes;
                    
                    if (divisionService.HaspartiePlayedInListpoule(this.ListpouleControl.Keys.ToList()))
                    {
                            result = MessageBox.Show(Mitero.Properties.MiteroRes.Msg_All_poule_Has_partie_Played, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    }

                    if (result == MessageBoxResult.Yes)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;

                        List<poule> listpoule = popupParampoule.listpoule;
                        errorMessage += ParamAllpoule(listpoule);
                        tableau.tour.TOUR_NB_POULE = (short)popupParampoule.parampoule.Nbpoule;
                        tableau.tour.GRIL_ID_RENC = popupParampoule.parampoule.IdGrille;
                        WorkDoneNoData workDonep = divisionService.Savetour(DbContext, tableau.tour, true);
                        if (!workDonep.IsOk)
                        {
                            errorMessage = errorMessage + "\n" + workDonep.ErrorMessage;
                        }

                        if (!string.IsNullOrWhiteSpace(errorMessage))
                        {
                            MessageBox.Show(errorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        Mouse.OverrideCursor = Cursors.Arrow;
                    }
                }
                else
                {
                    MessageBoxResult result = MessageBoxResult.Yes;
                    if (divisionService.HaspartiePlayedInpoule(poule))
                    {
                        result = MessageBox.Show(string.Format(Mitero.Properties.MiteroRes.Msg_poule_Has_partie_Played, poule.POUL_CD), Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    }

                    if (result == MessageBoxResult.Yes)
                    {
                        // Uses the team count of poule.grille_rencontre as it stands after the
                        // popup.
                        int Newnombre = poule.grille_rencontre.GRIL_NB_EQUIPE;
                        Mouse.OverrideCursor = Cursors.Wait;
                        int joueInscrit = 0;
                        foreach (var item in control.listItemSource)
                        {
                            if (item.Nom != null)
                                joueInscrit += 1;
                        }
                        // Rows with a null Nom are not counted. Example: 5 named rows with a
                        // grille of 4 teams delete the poule's parties and return all its
                        // inscriptions.
                        if (joueInscrit > Newnombre)
                        {

                            foreach (tableau_partie partie in poule.tableau_parties.ToList())
                            {
                                divisionService.Deletetableaupartie(DbContext, partie, true);
                            }
                            RemoveAllinscriptionOfpoule(control);
                        }
                        control.ChangeGrille(popupParampoule.poule.GRIL_ID_RENC);
                        if (!ListpouleToSave.Contains(poule))
                        {
                            ListpouleToSave.Add(poule);
                        }

                        if (!ListpouleGeneratepartie.Contains(poule))
                        {
                            ListpouleGeneratepartie.Add(poule);
                        }
                        Mouse.OverrideCursor = Cursors.Arrow;
                    }
                    else
                    {
                        poule.GRIL_ID_RENC = idGrille;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Replaces every poule of the tableau with the given list. It empties all poules, saves
        /// the freed inscriptions, and deletes each existing poule and every tirage of the tableau.
        /// It then numbers the new poules 1, 2, 3 in list order for code, label and group, saves
        /// them and reloads the controls. Errors are collected and returned instead of shown.
        /// </summary>
        public string ParamAllpoule(List<poule> list)
        {
            string errorMessage = "";
            ListpouleToSave.Clear();
            ListpouleGeneratepartie.Clear();
            RemoveAllinscriptionOfAllpoule();

            errorMessage = SaveListinscription(Listinscriptions.ToList());
            foreach (pouleControl control in ListpouleControl.Values)
            {
                WorkDoneNoData workDone = divisionService.Deletepoule(DbContext, control.poule, true);
                if (!workDone.IsOk)
                {
                    errorMessage += "\n" + workDone.ErrorMessage;
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }

            WorkDone<IEnumerable<tirage>> workDoneTirage = divisionService.GetAlltirageOftableau(DbContext, tableau.TAB_ID);
            if (workDoneTirage.IsOk)
            {
                List<tirage> lstTirage = workDoneTirage.Data.ToList();
                foreach (tirage tirage in lstTirage)
                {
                    divisionService.Deletetirage(DbContext, tirage);
                }
            }
            else
            {
                errorMessage += "\n" + workDoneTirage.ErrorMessage;
                App.Logger.Error(workDoneTirage.ErrorMessage);
            }
            // The controls are dropped before FillListpoule so only the newly saved poules are
            // shown.
            ListpouleControl.Clear();
            int index = 1;
            foreach (poule poule in list)
            {
                poule.DIV_ID = tableau.tour.DIV_ID;
                poule.TAB_ID = tableau.TAB_ID;
                poule.POUL_CD = index.ToString();
                poule.POUL_LB = Mitero.Properties.MiteroRes.poule + index.ToString();
                poule.POUL_NM_GROUPE = (short)index;
                index++;
            }

            WorkDoneNoData workDoneSavePoule = divisionService.SaveAllpoule(DbContext, list, tableau);
            if (workDoneSavePoule.IsOk)
            {
                WorkDoneNoData workDoneFill = FillListpoule();
                if (workDoneFill.IsOk)
                {
                    ListBoxpoules.Items.Refresh();
                }
                else
                {
                    errorMessage += "\n" + workDoneFill.ErrorMessage;
                    App.Logger.Error(workDoneFill.ErrorMessage);
                }
            }
            else
            {
                errorMessage += "\n" + workDoneSavePoule.ErrorMessage;
                App.Logger.Error(workDoneSavePoule.ErrorMessage);
            }
            return errorMessage;
        }

        /// <summary>
        /// Creates one poule numbered one past the highest POUL_NM_GROUPE, saves it and reloads the
        /// controls. It then adds a control for the new object and opens its settings popup. The
        /// label uses the control count instead, so with groups 1, 2 and 4 the code is "5" while
        /// the label ends in 4.
        /// </summary>
        public void Ajouterpoule()
        {
            // Max over a nullable selector gives null when there is no poule or no group, so the
            // default of 0 applies and the new poule takes number 1.
            short maxGroupe = (short)(tableau.poules.Max(p => p.POUL_NM_GROUPE).GetValueOrDefault(0) + 1);

            ListpouleToSave.Clear();
            ListpouleGeneratepartie.Clear();
            List<poule> list = new List<poule>();
            poule poule = new poule();
            poule.DIV_ID = tableau.tour.DIV_ID;
            poule.division = tableau.tour.division;
            poule.TAB_ID = tableau.TAB_ID;
            poule.POUL_CD = (maxGroupe).ToString();
            poule.POUL_LB = Mitero.Properties.MiteroRes.poule + (ListpouleControl.Count + 1).ToString();
            poule.POUL_NM_GROUPE = maxGroupe;
            poule.POUL_NM_TABLEAU = maxGroupe;
            poule.POUL_BL_MANUAL = 0;
            poule.POUL_ID = QuadaVan.Services.IdentityService.GetIdPoule();
            poule.POUL_BL_VIRTUEL = 0;
            poule.POUL_LB_USER_MODIF = Constant.LB_USER;
            poule.POUL_DT_CREATION = DateTime.Now;

            list.Add(poule);
            WorkDoneNoData result = divisionService.SaveAllpoule(DbContext, list, tableau);
            if (result.IsOk)
            {
                WorkDoneNoData resultfillgrid = FillListpoule();
                if (resultfillgrid.IsOk)
                {
                    ListBoxpoules.Items.Refresh();
                }
                else
                {
                    App.Logger.Error(resultfillgrid.ErrorMessage);
                }
            }
            else
            {
                App.Logger.Error(result.ErrorMessage);
            }

            pouleControl NewControl = new pouleControl();
            NewControl.Initialize(DbContext, poule, tableau.TAB_ID);
            NewControl.DataGridpoule.MouseMove += DataGridResults_MouseMove;
            NewControl.DataGridpoule.Drop += DataGridResults_DragDrop;
            NewControl.parampoule.Click += parampoule_Click;
            NewControl.TbAjoutDossard.KeyDown += TbAjoutDossard_KeyDown;
            NewControl.DataGridpoule.PreviewKeyDown += PouleControlGrid_PreviewKeyDown;
            // The indexer replaces an entry for an equal key where Add would throw.
            ListpouleControl[poule] = NewControl;
            ListBoxpoules.ItemsSource = ListpouleControl.Values;
            ListBoxpoules.Items.Refresh();

            tableau.tour.TOUR_NB_POULE = (short)ListpouleControl.Count;
            Parampoule(NewControl);
            Mouse.OverrideCursor = Cursors.Wait;
            // Only when the popup was accepted are the new poule's parties generated and the tour
            // and poule saved again.
            if (Global.isSaveNewPoule)
            {
                divisionService.GeneratepartieOfpoule(DbContext, poule, tableau);
                divisionService.Savetour(DbContext, tableau.tour, true);
                divisionService.SaveAllpoule(DbContext, list, tableau);
            }

            ListBoxpoules.Items.Refresh();
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Always targets the last control in the dictionary's enumeration; index is -1 only when
        /// there are no poules. After confirmation, that poule's beans with non-zero IDs return to
        /// the unassigned list and the poule is deleted. The unassigned list is re-sorted and
        /// saved, the tour saved, and FillComponents rebuilds the form.
        /// </summary>
        public void Supprimerpoule()
        {
            int index = -1;
                index = ListpouleControl.Count - 1;

            if (index != -1)
            {
                pouleControl controltoDeleted = ListpouleControl.ToList()[index].Value;
                MessageBoxResult result = MessageBox.Show("Êtes-vous sur de vouloir supprimer : " + controltoDeleted.poule.POUL_LB, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    ListpouleToSave.Clear();
                    ListpouleGeneratepartie.Clear();
                    foreach(inscriptionBean insc in controltoDeleted.listItemSource)
                    {
                        if(insc.ID != 0)
                        {
                            insc.Positionpoule = null;
                            Listinscriptions.Add(insc);
                            TaginscriptionForSave(insc.ID, null, null);
                        }
                    }

                    controltoDeleted.listItemSource.Clear();

                    string errorMessage = "";
                    WorkDoneNoData workDoneDelete = divisionService.Deletepoule(DbContext, controltoDeleted.poule, true);
                    if (!workDoneDelete.IsOk)
                    {
                        errorMessage += "\n" + workDoneDelete.ErrorMessage;
                        App.Logger.Error(workDoneDelete.ErrorMessage);
                    }
                    Listinscriptions.Sort(insc => insc.Positiontour ?? int.MaxValue);
                    errorMessage += SaveListinscription(Listinscriptions.ToList());
                    divisionService.Savetour(DbContext,tableau.tour, true);
                    FillComponents();
                    Mouse.OverrideCursor = Cursors.Arrow;
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        MessageBox.Show(errorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Asks before changing a poule that has a played partie; on No nothing is written for it
        /// and its tags stay in ListinscriptionToSave. On Yes it saves the poule's tagged
        /// inscriptions and generates parties once if its grille changed. It then replaces
        /// inscriptions in its parties, regenerates the classement and fills it, each step only
        /// after the previous one succeeded. Errors come back as text.
        /// </summary>
        public string Savepoule(poule poule)
        {
            string errorMessage = "";
            MessageBoxResult result = MessageBoxResult.Yes;
            if (divisionService.HaspartiePlayedInpoule(poule))
            {
                result = MessageBox.Show(string.Format(Mitero.Properties.MiteroRes.Msg_poule_Has_partie_Played_joueur, poule.POUL_CD), Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (result == MessageBoxResult.Yes)
            {
                List<inscriptionBean> beanInscriptions = (ListpouleControl[poule].DataGridpoule.ItemsSource as IEnumerable<inscriptionBean>).ToList();
                if (beanInscriptions.Count > 0 && beanInscriptions[0].ID != 0)
                {
                    errorMessage += SaveListinscription(beanInscriptions, poule);
                }

                if (ListpouleGeneratepartie.Contains(poule))
                {
                    divisionService.GeneratepartieOfpoule(DbContext, poule, tableau);
                    ListpouleGeneratepartie.Remove(poule);
                }

                WorkDoneNoData workDone = divisionService.ReplaceinscriptionInpartieOfpoule(DbContext, poule, beanInscriptions);
                if (workDone.IsOk)
                {
                    WorkDoneNoData workDone2 = divisionService.GenerateclassementOfpoule(DbContext, poule);
                    if (workDone2.IsOk)
                    {
                        WorkDoneNoData workDone3 = divisionService.FillclassementOfpoule(DbContext, poule, beanInscriptions);
                        if (!workDone3.IsOk)
                        {
                            errorMessage += "\n" + workDone3.ErrorMessage;
                            App.Logger.Error(workDone3.ErrorMessage);
                        }
                    }
                    else
                    {
                        errorMessage += "\n" + workDone2.ErrorMessage;
                        App.Logger.Error(workDone2.ErrorMessage);
                    }
                }
                else
                {
                    errorMessage += "\n" + workDone.ErrorMessage;
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// A null poule saves the inscriptions as unassigned.
        /// </summary>
        public string SaveListinscription(List<inscriptionBean> listBean)
        {
            return SaveListinscription(listBean, null);
        }

        /// <summary>
        /// Only beans with a pending tag are written, and the error strings of each save are
        /// concatenated.
        /// </summary>
        public string SaveListinscription(List<inscriptionBean> listBean, poule poule)
        {
            string errorMessage = "";
            foreach (inscriptionBean insc in listBean)
            {
                if (ListinscriptionToSave.ContainsKey(insc.ID))
                {
                    errorMessage += Saveinscription(insc, poule);
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Reloads the inscription by ID and sets its poule from the argument, not from the tag's
        /// key; the tag supplies only the rank, with a null rank stored as 0. The tag is removed
        /// only after a successful save, so a failed row stays pending. The bean's ID must be
        /// tagged, as SaveListinscription checks.
        /// </summary>
        public string Saveinscription(inscriptionBean bean, poule poule)
        {
            string errorMessage = "";
            WorkDone<inscription> result = divisionService.GetinscriptionById(DbContext, bean.ID);
            inscription inscription = null;

            if (result.IsOk)
            {
                inscription = result.Data;
                KeyValuePair<poule, int?> pouleRangbean = ListinscriptionToSave[bean.ID];
                inscription.poule = poule;
                inscription.INSC_NB_RANG_POULE = pouleRangbean.Value.HasValue ? (int)pouleRangbean.Value : 0;
                WorkDoneNoData workDone = divisionService.Saveinscriptionpoule(DbContext, inscription);
                if (!workDone.IsOk)
                {
                    errorMessage = workDone.ErrorMessage;
                }
                else
                {
                    ListinscriptionToSave.Remove(bean.ID);
                }
            }
            else
            {
                errorMessage = "\n" + result.ErrorMessage;
                App.Logger.Error(result.ErrorMessage);
            }
            return errorMessage;
        }

        /// <summary>
        /// Returns null when the row at that index has no generated container, for example when
        /// virtualization has not created it.
        /// </summary>
        public DataGridRow GetRow(int index, DataGrid dt)
        {
            DataGridRow row = (DataGridRow)dt.ItemContainerGenerator.ContainerFromIndex(index);
            return row;
        }
        #endregion _________________________________________GENERAL__________________________________________________________


        #region ______________________________________EVENT________________________________________________________________

        /// <summary>
        /// Creates one WinForms timer on the first load and subscribes to Unloaded to stop it. Each
        /// load starts it again, so the count header updates every 50 ms while the border is
        /// loaded.
        /// </summary>
        private void Border_Loaded_1(object sender, RoutedEventArgs e)
        {
            if (MyTimer == null)
            {
                MyTimer = new System.Windows.Forms.Timer();
                MyTimer.Interval = 50;
                MyTimer.Tick += new EventHandler(MyTimer_Tick);  // Everytime timer ticks, timer_Tick will be called
                ((FrameworkElement)sender).Unloaded += Border_Unloaded_1;
            }
            MyTimer.Start();
        }

        /// <summary>
        /// Created in Border_Loaded_1; null until the first load.
        /// </summary>
        private System.Windows.Forms.Timer MyTimer;

        private void Border_Unloaded_1(object sender, RoutedEventArgs e)
        {
            if (MyTimer != null)
            {
                MyTimer.Stop();
            }
        }

        private void MyTimer_Tick(Object sender, EventArgs e)
        {
            // Rows with ID 0 are not counted.
            nombreInscrits.Header = Listinscriptions.Where(i => i.ID != 0).Count();
        }

        /// <summary>
        /// Handles drops on the unassigned grid or on a poule grid, ignoring data that is not an
        /// inscriptionBean or has ID 0. For a poule grid, the target control and row are found from
        /// the drop's original element. isSameGrid is true when the drop lands on the grid the drag
        /// started from.
        /// </summary>
        private void DataGridResults_DragDrop(object sender, DragEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            inscriptionBean dragItem = e.Data.GetData(typeof(inscriptionBean)) as inscriptionBean;

            if (e.RoutedEvent.Name == "Drop" && dragItem != null && dragItem.ID != 0)
            {
                string gridName = dataGrid.Name;
                if (gridName.Equals("DataGridinscription"))
                {
                    DropDataGridinscription(dragItem);
                }
                else if (gridName.Equals("DataGridpoule"))
                {
                    pouleControl pChange = UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);
                    bool isSameGrid = false;
                    if (dataGrid == DragFrom)
                    {
                        isSameGrid = true;
                    }
                    DataGridRow r = UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                    DropDataGridpoule(dragItem, pChange, isSameGrid, r);
                }

                if (Listinscriptions.Count == 0)
                {
                    Listinscriptions.Add(new inscriptionBean());
                }

            }
        }

        /// <summary>
        /// Starts a move drag of the selected item while the left button is down. DragFrom is set
        /// before DoDragDrop, which blocks until the drop finishes, so the drop handlers see the
        /// right source.
        /// </summary>
        private void DataGridResults_MouseMove(object sender, System.Windows.Input.MouseEventArgs ev)
        {
            if (ev.LeftButton == MouseButtonState.Pressed)
            {
                DataGrid dataGrid = sender as DataGrid;
                object dragObject = dataGrid.SelectedItem;
                if (dragObject != null)
                {
                    DataGridRow dataGridRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(dragObject);
                    if (dataGridRow != null)
                    {
                        DragFrom = dataGrid;
                        DragDrop.DoDragDrop(dataGridRow, dragObject, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the settings of the poule whose button was clicked; marking the event handled
        /// stops it from bubbling further.
        /// </summary>
        private void parampoule_Click(object sender, RoutedEventArgs e)
        {
            pouleControl pouleControlclicked = UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);
            Parampoule(pouleControlclicked);
            e.Handled = true;
        }

        /// <summary>
        /// Delete sends the selected bean of that poule back to the unassigned list, with the grid
        /// as DragFrom so its list is renumbered. Every key is marked handled, so the grid's own
        /// keyboard handling, including editing and arrow navigation, never runs.
        /// </summary>
        private void PouleControlGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                pouleControl control = UITools.FindVisualParent<pouleControl>(e.OriginalSource as UIElement);
                inscriptionBean inscriptionSelected = control?.DataGridpoule.SelectedItem as inscriptionBean;
                if (inscriptionSelected != null)
                {
                    DragFrom = sender as DataGrid;
                    DropDataGridinscription(inscriptionSelected);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Marks every key as handled, so the grid using this handler ignores keyboard input.
        /// </summary>
        private void DataGridResults_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// On Enter, the box text is checked as a number, then matched against each unassigned
        /// bean's Dossard text. A match is placed in this poule as if dragged from
        /// DataGridinscription onto the poule's last row. Text such as "012" passes the number
        /// check but does not equal "12", so it reports not found. Non-numeric text warns, clears
        /// the box and refocuses it after input processing. The box is cleared at the end in every
        /// case.
        /// </summary>
        private void TbAjoutDossard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                bool isOK = true;
                TextBox txtBox = sender as TextBox;
                if (!string.IsNullOrWhiteSpace(txtBox.Text))
                {
                    int outno = 0;
                    if (!int.TryParse(txtBox.Text, out outno))
                    {
                        MessageBox.Show(Mitero.Properties.MiteroRes.error_not_numeric, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        isOK = false;
                        txtBox.Text = "";
                        txtBox.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new ThreadStart(delegate
                        {
                            txtBox.Focus();
                        }));
                    }
                }

                if (isOK)
                {
                    inscriptionBean bean = Listinscriptions.FirstOrDefault(i => i.Dossard.ToString() == txtBox.Text);

                    if (bean != null)
                    {
                        pouleControl control = UITools.FindVisualParent<pouleControl>(txtBox) as pouleControl;
                        List<inscriptionBean> list = (control.DataGridpoule.ItemsSource as IEnumerable<inscriptionBean>).ToList();
                        if (list.Count == 1 && list[0].ID == 0)
                        {
                            list.RemoveAt(0);
                        }

                        // When the last row has no container, GetRow gives null and the move ends
                        // inside DropDataGridpoule's catch.
                        DataGridRow r = GetRow(control.listItemSource.Count - 1, control.DataGridpoule);
                        // Setting DragFrom makes DeleteRowFromGrid remove the bean from
                        // Listinscriptions.
                        DragFrom = DataGridinscription;

                        DropDataGridpoule(bean, control, false, r);
                    }
                    else
                    {
                        MessageBox.Show(Mitero.Properties.MiteroRes.dossard_Not_Found, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                txtBox.Text = "";
            }
        }

        #endregion ______________________________________EVENT________________________________________________________________
    }
}
