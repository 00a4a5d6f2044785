/*
 * Code-behind for a WPF document that edits one pot: its label, date and event type, plus a
 * planning grid whose rows are time slots and whose columns are tables, each cell holding at most
 * one match (pottableaupartieBean) from the tableaux attached to the pot. Opened loads or creates
 * the pot, and FillComponents builds the combo boxes, the table columns, the pot lines and two
 * match lists: all matches of the selected tableau, and those not yet placed. Matches reach cells
 * by dragging from the list, by moving within the grid or by typing a table and slot number, and
 * each path links cell and match both ways and flags what changed as Modified. Save passes the
 * modified lines, removed lines, changed matches and regeneration state to potService.
 * BeanKey.IsModified is the shared dirty flag read by OnClosing and by a timer that also recounts
 * used cells and colours the save button.
 */
using Mitero.UI;
using Mitero.UI.Component;
using Mitero.UI.Converter;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Mitero.Gestionpot
{
    public partial class FichepotForm : GenericDocument, IDocument, IFicheTemplateControl
    {
        /// <summary>
        /// The pot being edited. Opened always assigns it, loaded or new and dated today, before
        /// FillComponents reads pot.pot_tableaus, and it ends up as the form's DataContext.
        /// </summary>
        private pot pot {  get; set; }

        /// <summary>
        /// Ids of the lines and cells the pot had when Generatepot last rebuilt the grid. They stay
        /// null until then and are passed unchanged to potService.Savepot together with isNewpot.
        /// </summary>
        private List<long> listIdLigne { get; set; }
        private List<long> listIdCell { get; set; }

        /// <summary>
        /// One bean per tableau attached to the pot, built in FillComponents from pot.pot_tableaus.
        /// The same list instance is handed to PopupSelectpottableau and to Savepot, and
        /// DropDataGridpotToRemove searches it for matches outside the listed tableau.
        /// </summary>
        public List<pottableauBean> Selectedpottableaux { get; set; }

        /// <summary>
        /// Filled in ShowPopuppottableau just before the popup opens. It holds the same bean
        /// objects the list held at that moment and is compared afterwards, by ID and colour, with
        /// the list the popup leaves.
        /// </summary>
        public List<pottableauBean> OldSelectedpottableaux { get; set; }

        /// <summary>
        /// Lines removed by RemoveDataGridpot. Save passes them to Savepot and empties the list
        /// only when the save succeeds, so after a failed save they are sent again on the next
        /// attempt.
        /// </summary>
        private List<potLigneBean> deletedpotLigneBean { get; set; }

        private ObservableCollection<ComboBoxItem> CbIntervalleItemsSource { get; set; }
        private ObservableCollection<ComboBoxItem> CbtableaupotItemsSource { get; set; }
        /// <summary>
        /// All matches of the tableau selected in Cbtableau, minus those used by pots in the same
        /// network group. DataGridtableaupartie shows this list when the show-all box is ticked.
        /// </summary>
        private ObservableCollection<pottableaupartieBean> dgPartieItemsSource { get; set; }
        /// <summary>
        /// The same bean objects as dgPartieItemsSource, minus those already in a pot cell. It is
        /// shown when the box is unticked and receives a single placeholder row with ID 0 whenever
        /// it would otherwise be empty.
        /// </summary>
        private ObservableCollection<pottableaupartieBean> dgNoPartieItemsSource { get; set; }
        private ObservableCollection<pottableaupartieBean> TabpartieSurLepot { get; set; }
        /// <summary>
        /// One potLigneBean per time slot, in grid order. Each line's Cells list is indexed by
        /// table number minus one, which is what the Cells[i] column bindings and the drop handlers
        /// rely on.
        /// </summary>
        private ObservableCollection<potLigneBean> dgPotItemsSource { get; set; }

        /// <summary>
        /// Null both when no pot is bound and when the pot has not been saved yet (POT_ID 0).
        /// </summary>
        public long? CurrentPotId => pot == null || pot.POT_ID == 0 ? null : (long?)pot.POT_ID;

        // --- Flag POT généré : Datagrid entièrement chargé ---
        public bool IsPotGenerated
        {
            get => (bool)GetValue(IsPotGeneratedProperty);
            set => SetValue(IsPotGeneratedProperty, value);
        }

        /// <summary>
        /// Defaults to false. Only UpdatePotGeneratedState writes it, after any change to the pot
        /// grid's collection.
        /// </summary>
        public static readonly DependencyProperty IsPotGeneratedProperty =
            DependencyProperty.Register(nameof(IsPotGenerated), typeof(bool), typeof(FichepotForm), new PropertyMetadata(false));

        /// <summary>
        /// The pot counts as generated once the grid holds at least one line, and BdPotNotGenerated
        /// is visible exactly when it does not. FillComponents calls this on every
        /// CollectionChanged of dgPotItemsSource, so Clear, Add, Remove and the timer's item
        /// replacement all refresh it.
        /// </summary>
        private void UpdatePotGeneratedState()
        {
            IsPotGenerated = dgPotItemsSource != null && dgPotItemsSource.Count > 0;
            BdPotNotGenerated.Visibility = IsPotGenerated ? Visibility.Collapsed : Visibility.Visible;
        }
        // --- Fin flag.

        private List<DataGridLabelColumn> ListColumnSup { get; set; }
        /// <summary>
        /// Grid where the last drag started, set by both MouseMove handlers.
        /// DataGridpot_DragLeaveDrop compares it with the drop target to tell a move, a removal and
        /// a placement apart.
        /// </summary>
        private DataGrid DragFrom { get; set; }
        private potCelluleBean DragCell { get; set; }

        private int Currentepreuve;
        /// <summary>
        /// Last line that was current in DataGridpot. DataGridpot_CurrentCellChanged uses it to
        /// make a line current again after the grid loses its current item.
        /// </summary>
        private potLigneBean lastCurrentpotLigne;

        /// <summary>
        /// Set by Generatepot when the grid is rebuilt from scratch and passed to Savepot. Opened
        /// and a successful Save clear it.
        /// </summary>
        private bool isNewpot { get; set; }
        private bool needSavetableaupot { get; set; }
        /// <summary>
        /// Mirrors the show-all check box. ShowAllpartie writes it, and every refill of the match
        /// lists reuses it to choose which list the grid shows.
        /// </summary>
        private bool isShowAllpartieChecked { get; set; }

        public bool activeMessage { get; set; }

        // Place de la cellule pot à la prise de main de la ligne pourqu'si on annule le drag&drop pour une cellule déjà prise,
        // on remet reprend la table initial
        private int oldPlaceTable { get; set; }
        private int oldPlaceCreneau { get; set; }
        private long oldPlaceId { get; set; }
        /// <summary>
        /// Guard for Cbepreuve_SelectionChanged. It is false for exactly one re-entrant call: the
        /// one raised when that handler puts the previous event type back.
        /// </summary>
        private bool handleSelection = true;
        /// <summary>
        /// Created once by DataGridpot_Loaded and stopped when the grid unloads.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;

        public FichepotForm()
        {
            InitializeComponent();
        }

        public string GetTitle()
        {
            if (BeanKey.IsNew) return Properties.MiteroRes.Creation_pot;
            else return Properties.MiteroRes.Modification_pot + " " + pot.POT_LB;
        }

        /// <summary>
        /// With no key, a new pot dated today is created; otherwise the pot is loaded by
        /// BeanKey.ID. The steps after the branch depend on pot being set, because FillComponents
        /// reads pot.pot_tableaus and the pot's table and slot settings. DataContext is assigned
        /// last, after the lists and columns exist.
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            if (beanKey == null)
            {
                BeanKey = new BeanKey { IsNew = true, BeanType = EnumBeanType.pot };
                pot = new pot();
                pot.POT_DT = DateTime.Today;
            }
            else
            {
                BeanKey = beanKey;
                if (BeanKey != null)
                {
                    WorkDone<pot> _workDone = potService.GetpotById(DbContext, BeanKey.ID);
                    if (_workDone.IsOk)
                    {
                        pot = _workDone.Data;
                    }
                    else
                    {
                        // An empty pot dated today is bound after a failed load.
                        pot = new pot();
                        pot.POT_DT = DateTime.Today;
                        MessageBox.Show(_workDone.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        App.Logger.Error(_workDone.ErrorMessage);
                    }
                }
            }
            // A freshly opened form never starts in the regenerated state, even for a new pot.
            // Only Generatepot sets isNewpot.
            isNewpot = false;
            FillComponents();
            ManageContent();

            BindEventsEntity(pot);
            DataContext = pot;
        }

        /// <summary>
        /// The event type handler is attached here rather than in Opened, so its prompt cannot fire
        /// before Shown is called.
        /// </summary>
        public void Shown()
        {
            Cbepreuve.SelectionChanged += Cbepreuve_SelectionChanged;
        }

        /// <summary>
        /// Returns true to let the document close. With pending changes, Yes validates and saves
        /// and keeps the document open on either failure, No closes without saving, and Cancel
        /// keeps it open. Reaching the end clears IsModified, so HasPendingChanges and the
        /// save-button colour stop reporting changes.
        /// </summary>
        public bool OnClosing()
        {   
            if (HasPendingChanges())
            {
                var _MessageBoxResult = MessageBox.Show(Properties.MiteroRes.Form_Modified, Properties.MiteroRes.MessageBox_Title,
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (_MessageBoxResult)
                {
                    case MessageBoxResult.Yes:
                        var _workDoneNoData1 = IsValid();
                        if (_workDoneNoData1.IsOk)
                        {
                            var _workDoneNoData2 = Save();
                            if (!_workDoneNoData2.IsOk)
                            {
                                MessageBox.Show(_workDoneNoData2.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error,
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(_workDoneNoData1.ErrorMessage, Properties.MiteroRes.MessageBox_Title,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                        break;
                    case MessageBoxResult.Cancel:
                        return false;
                }
            }
            BeanKey.IsModified = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            return BeanKey.IsModified == true;
        }

        /// <summary>
        /// Checks every required field rather than stopping at the first failure, so one message
        /// lists them all. Each failure appends a newline and its text, and the result is the
        /// title, a newline, then that string. Two failures give the title, an empty line, then the
        /// two messages on separate lines. Unlike IspotValid, it also checks the label, date and
        /// event type, and it does not compare displayed with mounted tables.
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            bool _isValid = true;
            string _errorMessage = "";
            string _titleErrorMessage = "";

            // IsNullOrWhiteSpace treats a label made only of spaces as missing.
            if (string.IsNullOrWhiteSpace(pot.POT_LB))
            {
                _isValid = false;
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_pot_Lb;
            }

            // A date earlier than Constant.MIN_DATETIME counts as missing, the same as a null one.
            if (pot.POT_DT == null || pot.POT_DT < Constant.MIN_DATETIME)
            {
                _isValid = false;
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_pot_Date_Empty;
            }

            if (string.IsNullOrWhiteSpace(TbNbTableMontepot.Text))
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_nb_table_mont;
                _isValid = false;
            }
            // SelectedValue is null while nothing is chosen, so an interval, hour or minute that
            // was never picked fails here.
            if (CbIntervalle.SelectedValue == null)
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_intervalle;
                _isValid = false;
            }
            if (CbHeure.SelectedValue == null || CbMinute.SelectedValue == null)
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_debut_pot;
                _isValid = false;
            }
            if (string.IsNullOrWhiteSpace(TbNbHorraire.Text))
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_horraire;
                _isValid = false;
            }
            if (string.IsNullOrWhiteSpace(TbTableAffiche.Text))
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_nb_table_affiche;
                _isValid = false;
            }

            if (pot.POT_EPRV_FG == null)
            {
                _isValid = false;
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_type_epreuve;
            }

            if (_isValid)
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                _titleErrorMessage = _titleErrorMessage + Properties.MiteroRes.Error_champ_empty;
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR,_titleErrorMessage + "\n" + _errorMessage);
            }

        }

        /// <summary>
        /// Reloads everything after refreshing DbContext. The work is queued at Background
        /// priority, so it runs after pending input and layout, under a wait cursor. Each tableau's
        /// cached TabpartieList is dropped first. The match lists are then rebuilt, the pot grid is
        /// reloaded against them, and finally the list is narrowed to the tableau selected in
        /// Cbtableau.
        /// </summary>
        public void Refresh()
        {
            ContextManager.RefreshContext(DbContext);
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                using (new OverrideCursor(Cursors.Wait))
                {
                    foreach (var item in Selectedpottableaux)
                    {
                        item.TabpartieList = null;
                    }
                    FillDataGridtableaupartie();
                    FillDataGridpot();

                    // The same block appears in FillComponents, ShowPopuppottableau, Generatepot,
                    // DropDataGridpotToRemove and Cbtableau_SelectionChanged. It reads the
                    // selected combo item, wraps its Tag bean in a one-item list (or uses null
                    // when there is no Tag) and refills the match lists for it. With no selected
                    // item, only dgPartieItemsSource is emptied and the unplaced list keeps its
                    // last contents.
                    ComboBoxItem _selectedItem = (ComboBoxItem)Cbtableau.SelectedItem;
                    List<pottableauBean> selectedpottableaubean = null;
                    dgPartieItemsSource.Clear();
                    if (_selectedItem != null)
                    {
                        if (_selectedItem.Tag != null)
                        {
                            selectedpottableaubean = new List<pottableauBean>();
                            selectedpottableaubean.Add((pottableauBean)_selectedItem.Tag);
                        }
                        FillDataGridtableaupartie(selectedpottableaubean);
                    }
                    // Items.Refresh makes both grids re-read their items after the in-place
                    // reloads above.
                    DataGridtableaupartie.Items.Refresh();
                    DataGridpot.Items.Refresh();
                }
            }));
        }

        /// <summary>
        /// Builds all view state for the current pot and must run after pot is assigned. New
        /// collections are created and bound on each call, so any earlier collection is replaced
        /// along with the CollectionChanged handler attached to it. The match lists are filled
        /// before the pot grid because FillDataGridpot passes dgPartieItemsSource to the service.
        /// </summary>
        public void FillComponents()
        {
            ListColumnSup = new List<DataGridLabelColumn>();
            dgPotItemsSource = new ObservableCollection<potLigneBean>();
            CbtableaupotItemsSource = new ObservableCollection<ComboBoxItem>();
            dgPartieItemsSource = new ObservableCollection<pottableaupartieBean>();
            dgNoPartieItemsSource = new ObservableCollection<pottableaupartieBean>();
            deletedpotLigneBean = new List<potLigneBean>();
            Cbtableau.ItemsSource = CbtableaupotItemsSource;
            DataGridtableaupartie.ItemsSource = dgPartieItemsSource;
            DataGridpot.ItemsSource = dgPotItemsSource;
            dgPotItemsSource.CollectionChanged += (s, args) =>
            {
                UpdatePotGeneratedState();
            };
            UpdatePotGeneratedState();

            CbAffparties.IsChecked = false;
            isShowAllpartieChecked = false;

            activeMessage = false;

            Selectedpottableaux = new List<pottableauBean>();
            // Only the tableau ID, pot ID, colour and division label are copied. divisionLibelle
            // follows tableau.tour.division, so those navigations must be loaded on each
            // pot_tableau.
            foreach (pot_tableau _pot_tableau in pot.pot_tableaus)
            {
                pottableauBean _pottableaubean = new pottableauBean();
                _pottableaubean.ID = _pot_tableau.TAB_ID;
                _pottableaubean.potID = _pot_tableau.POT_ID;
                _pottableaubean.CodeCouleurpottableau = _pot_tableau.POTTAB_CODE_COULEUR;
                _pottableaubean.divisionLibelle = _pot_tableau.tableau.tour.division.DIV_LB;
                Selectedpottableaux.Add(_pottableaubean);
            }

            // The interval choices are plain numbers. CreateDataGridpot, AddDataGridpot and
            // HoraireDepuisDataGridpot use pot.POT_NB_INTERVALLE as the number of minutes between
            // consecutive slots.
            CbIntervalle.Items.Clear();
            CbIntervalle.Items.Add(15);
            CbIntervalle.Items.Add(20);
            CbIntervalle.Items.Add(25);
            CbIntervalle.Items.Add(30);
            CbIntervalle.Items.Add(35);
            CbIntervalle.Items.Add(40);
            CbIntervalle.Items.Add(45);
            CbIntervalle.Items.Add(50);
            CbIntervalle.Items.Add(60);

            CbMinute.Items.Clear();
            CbHeure.Items.Clear();

            // Hours 0 to 23 are displayed with two digits, for example 7 as "07", and Tag holds
            // the plain number.
            var HeureItems = new List<ComboBoxItem>();
            for (int i = 0; i < 24; i++)
            {
                HeureItems.Add(new ComboBoxItem() { Content = i.ToString().PadLeft(2, '0'), Tag = i });
            }
            CbHeure.ItemsSource = HeureItems;

            // Twelve minute entries in steps of five: i from 0 to 11 gives "00", "05" … "55", and
            // Tag holds 0 to 55.
            var MinuteItems = new List<ComboBoxItem>();
            for (int i = 0; i < 12; i++)
            {
                MinuteItems.Add(new ComboBoxItem() { Content = (5 * i).ToString().PadLeft(2, '0'), Tag = 5 * i });
            }
            CbMinute.ItemsSource = MinuteItems;

            // Two event types, each carrying its Constant flag in Tag.
            var epreuveItems = new List<ComboBoxItem>();
            epreuveItems.Add(new ComboBoxItem() { Content = Properties.MiteroRes.Criterium, Tag = Constant.FG_epreuve_CRITERIUM });
            epreuveItems.Add(new ComboBoxItem() { Content = Properties.MiteroRes.Autre, Tag = Constant.FG_epreuve_NON_CRITERIUM });
            Cbepreuve.ItemsSource = epreuveItems;

            FillCbtableaux();
            FillDataGridtableaupartie();

            //--- Rempli le datagrid depuis le pot

            GenerateColumnDataGridpot();
            FillDataGridpot();

            // Second fill, now that the pot grid is loaded. The first fill ran against an empty
            // grid, so only this one can take matches already sitting in cells out of the unplaced
            // list.
            FillCbtableaux();
            FillDataGridtableaupartie();

            ComboBoxItem _selectedItem = (ComboBoxItem)Cbtableau.SelectedItem;
            List<pottableauBean> _selectedpottableaubean = null;
            dgPartieItemsSource.Clear();
            if (_selectedItem != null)
            {
                if (_selectedItem.Tag != null)
                {
                    _selectedpottableaubean = new List<pottableauBean>();
                    _selectedpottableaubean.Add((pottableauBean)_selectedItem.Tag);
                }
                FillDataGridtableaupartie(_selectedpottableaubean);
            }
        }

        public void ManageContent()
        {
           
        }

        public void Print()
        {
            // The popup receives the pot and the line collection itself, and it is shown modally
            // over the main window.
            var popup = new PopupPrintpot(pot);
            popup.SetData(dgPotItemsSource);
            popup.Owner = Application.Current.MainWindow;
            popup.ShowDialog();
        }

        /// <summary>
        /// From every selected tableau, only matches that are Modified and have Table 0 (matches
        /// taken out of the grid) are gathered. Lines are filtered to Modified ones, so a cell
        /// change travels to Savepot through that argument only when its line is flagged as well. A
        /// wait cursor is shown on the main window around the call.
        /// </summary>
        public WorkDoneNoData Save()
        {

            /************************
             * Recupere la liste des pottableauBean modifiés
             * Sauve le pot et les lignes et cellules du pot concernées
             * Supprime les lignes de pot supprimé
             ************************/

            WorkDoneNoData _work;
            List<pottableaupartieBean> dgChangedpartieList = new List<pottableaupartieBean>();
            foreach (pottableauBean potTab in Selectedpottableaux)
            {
                // TabpartieList of each selected tableau must be non-null here, because Where is
                // called on it directly.
                var tmpListPartie = potTab.TabpartieList.Where(pottableaupartiebean => pottableaupartiebean.BeanState == BeanState.Modified && pottableaupartiebean.Table == 0).ToList();
                dgChangedpartieList.AddRange(tmpListPartie);
            }

            Application.Current.MainWindow.Cursor = Cursors.Wait;
            _work = potService.Savepot(DbContext, pot, dgPotItemsSource.Where(ligne => ligne.BeanState == BeanState.Modified), deletedpotLigneBean, dgChangedpartieList,
                listIdCell, listIdLigne, isNewpot, Selectedpottableaux);
            WorkDoneNoData result;
            if (_work.IsOk)
            {
                result = WorkDoneNoData.OK;
                deletedpotLigneBean.Clear();
            }
            else
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, _work.ErrorMessage);
                App.Logger.Error(_work.ErrorMessage);
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            // The modified flag and isNewpot are cleared only after a successful save.
            if (_work.IsOk)
            {
                // On failure, IsModified stays true and the save button stays red, so closing the
                // form prompts again.
                BeanKey.IsModified = false;
                isNewpot = false;
            }
            return result;
        }

        #region Gestion Object DataGrid
        /********************************************************
         * Liste des tableaux trié par division
         ********************************************************/
        public void ShowPopuppottableau()
        {

            // The popup is refused until the table counts, interval, start time and slot count
            // pass IspotValid. The popup edits Selectedpottableaux in place. After OK, the combo,
            // both match lists and the shown list are rebuilt, and cell colours then follow any
            // tableau whose colour differs between the earlier list and the current one.
            WorkDoneNoData _resultIsValid = IspotValid();

            if (_resultIsValid.IsOk == false)
            {
                MessageBox.Show(_resultIsValid.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Copies references, not beans, so the snapshot records which bean objects were in the
            // list before the popup opened.
            OldSelectedpottableaux = new List<pottableauBean>();
            foreach (pottableauBean tableaubean in Selectedpottableaux)
            {
                OldSelectedpottableaux.Add(tableaubean);
            }

            var popup = new PopupSelectpottableau
            {
                pot = pot,
                Selectedpottableaux = Selectedpottableaux,
                DbContext = DbContext,
            };
            popup.Opened(BeanKey);
            popup.Owner = Application.Current.MainWindow;
            popup.ShowDialog();
            if (popup.DialogResult ?? false)
            {
                CbtableaupotItemsSource.Clear();
                FillCbtableaux();

               
                FillDataGridtableaupartie();
               
                ComboBoxItem _selectedItem = (ComboBoxItem)Cbtableau.SelectedItem;
                List<pottableauBean> bean = null;
                dgPartieItemsSource.Clear();
                if (_selectedItem != null)
                {
                    if (_selectedItem.Tag != null)
                    {
                        bean = new List<pottableauBean>();
                        bean.Add((pottableauBean)_selectedItem.Tag);
                    }
                    FillDataGridtableaupartie(bean);
                }
                ShowAllpartie(isShowAllpartieChecked);

                // si la couleur a été modifiée dans le popup, il faut met à jour la couleur dans les cellules du pot attribuées à cette partie 
                foreach (pottableauBean oldBean in OldSelectedpottableaux)
                {
                    foreach (pottableauBean newBean in Selectedpottableaux)
                    {
                        // Beans are matched by tableau ID. If the tableau with ID 12 changes
                        // colour, every cell whose match ID appears in that tableau's
                        // TabpartieList takes the new colour. Both the cell and its line are
                        // marked Modified, so the line passes Save's line filter.
                        if (oldBean.ID == newBean.ID && oldBean.CodeCouleurpottableau != newBean.CodeCouleurpottableau)
                        {
                            // Liste des ID de pottableaupartie du pottableau en cours
                            List<long> idTabPartieList = newBean.TabpartieList.Select(x => x.ID).ToList();

                            foreach (potLigneBean ligneBean in dgPotItemsSource)
                            {
                                foreach (potCelluleBean celluleBean in ligneBean.Cells)
                                {
                                    // Si la cellulle en cours est associé à une partie du pottableau
                                    if (celluleBean.potTabpartieBean != null)
                                    {
                                        if (idTabPartieList.Contains((long)celluleBean.potTabpartieBean.ID))
                                        {
                                            // Mise à jour de la couleur
                                            celluleBean.CodeCellCouleur = newBean.CodeCouleurpottableau;
                                            celluleBean.BeanState = BeanState.Modified;
                                            ligneBean.BeanState = BeanState.Modified;
                                            
                                        }
                                    }
                                }
                            }
                        }
                    }
                }



            }
        }
        #endregion

        #region "-- Gestion des action sur la fenetre --"
        private void CbAffparties_Checked(object sender, RoutedEventArgs e)
        {
            ShowAllpartie(true);
            e.Handled = true;
        }

        private void CbAffparties_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowAllpartie(false);
            e.Handled = true;
        }

        /// <summary>
        /// Switches DataGridtableaupartie between the full list and the unplaced list and updates
        /// the counter. In the unplaced case, the counter is read before the placeholder is added,
        /// so an empty list shows 0 while the grid still has one blank row with ID 0.
        /// FillDataGridpotWithtableaupartie ignores that row by its ID, and DropDataGridpotToRemove
        /// removes it before adding a real match.
        /// </summary>
        public void ShowAllpartie(bool isChecked)
        {
            if (isChecked == true)
            {
                DataGridtableaupartie.ItemsSource = dgPartieItemsSource;
                LbNbtableau.Content = dgPartieItemsSource.Count();
            }
            else
            {
                DataGridtableaupartie.ItemsSource = dgNoPartieItemsSource;
                LbNbtableau.Content = dgNoPartieItemsSource.Count();
                if (dgNoPartieItemsSource.Count() == 0)
                {
                    dgNoPartieItemsSource.Add(new pottableaupartieBean { Lbpartie = "", Table = 0, Creneau = 0, ID = 0 });
                }
            }
            isShowAllpartieChecked = isChecked;
        }

        /********************************************************
         * Planning du pot 
         ***
         ********************************************************/
        public WorkDoneNoData IspotValid()
        {
            bool _isValid = true;
            string _errorMessage = "";
            string _titleErrorMessage = "";
            if (string.IsNullOrWhiteSpace(TbNbTableMontepot.Text))
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_nb_table_mont;
                _isValid = false;
            }
            if (CbIntervalle.SelectedValue == null)
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_intervalle;
                _isValid = false;
            }
            if (CbHeure.SelectedValue == null || CbMinute.SelectedValue == null)
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_debut_pot;
                _isValid = false;
            }
            if (string.IsNullOrWhiteSpace(TbNbHorraire.Text))
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_horraire;
                _isValid = false;
            }
            if (string.IsNullOrWhiteSpace(TbTableAffiche.Text))
            {
                _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_nb_table_affiche;
                _isValid = false;
            }

            if (TbTableAffiche != null && TbNbTableMontepot != null)
            {
                int nbTableAffiche;
                int nbTableMonte;
                if (int.TryParse(TbTableAffiche.Text, out nbTableAffiche) && int.TryParse(TbNbTableMontepot.Text, out nbTableMonte) && nbTableAffiche > nbTableMonte)
                {
                    _errorMessage = _errorMessage + "\n" + Properties.MiteroRes.Error_Table_Affiche_nombre;
                    _isValid = false;
                }
            }

            if (_isValid)
            {
                return WorkDoneNoData.OK;
            }
            else
            {
                _titleErrorMessage = _titleErrorMessage + Properties.MiteroRes.Error_champ_empty;
                return WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, _titleErrorMessage + "\n" + _errorMessage);
            }

        }

        /// <summary>
        /// Passing true skips the confirmation. Passing false asks only when pot.ligne_pots already
        /// has lines. Regeneration stores the ids of those lines and cells in listIdLigne and
        /// listIdCell and sets isNewpot, so Save receives both. It then empties the grid, recreates
        /// the lines from the pot's slot settings, rebuilds the table columns, and strips every
        /// listed match of its table, slot and cell link. Declining still refills the match list
        /// for the selected tableau.
        /// </summary>
        public void Generatepot(bool generatepot)
        {

            WorkDoneNoData _resultIsValid = IspotValid();

            if (_resultIsValid.IsOk == false)
            {
                MessageBox.Show(_resultIsValid.ErrorMessage, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (generatepot == false)
            {
                if (pot.ligne_pots.Count > 0)
                {
                    generatepot = MessageBox.Show(Properties.MiteroRes.btn_generer_pot, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No ? false : true;
                }
                else
                {
                    generatepot = true;
                }

            }

            if (generatepot)
            {
                isNewpot = true;
                Application.Current.MainWindow.Cursor = Cursors.Wait;
                listIdLigne = new List<long>();
                listIdCell = new List<long>();
                foreach (ligne_pot _lignepot in pot.ligne_pots)
                {
                    listIdLigne.Add(_lignepot.LIGNE_POT_ID);
                    foreach (cellule_pot _cellpot in _lignepot.cellule_pots)
                    {
                        listIdCell.Add(_cellpot.CELLULE_ID);
                    }
                }
                dgPotItemsSource.Clear();
                DataGridpot.ItemsSource = dgPotItemsSource;

                // CreateDataGridpot removes the columns recorded in ListColumnSup before
                // GenerateColumnDataGridpot clears that list and adds new ones. This order leaves
                // exactly one set of table columns.
                CreateDataGridpot();
                GenerateColumnDataGridpot();

                Cbtableau.SelectedIndex = 0;

                foreach (var item in dgPartieItemsSource)
                {
                    item.Creneau = 0;
                    item.Table = 0;
                    item.potCelluleBean = null;
                }
                FillDataGridtableaupartie();
                // The first column's width is forced to 80 after the rebuild, and MyTimer_Tick
                // keeps applying the same value.
                DataGridpot.Columns[0].Width = 80;

                Application.Current.MainWindow.Cursor = Cursors.Arrow;

            }
            ComboBoxItem _selectedItem = (ComboBoxItem)Cbtableau.SelectedItem;
            List<pottableauBean> _selectedpottableaubean = null;
            dgPartieItemsSource.Clear();
            if (_selectedItem != null)
            {
                if (_selectedItem.Tag != null)
                {
                    _selectedpottableaubean = new List<pottableauBean>();
                    _selectedpottableaubean.Add((pottableauBean)_selectedItem.Tag);
                }
                FillDataGridtableaupartie(_selectedpottableaubean);
            }
        }
        /********************************************************
         * Genratecolumns 
         ********************************************************/
        public void GenerateColumnDataGridpot()
        {
            ListColumnSup.Clear();

            for (int i = 0; i < pot.POT_NB_TABLE; i++)
            {
                DataGridLabelColumn _column = new DataGridLabelColumn();
                _column.MinWidth = 100;
                _column.SetValue(NameProperty, "Header_" + (i + 1).ToString());
                _column.Header = Properties.MiteroRes.Table + " " + (i + 1).ToString();
                // Each column gets its own Style based on the application's DataGridCell style, so
                // the setters added below bind only that column's Cells[i].
                _column.CellStyle = new Style(typeof(DataGridCell), TryFindResource(typeof(DataGridCell)) as Style);
                _column.ElementStyle = TryFindResource("Mitero.CellText") as Style;
                Binding binding = new Binding();
                binding.Path = new PropertyPath("Cells[" + i.ToString() + "].Lbpartie");
                binding.NotifyOnSourceUpdated = true;
                _column.Binding = binding;

                // The cell's colour string becomes its background brush, and the foreground is
                // chosen from the same string to contrast with it.
                Binding myBinding = new Binding();
                myBinding.Path = new PropertyPath("Cells[" + i.ToString() + "].CodeCellCouleur");
                myBinding.NotifyOnSourceUpdated = true;
                myBinding.Converter = new StringToBrushConverter();
                Setter _setter = new Setter
                {
                    Property = Control.BackgroundProperty,
                    Value = myBinding
                };
                _column.CellStyle.Setters.Add(_setter);

                // adapte la couleur sélectionné avec la couleur du pot
                Binding fgBinding = new Binding();
                fgBinding.Path = new PropertyPath("Cells[" + i.ToString() + "].CodeCellCouleur");
                fgBinding.Converter = new UI.Converter.ContrastForegroundConverter();
                _column.CellStyle.Setters.Add(new Setter(Control.ForegroundProperty, fgBinding));

                // Cells that TextBox_LostFocus disables (index at or beyond the line's Mont)
                // render as disabled.
                Binding _isEnable = new Binding();
                _isEnable.Path = new PropertyPath("Cells[" + i.ToString() + "].IsEnabled");
                _isEnable.NotifyOnSourceUpdated = true;
                Setter setter = new Setter
                {
                    Property = Control.IsEnabledProperty,
                    Value = _isEnable
                };
                _column.CellStyle.Setters.Add(setter);

                // Recorded in ListColumnSup so that CreateDataGridpot can remove exactly these
                // columns and keep the fixed ones.
                ListColumnSup.Add(_column);
                DataGridpot.Columns.Add(_column);
            }
        }

        /// <summary>
        /// Parses an "HH:mm" label as a TimeSpan, adds the interval in minutes and formats hours
        /// and minutes again, so ("09:45", 30) gives "10:15". The hh specifier is the hours
        /// component only, so crossing midnight wraps: ("23:45", 30) gives "00:15". A label that
        /// TimeSpan.Parse rejects throws.
        /// </summary>
        private string getNextCreneau(string creneau, int interval)
        {
            var _creneau = TimeSpan.Parse(creneau);
            _creneau = _creneau.Add(TimeSpan.FromMinutes(interval));
            return _creneau.ToString("hh\\:mm");
        }

        /// <summary>
        /// Rebuilds the lines from the pot's values. The tranche count, table count, hour, minute,
        /// interval and maximum table count must all be set, because .Value throws on null.
        /// POT_HEURE and POT_MINUTE are formatted directly into the first label: 9, 0, interval 30
        /// and 3 slots give 09:00, 09:30 and 10:00. A line the service fails to create is skipped
        /// while the time still advances, so later lines keep their times and NmOrdre has a gap.
        /// The form is marked modified.
        /// </summary>
        public void CreateDataGridpot()
        {
            // efface les colonnes
            foreach (DataGridLabelColumn _column in ListColumnSup)
            {
                DataGridpot.Columns.Remove(_column);
            }

            int nbTranche1 = pot.POT_NB_TRANCHE.Value;

            int nbTable = pot.POT_NB_TABLE.Value;

            int _CbHeureSelectedIndex = pot.POT_HEURE.Value;

            int _CbMinSelectedIndex = pot.POT_MINUTE.Value;

            int _CbIntervalleSelectedValue = pot.POT_NB_INTERVALLE.Value;

            //regenere les lignes
            

            string _creneau = string.Format("{0:00}:{1:00}", _CbHeureSelectedIndex, _CbMinSelectedIndex);
            for (int i = 1; i <= nbTranche1; i++)
            {
                // NmOrdre runs from 1, matching the slot numbers users type and the bounds checked
                // in FillDataGridpotWithtableaupartie.
                WorkDone<potLigneBean> _result = potService.CreateLigne(DbContext, pot.POT_ID, i, _creneau, nbTable, pot.POT_NB_TABLE_MAX.Value);
                if (_result.IsOk)
                {
                    dgPotItemsSource.Add(_result.Data);
                }
                _creneau = getNextCreneau(_creneau,_CbIntervalleSelectedValue);
            }
            BeanKey.IsModified = true;
        }

        /// <summary>
        /// Creates one combo item per selected tableau. Its content is the division label and its
        /// Tag is the bean itself, which the selection handlers cast back. A colour string is
        /// converted with the WPF Brush type converter, which accepts named colours and #-hex forms
        /// and throws on anything else. A null colour keeps the default background. The first item
        /// is selected at the end.
        /// </summary>
        public void FillCbtableaux()
        {
            CbtableaupotItemsSource.Clear();
            if (Selectedpottableaux != null)
            {
                foreach (pottableauBean _pottableaubean in Selectedpottableaux)
                {
                    string couleur = _pottableaubean.CodeCouleurpottableau;
                    Brush backgroundBrush = null;

                    if (couleur != null)
                    {
                        Brush brush = (Brush)System.ComponentModel.TypeDescriptor.GetConverter(typeof(Brush)).ConvertFrom(couleur);
                        backgroundBrush = brush;
                    }
                    CbtableaupotItemsSource.Add(new ComboBoxItem
                    {
                        Background = backgroundBrush,
                        Foreground = UI.Converter.ContrastForegroundConverter.GetForeground(couleur),
                        Content = _pottableaubean.divisionLibelle,
                        Tag = _pottableaubean
                    });
                }
            }
            Cbtableau.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces the lines with those the service builds for the pot from the current full match
        /// list. On failure, the grid stays empty and the error is shown and logged.
        /// </summary>
        public void FillDataGridpot()
        {
            dgPotItemsSource.Clear();

            var _workDone = potService.SearchAllCellpot(DbContext, pot, dgPartieItemsSource);
            if (_workDone.IsOk)
            {
                foreach (var item in _workDone.Data)
                {
                    dgPotItemsSource.Add(item);
                }
            }
            else
            {
                MessageBox.Show(_workDone.ErrorMessage,
                    Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(_workDone.ErrorMessage);
            }
        }

        public void AddDataGridpot()
        {
            if (dgPotItemsSource.Any() == false)
            {
                MessageBox.Show("Générez d'abord le POT avant d'ajouter une tranche horaire.",
                     Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The last line's LigneLb must be an "HH:mm" label, because getNextCreneau parses it.
            var LigneLbLast = dgPotItemsSource.Last().LigneLb;
            var lastcreneau = LigneLbLast;
            string _creneau = getNextCreneau(lastcreneau, pot.POT_NB_INTERVALLE.Value);

            int _lastNmOrdre = dgPotItemsSource.Last().NmOrdre;
            WorkDone<potLigneBean> _work = potService.CreateLigne(DbContext, pot.POT_ID, _lastNmOrdre + 1, _creneau,
                pot.POT_NB_TABLE.Value, pot.POT_NB_TABLE_MAX.Value);
            if (_work.IsOk)
            {
                dgPotItemsSource.Add(_work.Data);
                pot.POT_NB_TRANCHE = pot.POT_NB_TRANCHE + 1;
            }
        }

        /// <summary>
        /// After confirmation, removes the current line from the grid and queues it in
        /// deletedpotLigneBean for Save. The other lines keep their NmOrdre, so slot numbers can
        /// have gaps. FillDataGridpotWithtableaupartie reports a typed slot number that no longer
        /// names a line.
        /// </summary>
        public void RemoveDataGridpot()
        {
            if ((DataGridpot.CurrentItem is potLigneBean) == false)
            {
                MessageBox.Show("Sélectionnez d'abord la tranche horaire à supprimer dans le plan d'occupation des tables.",
                     Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Demander confimation pour suppression ?
            bool confirmDelete = (MessageBox.Show("Êtes-vous sur de vouloir supprimer cette tranche horaire ?",  Properties.MiteroRes.MessageBox_Title,MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);

            if (confirmDelete)
            {
                potLigneBean _potLigneBean = (potLigneBean)DataGridpot.CurrentItem;
                _potLigneBean.BeanState = BeanState.Modified;
                deletedpotLigneBean.Add(_potLigneBean);
                dgPotItemsSource.Remove(_potLigneBean);
                pot.POT_NB_TRANCHE = pot.POT_NB_TRANCHE - 1;
            }
        }

        /// <summary>
        /// After confirmation, rewrites the label of every line below the current one, stepping the
        /// interval from the current line's label. With current "14:00" and interval 20, the next
        /// two lines become "14:20" and "14:40". The position comes from DataGridpot.Items and is
        /// applied to dgPotItemsSource, which assumes the view keeps collection order. Each
        /// rewritten line also passes its new time to its placed matches.
        /// </summary>
        public void HoraireDepuisDataGridpot()
        {
            bool ModifierHorraires = (MessageBox.Show("Êtes-vous sur de vouloir modifier ces tranches horaire ?", Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);

            if (ModifierHorraires)
            {
                potLigneBean _potLigneBean = (potLigneBean)DataGridpot.CurrentItem;
                if (_potLigneBean == null)
                {
                    return;
                }
                string _creneau = _potLigneBean.LigneLb;

                var nextLineIndex = DataGridpot.Items.IndexOf(_potLigneBean)+1;
                for (int i = nextLineIndex; i < dgPotItemsSource.Count; i++)
                {
                    var creneau = getNextCreneau(_creneau, (int)pot.POT_NB_INTERVALLE);
                    dgPotItemsSource[i].LigneLb = creneau;
                    ChangeHeurePotLigneBean(dgPotItemsSource[i], creneau);
                    _creneau = creneau;
                }
                BeanKey.IsModified = true;
            }

        }

        /// <summary>
        /// Reads Global.PotLies as a flat sequence of pairs: a label, then its linked label. When
        /// this pot's label is at an even index, the next entry is the linked pot, and the last
        /// such pair wins. The popup lists "( Aucun )" first, then every other pot returned by an
        /// empty search criterion, and preselects the linked label when one is found.
        /// </summary>
        public void LierPotDataGridpot()
        {
            PopupLierPot popup = new PopupLierPot();
            popup.Owner = Application.Current.MainWindow;
            popup.PotFils.Content = pot.POT_LB;
            potSearchCriterion _Criterion = new potSearchCriterion();

            popup.ListPots.Items.Clear();
            popup.ListPots.Items.Add("( Aucun )");
            popup.ListPots.SelectedIndex = 0;

            string LinkedPot = "";
            for (int i = 0; i < Global.PotLies.Count; i = i + 2)
            {
                if (Global.PotLies[i] == pot.POT_LB)
                {
                    LinkedPot = Global.PotLies[i + 1];
                }
            }


            var newdatas = potService.Searchpot(DbContext, _Criterion).Data;
            foreach (potBean newItem in newdatas)
            {
                if (newItem.potLB != pot.POT_LB)
                {
                    popup.ListPots.Items.Add(newItem.potLB);
                }
            }

            if (LinkedPot != "")
            {
                for (int i = 0; i < popup.ListPots.Items.Count; i++)
                {
                    if (popup.ListPots.Items[i].ToString() == LinkedPot)
                    {
                        popup.ListPots.SelectedIndex = i;
                    }
                }
            }

            popup.ShowDialog();
        }


        /// <summary>
        /// Both lists receive the same bean objects from the service, for the given tableaux, or
        /// for a null list whatever the service returns. Matches whose ID is in any pot cell leave
        /// only the unplaced list. Then, for every pot that shares a network group with this one,
        /// matches whose full label equals a label used in that pot's cells are dropped from both
        /// lists. The method ends by setting the counter and rebinding through ShowAllpartie.
        /// </summary>
        public void FillDataGridtableaupartie(List<pottableauBean> potTabBeanList = null)
        {
            dgPartieItemsSource.Clear();
            dgNoPartieItemsSource.Clear();
            
            WorkDone<IEnumerable<pottableaupartieBean>> _workDone = potService.SearchtableaupartieOfpottableau(DbContext, potTabBeanList, pot, Selectedpottableaux, dgPotItemsSource);
            if (_workDone.IsOk)
            {
                foreach (pottableaupartieBean _potTabPartieBean in _workDone.Data)
                {
                    
                    dgPartieItemsSource.Add(_potTabPartieBean);
                    dgNoPartieItemsSource.Add(_potTabPartieBean);
                }

                // Suppression des parties déjà saisis, dans la liste affichée avec flag
                foreach (var pots in dgPotItemsSource)
                {
                    foreach (potCelluleBean cell in pots.Cells)
                    {
                        // The lookup uses the full list, so only matches of the listed tableaux
                        // leave the unplaced list.
                        var potTabPartieBean = dgPartieItemsSource.FirstOrDefault(p => p.ID == cell.Idtableaupartie);
                        if (potTabPartieBean != null)
                        {
                            dgNoPartieItemsSource.Remove(potTabPartieBean);
                        }
                    }
                }

                // Get Pot in Network
                List<string> listePotEnReseau = new List<string>();
                // Global.NetworkPotLies is a list of label groups. Every group that contains this
                // pot's label contributes all its other labels, so a pot in two groups collects
                // the members of both.
                for (int i = 0; i < Global.NetworkPotLies.Count; i++)
                {
                    if (Global.NetworkPotLies[i].Contains(this.pot.POT_LB))
                    {
                        for (int ii = 0; ii < Global.NetworkPotLies[i].Count; ii++)
                        {
                            if (Global.NetworkPotLies[i][ii] != this.pot.POT_LB)
                            {
                                listePotEnReseau.Add(Global.NetworkPotLies[i][ii]);
                            }
                        }
                    }
                }

                foreach (string nomPot in listePotEnReseau)
                {
                    potSearchCriterion potSearchCriterion = new potSearchCriterion();
                    potSearchCriterion.potLB = nomPot;
                    // The first pot found by label supplies the ID. Data.ToList()[0] throws when
                    // no pot has that label.
                    var idPotEnReseau = potService.Searchpot(DbContext, potSearchCriterion).Data.ToList()[0].ID;

                    var usedCellsForCurrentPot = potService.SearchUsedCells(DbContext, idPotEnReseau).Data;

                    for (int i = 0; i < dgPartieItemsSource.Count; i++)
                    {
                        for (int ii = 0; ii < usedCellsForCurrentPot.Count; ii++)
                        {
                            // After a removal, i-- revisits the index that now holds the next
                            // bean, and setting ii to Count ends the inner loop, so each bean is
                            // removed at most once per pot.
                            if (dgPartieItemsSource[i].LbpartieComplet == usedCellsForCurrentPot[ii].CELL_LB_PARTIE)
                            {
                                dgPartieItemsSource.RemoveAt(i);
                                i--;
                                ii = usedCellsForCurrentPot.Count;
                            }
                        }
                    }

                    for (int i = 0; i < dgNoPartieItemsSource.Count; i++)
                    {
                        for (int ii = 0; ii < usedCellsForCurrentPot.Count; ii++)
                        {
                            if (dgNoPartieItemsSource[i].LbpartieComplet == usedCellsForCurrentPot[ii].CELL_LB_PARTIE)
                            {
                                dgNoPartieItemsSource.RemoveAt(i);
                                i--;
                                ii = usedCellsForCurrentPot.Count;
                            }
                        }
                    }
                }
            }
            LbNbtableau.Content = dgPartieItemsSource.Count();
            ShowAllpartie(isShowAllpartieChecked);
        }

        // Affiche dans le pot, une partie juste mis au Drop 
        private void FillDataGridpotWithtableaupartie(pottableaupartieBean beanTab)
        {
            if (dgPotItemsSource.Any() == false)
            {
                return;
            }
            // The highest NmOrdre bounds the slot number rather than the line count, because
            // removed lines leave gaps.
            int LastCreneau = dgPotItemsSource.Max(p => p.NmOrdre);

            // Check si table renseigné est valide 
            int nbTableAffiche;
            // Si table n'as pas d'entier --> On sort
            if (!int.TryParse(TbTableAffiche.Text, out nbTableAffiche))
            {
                return;
            }


            int oldCell = 0;
            int oldCellCreneau = 0;
            potCelluleBean newCell = new potCelluleBean();
            bool NeedUpdateDataGrid = true;
            bool ShowMessage = true;
            

            // Table ou Crenaeu break condition
            if (1 > beanTab.Table || beanTab.Table > nbTableAffiche || beanTab.Creneau < 1 || beanTab.Creneau > LastCreneau || beanTab.ID == 0)
            {
                return;
            }

            // Contrôle si le N° créneau rentré existe dans le POT
            bool Rep = dgPotItemsSource.Any(p => p.NmOrdre == beanTab.Creneau);

            // Because of those gaps, a slot number within range can still name no line.
            if (!Rep)
            {
                System.Windows.MessageBox.Show("le n° de créneau horaire spécifié a été supprimé du POT ! Veuillez en indiquer une autre", Properties.MiteroRes.MessageBox_Title_Error);
                return;
            }

            // Récupère la ligne de POT demandé
            potLigneBean potLigneBean = new potLigneBean();
            potLigneBean = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == beanTab.Creneau);

            var index = 0;
            // Cells are counted from 1 to match Table, so index == Table selects Cells[Table - 1].
            foreach (potCelluleBean item in potLigneBean.Cells)
            {
                index = index + 1;
                if (index == beanTab.Table)
                {
                    if (item.IsEnabled)
                    {
                        // Occupied enabled cell. The code first finds where this match currently
                        // sits (0 and 0 if nowhere). If that place differs from the target, the
                        // user chooses: Yes sends the occupant back to the unplaced list with 0/0
                        // and cuts its cell link, and No restores the typed values to the match's
                        // current place and stops. If the match already sits in this cell, nothing
                        // is done.
                        if (item.Idtableaupartie != null)
                        {
                            foreach (var _potDatagridLigneBean in dgPotItemsSource)
                            {
                                var _dgpotCellBean = _potDatagridLigneBean.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                                if (_dgpotCellBean != null)
                                {
                                    oldCellCreneau = _potDatagridLigneBean.NmOrdre;
                                    oldCell = _dgpotCellBean.NmTable;
                                }
                            }

                            if (oldCell != beanTab.Table || oldCellCreneau != beanTab.Creneau)
                            {

                                NeedUpdateDataGrid = true;
                                if (System.Windows.MessageBox.Show(Properties.MiteroRes.Error_Table_full, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    var partiequitab = dgPartieItemsSource.FirstOrDefault(p => p.ID == item.Idtableaupartie);
                                    if (partiequitab != null)
                                    {
                                        dgNoPartieItemsSource.Add(partiequitab);
                                        partiequitab.Creneau = 0;
                                        partiequitab.Table = 0;
                                        if (partiequitab.potCelluleBean != null)
                                        {
                                            partiequitab.potCelluleBean.potTabpartieBean = null;
                                        }
                                        partiequitab.potCelluleBean = null;
                                        partiequitab.BeanState = BeanState.Modified;
                                    }
                                }
                                else
                                {
                                    ShowMessage = false;
                                    beanTab.Creneau = oldCellCreneau;
                                    beanTab.Table = oldCell;
                                }
                            }
                            else
                            {
                                ShowMessage = false;
                            }
                        }
                    }
                    else
                    {
                        // Disabled cell, beyond the line's Mont. The match takes back its current
                        // place, or 0/0 when it is in no cell, the user is warned, and nothing
                        // moves.
                        ShowMessage = false;
                        foreach (var _potDatagridLigneBean in dgPotItemsSource)
                        {
                            var _dgpotCellBean = _potDatagridLigneBean.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                            if (_dgpotCellBean != null)
                            {
                                oldCellCreneau = _potDatagridLigneBean.NmOrdre;
                                oldCell = _dgpotCellBean.NmTable;
                            }
                        }
                        if (oldCellCreneau != 0 && oldCell != 0)
                        {
                            beanTab.Table = oldCell;
                            beanTab.Creneau = oldCellCreneau;
                        }
                        else
                        {
                            beanTab.Table = 0;
                            beanTab.Creneau = 0;
                        }
                        MessageBox.Show(Properties.MiteroRes.error_mauvais_drop, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    
                }
            }

            if (ShowMessage == false)
            {
                return;
            }
            // On supprime dans le pot la partie choisie s'il existe (cas ou on la remet dans la liste)
            if (NeedUpdateDataGrid == true)
            {
                // Any other cell still holding this match is emptied. Only cells with a non-zero
                // ID are flagged, together with their lines; new cells are cleared without a flag.
                // Finding the match already at the target stops the method.
                foreach (var _potDatagridLigneBean in dgPotItemsSource)
                {
                    var _dgpotCellBean = _potDatagridLigneBean.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                    if (_dgpotCellBean != null)
                    {
                        if (_dgpotCellBean.NmTable != beanTab.Table || _potDatagridLigneBean.NmOrdre != beanTab.Creneau)
                        {
                            _dgpotCellBean.Lbpartie = null;
                            _dgpotCellBean.CodeCellCouleur = null;
                            _dgpotCellBean.Idtableaupartie = null;
                            _dgpotCellBean.potTabpartieBean = null;
                            if (_dgpotCellBean.ID != 0)
                            {
                                _dgpotCellBean.BeanState = BeanState.Modified;
                                _potDatagridLigneBean.BeanState = BeanState.Modified;
                            }
                        }
                        else
                        {
                            ShowMessage = false;
                        }
                    }
                }
            }

            if (ShowMessage == false)
            {
                return;
            }
            // The cell at Table is filled from the match, and the cell and match are then linked
            // to each other.
            potLigneBean = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == beanTab.Creneau);
            index = 0;
            foreach (potCelluleBean item in potLigneBean.Cells)
            {
                index = index + 1;
                if (index == beanTab.Table)
                {
                    item.Lbpartie = beanTab.LbpartieComplet;
                    item.IdLigne = potLigneBean.ID;
                    item.Idtableaupartie = beanTab.ID;
                    item.CodeCellCouleur = beanTab.CodeCouleur;
                    item.NmTable = beanTab.Table;
                    var tmpPartIequipot = dgPartieItemsSource.FirstOrDefault(p => p.ID == item.Idtableaupartie);
                    if (tmpPartIequipot != null)
                    {
                        // Placing the match takes it out of the unplaced list. The counter is then
                        // refreshed for whichever list is shown, and the ID 0 placeholder is added
                        // when the unplaced list becomes empty.
                        dgNoPartieItemsSource.Remove(tmpPartIequipot);
                        if (isShowAllpartieChecked == true)
                        {
                            LbNbtableau.Content = dgPartieItemsSource.Count();
                        }
                        else
                        {
                            LbNbtableau.Content = dgNoPartieItemsSource.Count();
                            if (dgNoPartieItemsSource.Count() == 0)
                            {
                                dgNoPartieItemsSource.Add(new pottableaupartieBean { Lbpartie = "", Table = 0, Creneau = 0, ID = 0 });
                            }
                        }
                    }
                    // The two-way link lets later moves and evictions reach the cell from the
                    // match and the match from the cell.
                    item.potTabpartieBean = beanTab;
                    beanTab.potCelluleBean = item;

                    // Pour evider les preblème de sauvegarde on met le datagrid et la ligne en modified
                    potLigneBean.BeanState = BeanState.Modified;
                    item.BeanState = BeanState.Modified;
                }
            }
        }

        #endregion
        #region "-- Utils ---"

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested, then its own subtree, and
        /// the first match found in that order is returned; the result is null when there is none.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Returns the cell at a row index and column index of the pot grid, or null when the row
        /// cannot be realised. When the row exists but its cells presenter has not been generated,
        /// the row is scrolled into view with that column and the presenter is searched again.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                // try to get the cell but it may possibly be virtualized
                if (presenter == null)
                {
                    // now try to bring into view and retreive the cell
                    DataGridpot.ScrollIntoView(rowContainer, DataGridpot.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                return presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }
            return null;
        }

        /// <summary>
        /// With virtualization, a row outside the viewport has no container. Layout is updated and
        /// the item scrolled into view before asking again, and the result can still be null. An
        /// index outside Items throws from the indexer.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)DataGridpot.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // may be virtualized, bring into view and try again
                DataGridpot.UpdateLayout();
                DataGridpot.ScrollIntoView(DataGridpot.Items[index]);
                row = (DataGridRow)DataGridpot.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// Same lookup as GetCell, for the match list grid.
        /// </summary>
        public DataGridCell GetCellTableauPartie(int row, int column)
        {
            DataGridRow rowContainer = GetRowTableauPartie(row);

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                // try to get the cell but it may possibly be virtualized
                if (presenter == null)
                {
                    // now try to bring into view and retreive the cell
                    DataGridtableaupartie.ScrollIntoView(rowContainer, DataGridtableaupartie.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                return presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetRow, for the match list grid.
        /// </summary>
        public DataGridRow GetRowTableauPartie(int index)
        {
            DataGridRow row = (DataGridRow)DataGridtableaupartie.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // may be virtualized, bring into view and try again
                DataGridtableaupartie.UpdateLayout();
                DataGridtableaupartie.ScrollIntoView(DataGridtableaupartie.Items[index]);
                row = (DataGridRow)DataGridtableaupartie.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }
        #endregion

        #region "-- A T T A C H E D             C A L L B A C K ---"

        /// <summary>
        /// Saves only after IsValid passes. Validation failures show as a warning and save failures
        /// as an error, and Handled is set only on the valid path.
        /// </summary>
        private void Enregistrer_Click(object sender, RoutedEventArgs e)
        {
            WorkDoneNoData _result = IsValid();
            if (_result.IsOk)
            {
                WorkDoneNoData _resultB = Save();
                if (_resultB.IsOk == false)
                {
                    MessageBox.Show(_resultB.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                e.Handled = true;
            }
            else
            {
                MessageBox.Show(_result.ErrorMessage, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// Places a match dragged from the list into the pot cell it was dropped on. The table
        /// number is the word after the first space of the column header, so "Table 3" gives 3, and
        /// the header must keep the form GenerateColumnDataGridpot builds. The dragged bean is
        /// looked up by ID in the full list, and one not found there, such as the placeholder, is
        /// ignored. Conflicts are handled as in FillDataGridpotWithtableaupartie, then the match
        /// gets the target's table and slot, and focus returns to the list.
        /// </summary>
        private void DropDataGridtableaupartieTopot(pottableaupartieBean dragItem, DataGrid dataGrid, DataGridRow dropRow, DataGridCell dropCell)
        {


            if (dropRow != null && dropCell != null)
            {
                bool NeedUpdateDataGrid = true;
                bool ShowMessage = true;
                int NoColonne = 0;
                potLigneBean potLigneBean = (potLigneBean)dropRow.DataContext;
                int targetCell = int.Parse(dropCell.Column.Header.ToString().Split(' ')[1]);
                NoColonne = targetCell;
                potCelluleBean potCelluleBean = potLigneBean.Cells[targetCell - 1];
                pottableaupartieBean beanTab = dgPartieItemsSource.FirstOrDefault(p => p.ID == dragItem.ID);
                // Position of the list's current row, read before the list changes and used at the
                // end to put focus back near it.
                int index = DataGridtableaupartie.Items.IndexOf(DataGridtableaupartie.CurrentItem);
                if (beanTab == null)
                {
                    return;
                }

                int targetCellCreneau = potLigneBean.NmOrdre;
                int ta6 = 0;
                potLigneBean = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == targetCellCreneau);
                ta6 = 0;
                foreach (potCelluleBean item in potLigneBean.Cells)
                {
                    ta6 = ta6 + 1;
                    if (ta6 == targetCell)
                    {
                        if (item.IsEnabled)
                        {
                            if (item.Idtableaupartie != null)
                            {
                                // Occupied target. Yes evicts the occupant to the unplaced list
                                // with 0/0. No gives the match the values held in oldPlaceTable
                                // and oldPlaceCreneau, which only the disabled-target branch below
                                // writes, and stops the drop.
                                if (System.Windows.MessageBox.Show(Properties.MiteroRes.Error_Table_full, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    var partiequitab = dgPartieItemsSource.FirstOrDefault(p => p.ID == item.Idtableaupartie);
                                    if (partiequitab != null)
                                    {
                                        dgNoPartieItemsSource.Add(partiequitab);
                                        partiequitab.Creneau = 0;
                                        partiequitab.Table = 0;
                                        if (partiequitab.potCelluleBean != null)
                                        {
                                            partiequitab.potCelluleBean.potTabpartieBean = null;
                                        }
                                        partiequitab.potCelluleBean = null;
                                        partiequitab.BeanState = BeanState.Modified;
                                    }
                                }
                                else
                                {
                                    ShowMessage = false;
                                    beanTab.Creneau = oldPlaceCreneau;
                                    beanTab.Table = oldPlaceTable;
                                }
                            }
                        }
                        else
                        {
                            // Disabled target. The match's current cell, if any, is recorded in
                            // oldPlaceTable and oldPlaceCreneau. The match's Table and Creneau are
                            // then set from those fields, or to 0/0 when either is 0, and a
                            // warning is shown.
                            ShowMessage = false;
                            foreach (var _potDatagridLigneBean in dgPotItemsSource)
                            {
                                var _dgpotCellBean = _potDatagridLigneBean.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                                if (_dgpotCellBean != null)
                                {
                                    oldPlaceCreneau = _potDatagridLigneBean.NmOrdre;
                                    oldPlaceTable = _dgpotCellBean.NmTable;
                                }
                            }
                            if (oldPlaceCreneau != 0 && oldPlaceTable != 0)
                            {
                                beanTab.Table = oldPlaceTable;
                                beanTab.Creneau = oldPlaceCreneau;
                            }
                            else
                            {
                                beanTab.Table = 0;
                                beanTab.Creneau = 0;
                            }

                            MessageBox.Show(Properties.MiteroRes.error_mauvais_drop, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                }

                if (ShowMessage)
                {
                    if (NeedUpdateDataGrid == true)
                    {
                        // Same clean-up as in the typed path: another cell holding this match is
                        // emptied and flagged only when it has a non-zero ID. Finding the match
                        // already at the target stops the drop.
                        foreach (var _potDatagridLigneBean in dgPotItemsSource)
                        {
                            var _dgpotCellBean = _potDatagridLigneBean.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                            if (_dgpotCellBean != null)
                            {
                                if (_dgpotCellBean.NmTable != targetCell || _potDatagridLigneBean.NmOrdre != targetCellCreneau)
                                {
                                    _dgpotCellBean.Lbpartie = null;
                                    _dgpotCellBean.CodeCellCouleur = null;
                                    _dgpotCellBean.Idtableaupartie = null;
                                    _dgpotCellBean.potTabpartieBean = null;
                                    if (_dgpotCellBean.ID != 0)
                                    {
                                        _dgpotCellBean.BeanState = BeanState.Modified;
                                        _potDatagridLigneBean.BeanState = BeanState.Modified;
                                    }
                                }
                                else
                                {
                                    ShowMessage = false;
                                }
                            }
                        }
                    }
                }

                if (ShowMessage == false)
                {
                    return;
                }

                potLigneBean = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == targetCellCreneau);
                ta6 = 0;
                foreach (potCelluleBean item in potLigneBean.Cells)
                {
                    ta6 = ta6 + 1;
                    if (ta6 == targetCell)
                    {
                        // Table and Creneau are set before the cell copies them, so item.NmTable
                        // equals targetCell.
                        beanTab.Table = targetCell;
                        beanTab.Creneau = targetCellCreneau;
                        item.Lbpartie = beanTab.LbpartieComplet;
                        item.IdLigne = potLigneBean.ID;
                        item.Idtableaupartie = beanTab.ID;
                        item.CodeCellCouleur = beanTab.CodeCouleur;
                        item.NmTable = beanTab.Table;
                        var tmpPartIequipot = dgPartieItemsSource.FirstOrDefault(p => p.ID == item.Idtableaupartie);
                        if (tmpPartIequipot != null)
                        {
                            dgNoPartieItemsSource.Remove(tmpPartIequipot);
                            if (isShowAllpartieChecked == true)
                            {
                                LbNbtableau.Content = dgPartieItemsSource.Count();
                            }
                            else
                            {
                                LbNbtableau.Content = dgNoPartieItemsSource.Count();
                                if (dgNoPartieItemsSource.Count() == 0)
                                {
                                    dgNoPartieItemsSource.Add(new pottableaupartieBean { Lbpartie = "", Table = 0, Creneau = 0, ID = 0 });
                                }
                            }
                        }
                        item.potTabpartieBean = beanTab;
                        beanTab.potCelluleBean = item;

                        // Pour eviter les problème de sauvegarde on met le datagrid et la ligne en modified
                        potLigneBean.BeanState = BeanState.Modified;
                        item.BeanState = BeanState.Modified;

                        try
                        {
                            // Placing the match can shorten the shown list by one. An index equal
                            // to the new count steps back to the last row: row 5 (zero-based) of a
                            // six-row list becomes row 4 once five rows remain. Any exception
                            // while locating and focusing the cell is caught and ignored.
                            if (index == DataGridtableaupartie.Items.Count)
                            {
                                index--;
                            }

                            if (index != -1)
                            {
                                var temp = GetCell(dropRow.GetIndex(), 1);
                                var tempdg = GetCellTableauPartie(index, 0);
                                tempdg.Focus();
                                var dgtb = GetVisualChild<TextBlock>(tempdg);
                                dgtb.Focus();
                                dgtb.Focusable = true;
                                dgtb.Focus();

                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves a match from one pot cell to another within the grid. Both lines are flagged
        /// first, even when the move is then refused. The target table comes from the drop column's
        /// Name, the source table from the grid's current column Name ("Header_4" gives 4), and the
        /// source slot from the dragged line's NmOrdre. Dropping on the source cell does nothing,
        /// and a disabled target only shows a warning.
        /// </summary>
        private void DropDataGridpotTopot(potLigneBean dragItem, DataGrid dataGrid, DataGridRow dropRow, DataGridCell dropCell)
        {
            bool removeFlag = false;
            int NoColonne = 0;
            if (dropRow != null && dropCell != null)
            {
                potLigneBean potLigneBean = (potLigneBean)dropRow.DataContext;
                potLigneBean.BeanState = BeanState.Modified;
                dragItem.BeanState = BeanState.Modified;
                int targetCell = int.Parse(dropCell.Column.GetValue(NameProperty).ToString().Split('_')[1]);
                NoColonne = targetCell;
                potCelluleBean newCell = potLigneBean.Cells[targetCell - 1];
                int targetCellCreneau = potLigneBean.NmOrdre;
                // Holds the source table number parsed from the current column's Name and is
                // copied into oldCellTable below.
                int oldcellCreneau = int.Parse(dataGrid.CurrentColumn.GetValue(NameProperty).ToString().Split('_')[1]);
                NoColonne = targetCell;


                int oldCellCreneau = dragItem.NmOrdre;
                int oldCellTable = oldcellCreneau;

                // No move 
                if (targetCellCreneau == oldCellCreneau && targetCell == oldCellTable)
                {
                    return;
                }

                // Paste in no cell (not in partie range)
                if (newCell.IsEnabled)
                {
                    // Occupied target. Yes evicts the occupant's match back to the unplaced list
                    // with 0/0 and unlinks it. No sets removeFlag, which cancels the move.
                    if (newCell.Idtableaupartie != null)
                    {
                        if (System.Windows.MessageBox.Show(Properties.MiteroRes.Error_Table_full, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // Continue drop
                            removeFlag = false;

                            // Déplace la partie dans la liste des partie non attribué
                            pottableaupartieBean partiquitab = newCell.potTabpartieBean;
                            if (partiquitab != null)
                            {
                                dgNoPartieItemsSource.Add(partiquitab);
                                partiquitab.Creneau = 0;
                                partiquitab.Table = 0;
                                if (partiquitab.potCelluleBean != null)
                                {
                                    partiquitab.potCelluleBean.potTabpartieBean = null;
                                }
                                partiquitab.potCelluleBean = null;
                                partiquitab.BeanState = BeanState.Modified;
                            }
                        }
                        else
                        {
                            removeFlag = true;
                        }
                    }

                    if (removeFlag == false)
                    {
                        // The source cell is found by NmTable, so NmTable must equal the column
                        // number. The move goes ahead only when that cell has both a label and a
                        // colour. Its match loses its old coordinates, the target cell takes the
                        // source's data, and the source is emptied. The source is flagged,
                        // together with its line, only when it has a non-zero ID.
                        potCelluleBean oldCellBean = dragItem.Cells.FirstOrDefault(c => c.NmTable == oldCellTable);
                        if (oldCellBean != null && oldCellBean.Lbpartie != null && oldCellBean.CodeCellCouleur != null)
                        {
                            if (oldCellBean != null && oldCellBean.potTabpartieBean != null)
                            {
                                oldCellBean.potTabpartieBean.Creneau = 0;
                                oldCellBean.potTabpartieBean.Table = 0;
                            }
                            if (newCell == null)
                            {
                                newCell = new potCelluleBean();
                            }
                            newCell.Idtableaupartie = oldCellBean.Idtableaupartie;
                            newCell.IdLigne = potLigneBean.ID;
                            newCell.Lbpartie = oldCellBean.Lbpartie.ToString();
                            newCell.NmTable = targetCell;
                            newCell.CodeCellCouleur = oldCellBean.CodeCellCouleur;
                            newCell.BeanState = BeanState.Modified;

                            if (dragItem != null && dragItem != null)
                            {
                                if (oldCellCreneau != targetCellCreneau || targetCell != oldCellTable)
                                {
                                    oldCellBean.Lbpartie = null;
                                    oldCellBean.CodeCellCouleur = null;
                                    oldCellBean.Idtableaupartie = null;
                                    if (oldCellBean.ID != 0)
                                    {
                                        oldCellBean.BeanState = BeanState.Modified;
                                        var dragpotligneBean = dgPotItemsSource.FirstOrDefault(l => l.ID == oldCellBean.IdLigne);
                                        if (dragpotligneBean != null)
                                        {
                                            dragpotligneBean.BeanState = BeanState.Modified;
                                        }
                                    }
                                }
                            }
                            // Relinks the match objects. The target's previous match, if any,
                            // loses its cell. The moved match points to the target cell, the
                            // source cell points to none, and the match takes the target's slot
                            // and table.
                            var tmpcellnew = newCell;
                            var tmpcelloldb = oldCellBean;
                            var tmpoldpartib = newCell.potTabpartieBean;
                            var tmpnewpartib = newCell.potTabpartieBean = oldCellBean.potTabpartieBean;
                            oldCellBean.potTabpartieBean = null;
                            if (tmpoldpartib != null)
                            {
                                tmpoldpartib.potCelluleBean = null;
                            }
                            if (tmpnewpartib != null)
                            {
                                tmpnewpartib.potCelluleBean = tmpcellnew;
                            }
                            if (newCell.potTabpartieBean != null)
                            {
                                // Creneau is the target row's NmOrdre. Table is the target column.
                                newCell.potTabpartieBean.Creneau = potLigneBean.NmOrdre;
                                newCell.potTabpartieBean.Table = NoColonne;
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(Properties.MiteroRes.error_mauvais_drop, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                // Clears the grid selection whether or not the move took place.
                dataGrid.UnselectAll();
            }
            else
            {
                MessageBox.Show(Properties.MiteroRes.error_mauvais_drop, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Handles a pot cell dragged out of the grid onto another grid, returning its match to the
        /// unplaced list. The source table is read from the current column Name, so Header_2 finds
        /// the cell with NmTable 2. A match of the listed tableau gets 0/0, is flagged, and is
        /// added to the unplaced list after the ID 0 placeholder is dropped. A match found only in
        /// another selected tableau's TabpartieList just gets 0/0 and the flag. The lists are then
        /// refilled for the selected tableau.
        /// </summary>
        private void DropDataGridpotToRemove(potLigneBean dragItem, DataGrid dragForm, int IndexRow)
        {
            string colonneIntitule = "";
            colonneIntitule = dragForm.CurrentColumn.GetValue(NameProperty).ToString();

            string[] prefix = colonneIntitule.Split('_');
            if (string.IsNullOrWhiteSpace(colonneIntitule))
            {
                return;
            }
            int oldCell = int.Parse(prefix[1]);
            potCelluleBean oldCellBean = dragItem.Cells.FirstOrDefault(c => c.NmTable == oldCell);
            if (oldCellBean == null)
            {
                return;
            }

            pottableaupartieBean _pottableaupartiebean = dgPartieItemsSource.FirstOrDefault(p => p.ID == oldCellBean.Idtableaupartie);
            if (_pottableaupartiebean != null)
            {
                _pottableaupartiebean.Creneau = 0;
                _pottableaupartiebean.Table = 0;
                _pottableaupartiebean.BeanState = BeanState.Modified;
                if (dgNoPartieItemsSource.Count == 1 && dgNoPartieItemsSource[0].ID == 0)
                {
                    dgNoPartieItemsSource.RemoveAt(0);
                }
                dgNoPartieItemsSource.Add(_pottableaupartiebean);
                if (isShowAllpartieChecked)
                {
                    LbNbtableau.Content = dgPartieItemsSource.Count();
                }
                else
                {
                    LbNbtableau.Content = dgNoPartieItemsSource.Count();
                }
            }
            else
            {
                pottableauBean _pottableaubean = Selectedpottableaux.FirstOrDefault(pottableau => pottableau.TabpartieList.Any(pottableaupartie => pottableaupartie.ID == oldCellBean.Idtableaupartie));
                if (_pottableaubean != null)
                {
                    var _pottableaupartiebean2 = _pottableaubean.TabpartieList.First(pottableaupartie => pottableaupartie.ID == oldCellBean.Idtableaupartie);
                    _pottableaupartiebean2.Creneau = 0;
                    _pottableaupartiebean2.Table = 0;
                    _pottableaupartiebean2.BeanState = BeanState.Modified;
                }
            }

            oldCellBean.Lbpartie = null;
            oldCellBean.Idtableaupartie = null;
            oldCellBean.CodeCellCouleur = null;
            oldCellBean.potTabpartieBean = null;

            // The emptied cell and its line are flagged, so that Save writes the cell empty.
            oldCellBean.BeanState = BeanState.Modified;
            dragItem.BeanState = BeanState.Modified;

            ComboBoxItem _selectedItem = (ComboBoxItem)Cbtableau.SelectedItem;
            List<pottableauBean> bean = null;
            dgPartieItemsSource.Clear();
            if (_selectedItem != null)
            {
                if (_selectedItem.Tag != null)
                {
                    bean = new List<pottableauBean>();
                    bean.Add((pottableauBean)_selectedItem.Tag);
                }
                FillDataGridtableaupartie(bean);
            }
        }



        /// <summary>
        /// Starts dragging the selected match only while the left button is down and the current
        /// column is the one headed by the Libelle resource. DoDragDrop blocks until the drag ends,
        /// and the form is then marked modified whether or not anything was dropped.
        /// </summary>
        private void DataGridtableaupartie_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DataGrid dataGrid = sender as DataGrid;
                object beanTab = dataGrid.SelectedItem;

                if (beanTab != null)
                {
                    DataGridRow dataGridRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(beanTab);
                    if (dataGridRow != null)
                    {
                        DragFrom = dataGrid;
                        if (DragFrom.CurrentColumn != null && (string.Equals(DragFrom.CurrentColumn.Header.ToString(), Properties.MiteroRes.Libelle)))
                        {
                            DragDrop.DoDragDrop(dataGridRow, beanTab, DragDropEffects.Move);
                            BeanKey.IsModified = true;
                        }
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Starts dragging a line only from a table column whose cell holds a match; the Horaire,
        /// Util and Mont columns are excluded by header. The table number is the Name after its
        /// first seven characters ("Header_"), so Header_5 gives Cells[4]. The line itself is the
        /// drag data, and the drop handlers recover the source cell from the grid's current column.
        /// </summary>
        private void DataGridpot_MouseMove(object sender, MouseEventArgs e)
        {
            // Testez si le bouton gauche de la souris a été préssé
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Get the DataGrid instance that raised the event.
                DataGrid dataGrid = sender as DataGrid;
                DataGridColumn dataGridclmn = dataGrid.CurrentColumn;

                potLigneBean potLigneBean = dataGrid.CurrentItem as potLigneBean;
                if (potLigneBean != null)
                {
                    DataGridRow dataGridRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(potLigneBean);
                    if (dataGridRow != null)
                    {
                        DragFrom = dataGrid;
                        if (!dataGridclmn.Header.Equals(Properties.MiteroRes.Horaire)
                            && !dataGridclmn.Header.Equals(Properties.MiteroRes.Util)
                            && !dataGridclmn.Header.Equals(Properties.MiteroRes.Mont))
                        {
                            int colonne = int.Parse(DragFrom.CurrentColumn.GetValue(NameProperty).ToString().Substring(7));
                            if (potLigneBean.Cells[colonne - 1].Idtableaupartie != null)
                            {
                                DragDrop.DoDragDrop(dataGridRow, potLigneBean, DragDropEffects.Move);
                                BeanKey.IsModified = true;
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Acts only for the Drop event. A drag that starts in DataGridpot and ends on it moves a
        /// match. One that starts in DataGridpot and ends on another grid removes the match. Any
        /// other drag that carries a pottableaupartieBean places that match on a pot line. In every
        /// case, the target cell's column must not be the Mont, Horaire, Creneau or Util column.
        /// </summary>
        private void DataGridpot_DragLeaveDrop(object sender, DragEventArgs e)
        {
            if (e.RoutedEvent.Name == "Drop")
            {
                DataGrid dataGrid = sender as DataGrid;

                // The sender is compared with DragFrom by reference, and DragFrom's Name shows
                // whether the drag came from the pot grid.
                if ((dataGrid == DragFrom) && DragFrom.Name.Equals("DataGridpot"))
                {
                    potLigneBean dragItem = e.Data.GetData(typeof(potLigneBean)) as potLigneBean;
                    if (dragItem != null)
                    {
                        DataGridRow dropRow = UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);

                        DataGridCell dropCell = UITools.FindVisualParent<DataGridCell>(e.OriginalSource as UIElement);
                        if (dropCell != null && dropCell.Column.Header.ToString() != Properties.MiteroRes.Mont &&
                            dropCell.Column.Header.ToString() != Properties.MiteroRes.Horaire &&
                            dropCell.Column.Header.ToString() != Properties.MiteroRes.Creneau &&
                            dropCell.Column.Header.ToString() != Properties.MiteroRes.Util)
                        {
                            DropDataGridpotTopot(dragItem, dataGrid, dropRow, dropCell);
                        }
                    }
                }
                else
                {
                    if ((DragFrom.Name.Equals("DataGridpot")))
                    {
                        potLigneBean dragItem = e.Data.GetData(typeof(potLigneBean)) as potLigneBean;
                        if (dragItem != null)
                        {
                            DataGridRow dropRow = UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                            DataGridCell dropCell = UITools.FindVisualParent<DataGridCell>(e.OriginalSource as UIElement);
                            if (dropCell != null && dropCell.Column.Header.ToString() != Properties.MiteroRes.Mont &&
                                dropCell.Column.Header.ToString() != Properties.MiteroRes.Horaire &&
                                dropCell.Column.Header.ToString() != Properties.MiteroRes.Creneau &&
                                dropCell.Column.Header.ToString() != Properties.MiteroRes.Util)
                            {
                                DropDataGridpotToRemove(dragItem, DragFrom, dragItem.NmOrdre);
                            }
                        }
                    }
                    else
                    {
                        pottableaupartieBean dragItem = e.Data.GetData(typeof(pottableaupartieBean)) as pottableaupartieBean;
                        if (dragItem != null)
                        {
                            DataGridRow dropRow = UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                            DataGridCell dropCell = UITools.FindVisualParent<DataGridCell>(e.OriginalSource as UIElement);
                            // The drop row must hold a pot line, so a drop back onto the match
                            // list is not treated as a placement.
                            if (dropRow != null && dropRow.DataContext is potLigneBean && dropCell != null
                            && dropCell.Column.Header.ToString() != Properties.MiteroRes.Mont
                            && dropCell.Column.Header.ToString() != Properties.MiteroRes.Horaire
                            && dropCell.Column.Header.ToString() != Properties.MiteroRes.Creneau
                            && dropCell.Column.Header.ToString() != Properties.MiteroRes.Util)
                            {
                                DropDataGridtableaupartieTopot(dragItem, dataGrid, dropRow, dropCell);
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Changing the event type while tableaux are attached discards them. No puts the previous
        /// item back. Yes asks potService to delete all the pot's tableaux and, on success,
        /// regenerates the grid without asking and empties the tableau combo and both match lists.
        /// With no tableau attached, the change is accepted without a prompt.
        /// </summary>
        private void Cbepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Selectedpottableaux.Count() > 0)
            {
                if (handleSelection == true)
                {
                    MessageBoxResult msgresult = MessageBox.Show(Properties.MiteroRes.pot_Change_epreuve, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (msgresult == MessageBoxResult.No)
                    {
                        // Declining puts the previous event type back. That selection change goes
                        // through without a prompt; the flag is then set back to true.
                        if (e.RemovedItems.Count > 0)
                        {
                            handleSelection = false;
                            Cbepreuve.SelectedItem = e.RemovedItems[0];
                        }
                        return;
                    }
                    else
                    {
                        // On failure, the form keeps its tableaux and lists while the combo shows
                        // the newly chosen event type.
                        WorkDoneNoData Result = potService.DeleteAllpottableau(DbContext, pot, true);
                        if (Result.IsOk == true)
                        {
                            Currentepreuve = Cbepreuve.SelectedIndex;
                            CbtableaupotItemsSource.Clear();
                            LbNbtableau.Content = 0;
                            // Generatepot(true) skips its confirmation but still returns early
                            // with a warning when IspotValid fails.
                            Generatepot(true);
                            dgNoPartieItemsSource.Clear();
                            dgPartieItemsSource.Clear();
                            Selectedpottableaux.Clear();
                            MessageBox.Show(Properties.MiteroRes.Init_pot_tableau_ok, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);

                        }
                        else
                        {
                            MessageBox.Show(Result.ErrorMessage, Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                // Sets the guard back to true after a Yes answer, or after the re-entrant call
                // made while it was false.
                handleSelection = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Narrows the match lists to the newly selected tableau. An item without a Tag passes
        /// null, and with no selection the full list is left empty.
        /// </summary>
        private void Cbtableau_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem _selectedItem = (ComboBoxItem)((ComboBox)sender).SelectedItem;
            List<pottableauBean> bean = null;
            dgPartieItemsSource.Clear();
            if (_selectedItem != null)
            {
                if (_selectedItem.Tag != null)
                {
                    bean = new List<pottableauBean>();
                    bean.Add((pottableauBean)_selectedItem.Tag);
                }
                FillDataGridtableaupartie(bean);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Checks the bean's Table, not the text. Values above POT_NB_TABLE_MAX or below 0 are
        /// refused, and Table goes back to the table of the cell holding the match, or to 0. A null
        /// POT_NB_TABLE_MAX makes the upper comparison false. A valid value is placed only once
        /// Creneau is non-zero, and an empty box is blanked.
        /// </summary>
        private void TbCTable_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox textBoxNum = sender as TextBox;
            pottableaupartieBean potTabpartieBean = textBoxNum.DataContext as pottableaupartieBean;
            bool removeflag = false;
            if (!string.IsNullOrWhiteSpace(textBoxNum.Text) && potTabpartieBean != null)
            {
                // controle si N de table n'est pas > au nombre de tables pot autorisé ! 
                if (potTabpartieBean.Table > pot.POT_NB_TABLE_MAX || potTabpartieBean.Table < 0)
                {
                    System.Windows.MessageBox.Show(Properties.MiteroRes.error_not_valide, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);

                    // RAZ la valeur Table  à ce qu'elle été en cas d'alerte
                    foreach (potLigneBean _pot in dgPotItemsSource)
                    {
                        foreach (potCelluleBean potcell in _pot.Cells)
                        {
                            if (potcell.Idtableaupartie == potTabpartieBean.ID)
                            {
                                potTabpartieBean.Table = potcell.NmTable;
                                removeflag = true;
                            }
                        }
                    }

                    if (removeflag == false)
                    {
                        potTabpartieBean.Table = 0;
                    }
                    return;
                }

                if (potTabpartieBean.Creneau != 0)
                {
                    FillDataGridpotWithtableaupartie(potTabpartieBean);
                }
            }
            else
            {
                textBoxNum.Text = "";
            }
        }

        /// <summary>
        /// Same pattern for the slot number, bounded by POT_NB_TRANCHE. An out-of-range value
        /// resets Creneau to 0, and also Table when no cell holds the match. A valid slot is placed
        /// only when Table is already non-zero, so table and slot can be typed in either order and
        /// the second entry triggers placement.
        /// </summary>
        private void TbCreneaux_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            bool removeFlag2 = false;
            TextBox textBoxNum = sender as TextBox;
            pottableaupartieBean potTabpartieBean = textBoxNum.DataContext as pottableaupartieBean;
            if (!string.IsNullOrWhiteSpace(textBoxNum.Text))
            {
                if (potTabpartieBean.Creneau > pot.POT_NB_TRANCHE || potTabpartieBean.Creneau < 0)
                {
                    System.Windows.MessageBox.Show(Properties.MiteroRes.error_not_valide, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    foreach (potLigneBean _pot in dgPotItemsSource)
                    {
                        foreach (potCelluleBean potcell in _pot.Cells)
                        {
                            if (potcell.Idtableaupartie == potTabpartieBean.ID)
                            {
                                potTabpartieBean.Creneau = _pot.NmOrdre;
                                removeFlag2 = true;
                            }
                        }
                    }
                    if (removeFlag2 == false)
                    {
                        potTabpartieBean.Table = 0;
                    }
                    potTabpartieBean.Creneau = 0;
                    return;
                }

                if (potTabpartieBean.Table != 0)
                {
                    FillDataGridpotWithtableaupartie(potTabpartieBean);
                }
            }
            else
            {
                textBoxNum.Text = "";
            }
        }

        /// <summary>
        /// A box showing 0 is emptied on focus, so typing does not follow the 0; any other number
        /// stays.
        /// </summary>
        private void TbCTable_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox textBoxNum = sender as TextBox;
            int i = 0;
            if (int.TryParse(textBoxNum.Text, out i))
            {
                if (int.Parse(textBoxNum.Text) == 0)
                {
                    textBoxNum.Text = "";
                }
            }
        }

        /// <summary>
        /// Same as TbCTable_GotFocus, for the slot box.
        /// </summary>
        private void TbCreneaux_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox textBoxNum = sender as TextBox;
            int i = 0;
            if (int.TryParse(textBoxNum.Text, out i))
            {
                if (int.Parse(textBoxNum.Text) == 0)
                {
                    textBoxNum.Text = "";
                }
            }
        }

        private void TbNbHorraire_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void TbTableAffiche_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Empty text counts as valid. Text that is not an integer is cleared after a warning, and
        /// focus is queued back to the box at Input priority so the request runs after the current
        /// focus change has finished; the method returns false in that case.
        /// </summary>
        private bool ValidateNumericInput(object sender)
        {
            bool checkIsNumeric = true;
            var txtBox = (TextBox)sender;
            if (!string.IsNullOrWhiteSpace(txtBox.Text))
            {
                // VERIFIE SI LE TEXT SAISI EST UN NOMBRE , SINON L'EFFACE !                   
                int i = 0;
                if (!int.TryParse(txtBox.Text, out i))
                {
                    MessageBox.Show(Properties.MiteroRes.error_not_numeric, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    checkIsNumeric = false;
                    txtBox.Text = "";
                    txtBox.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                    {
                        txtBox.Focus();
                    }));
                }
            }
            return checkIsNumeric;
        }

        private void TbNbTableMontepot_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hooks the key handler on each text box or text block of the match list when it loads.
        /// </summary>
        private void TexBoxPartie_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                (sender as TextBox).PreviewKeyDown += TexBoxPartie_PreviewKeyDown;
            }
            else if (sender is TextBlock)
            {
                (sender as TextBlock).PreviewKeyDown += TexBoxPartie_PreviewKeyDown;
            }
        }

        /// <summary>
        /// The flag is true for Tab pressed without Shift, so Shift+Tab keeps its default handling.
        /// Return, the arrow keys and that Tab first commit the text box binding, so the typed
        /// value reaches the bean before focus moves. Utils.SetPotTextboxFocusFromKey then handles
        /// the key on the match list, and Handled stops the default navigation from also running.
        /// </summary>
        void TexBoxPartie_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool isShiftTab = (e.Key == Key.Tab) && ((Keyboard.Modifiers & ModifierKeys.Shift) == 0);
            if (e.Key == Key.Return || isShiftTab
                || e.Key == Key.Up
                || e.Key == Key.Down
                || e.Key == Key.Left
                || e.Key == Key.Right)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    BindingExpression binding =
                          BindingOperations.GetBindingExpression(tb, TextBox.TextProperty);
                    binding?.UpdateSource();
                }

                Utils.SetPotTextboxFocusFromKey(DataGridtableaupartie, e.Key);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only lines with at least one placed match are touched. The pot date and strHeure are
        /// joined and parsed exactly as dd/MM/yyyy HH:mm:ss in the invariant culture, so "14:20"
        /// gives 14:20:00 on the pot date, and a failed parse yields DateTime.MinValue. Each placed
        /// match's Heure takes that value; the line's own state is not changed.
        /// </summary>
        private void ChangeHeurePotLigneBean(potLigneBean potLigneBean, String strHeure)
        {
            // Update on chane l'horaire dans le datagrid partir du pot affiché, mais cela ne 
            // correspond pas aux cellules sauvegardée en base ! il faut donc modifier les cellules en les
            // mettant en modified pour les sauvegarder. 
            if (potLigneBean.Cells.Any(c => c.Idtableaupartie != null))
            {
                DateTime tmpD;
                if (!DateTime.TryParseExact(string.Format("{0:dd/MM/yyyy} {1}:00", pot.POT_DT, strHeure), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out tmpD))
                {
                    tmpD = DateTime.MinValue;
                }

                foreach (var potCellule in potLigneBean.Cells.Where(c => c.Idtableaupartie != null))
                {
                    potCellule.potTabpartieBean.Heure = tmpD;
                    potCellule.BeanState = BeanState.Modified;
                }
            }
        }

        /// <summary>
        /// A time text that TimeSpan cannot parse triggers a message and a queued refocus. A
        /// parsable one is normalised to hh:mm ("9:5" becomes "09:05") and passed to the line's
        /// matches, but only when the line is already Modified.
        /// </summary>
        private void TxtHeure_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox txtHeure = sender as TextBox;

            potLigneBean _selectedpotLigneBean = txtHeure?.DataContext as potLigneBean;
            if (!(_selectedpotLigneBean is null))
            {
                TimeSpan _time;
                if (!TimeSpan.TryParse(txtHeure.Text, out _time))
                {
                    MessageBox.Show("Le format de l'horaire n'est pas conforme ! \nVeuillez saisir un horaire sous la forme hh:mm.", Properties.MiteroRes.MessageBox_Title_Error);
                    e.Handled = true;
                    txtHeure.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                    {
                        txtHeure.Focus();
                    }));
                }
                else
                {
                    potLigneBean _selectedpotLigneBean2 = (sender as TextBox).DataContext as potLigneBean;
                    if (_selectedpotLigneBean2.BeanState == BeanState.Modified)
                    {
                        txtHeure.Text = _time.ToString(@"hh\:mm");
                        ChangeHeurePotLigneBean(_selectedpotLigneBean2, txtHeure.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a line's Mont, which must lie between 0 and POT_NB_TABLE. Matches in tables
        /// above Mont are counted, and the user confirms their eviction: with 8 tables and Mont 5,
        /// tables 6 to 8 are checked. Cells with an index below Mont are then enabled, and the rest
        /// are disabled, painted Constant.GRID_DISABLE_COLOR and emptied. A null POT_NB_TABLE makes
        /// the range test fail and shows error_mont.
        /// </summary>
        private void TextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            int nbNecessitate = 0;
            List<long> idTableauxList = new List<long>();

            bool isOk = true;

            potLigneBean potLigneBean = (sender as TextBox).DataContext as potLigneBean;
            if (potLigneBean == null)
            {
                return;
            }

            if (potLigneBean.Mont <= pot.POT_NB_TABLE && potLigneBean.Mont >= 0)
            {
                if (potLigneBean.Cells.Count <= 0)
                {
                    return;
                }

                nbNecessitate = 0;
                // Cells[i - 1] for i from Mont + 1 covers zero-based indexes Mont to POT_NB_TABLE
                // - 1, the same cells the loop below disables.
                for (int i = potLigneBean.Mont + 1; i <= pot.POT_NB_TABLE; i++)
                {
                    if (potLigneBean.Cells[i - 1].Idtableaupartie != null)
                    {
                        nbNecessitate++;
                        idTableauxList.Add((long)potLigneBean.Cells[i - 1].Idtableaupartie);
                    }
                }
                // The count is appended to the Error_cell_active message, and No leaves the line
                // unchanged.
                if (nbNecessitate > 0)
                {
                    isOk = MessageBox.Show(Properties.MiteroRes.Error_cell_active + nbNecessitate.ToString(), Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes ? true : false;
                }

                if (!isOk)
                {
                    return;
                }

                for (int i = 0; i < pot.POT_NB_TABLE; i++)
                {
                    if (i < potLigneBean.Mont)
                    {
                        // Only the disabled marker colour is removed, so a placed match keeps its
                        // own colour.
                        if (potLigneBean.Cells[i].CodeCellCouleur == Constant.GRID_DISABLE_COLOR)
                        {
                            potLigneBean.Cells[i].CodeCellCouleur = null;
                        }
                        potLigneBean.Cells[i].IsEnabled = true;
                    }
                    else
                    {
                        // A cell that held a match is flagged, so that Save writes it empty.
                        if (potLigneBean.Cells[i].Idtableaupartie != null)
                        {
                            potLigneBean.Cells[i].BeanState = BeanState.Modified;
                        }
                        potLigneBean.Cells[i].IsEnabled = false;
                        potLigneBean.Cells[i].CodeCellCouleur = Constant.GRID_DISABLE_COLOR;
                        potLigneBean.Cells[i].potTabpartieBean = null;
                        potLigneBean.Cells[i].Lbpartie = null;
                        potLigneBean.Cells[i].Idtableaupartie = null;
                    }
                }
                // The line is flagged, so that Save writes its Mont.
                potLigneBean.BeanState = BeanState.Modified;

                // Evicted matches of the listed tableau get 0/0 and are flagged, so that Save
                // clears their table and time.
                foreach (long idTab in idTableauxList)
                {
                    var tmpTabPartie = dgPartieItemsSource.FirstOrDefault(p => p.ID == idTab);
                    if (tmpTabPartie != null)
                    {
                        tmpTabPartie.Creneau = 0;
                        tmpTabPartie.Table = 0;
                        tmpTabPartie.BeanState = BeanState.Modified;
                    }
                }
            }
            else
            {
                MessageBox.Show(Properties.MiteroRes.error_mont, Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void DataGridpot_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// When the current item becomes null, the last line is made current again in its first
        /// column. The change is queued at Send priority and checked again when it runs, so a
        /// current item set in the meantime is kept and a line removed from the grid is not
        /// restored. RemoveDataGridpot and HoraireDepuisDataGridpot act on CurrentItem.
        /// </summary>
        private void DataGridpot_CurrentCellChanged(object sender, EventArgs e)
        {
            // Keep track of last valid current pot line to avoid losing selection when focus is lost
            if (DataGridpot.CurrentItem is potLigneBean cur)
            {
                lastCurrentpotLigne = cur;
                return;
            }

            var last = lastCurrentpotLigne;
            if (last != null && dgPotItemsSource.Contains(last) && DataGridpot.Columns.Count > 0)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {
                    if (DataGridpot.CurrentItem == null && dgPotItemsSource.Contains(last))
                    {
                        DataGridpot.CurrentCell = new DataGridCellInfo(last, DataGridpot.Columns[0]);
                    }
                }));
            }
        }

        /// <summary>
        /// Walks up from the focused element to its DataGridCell. Only cells of pot lines change
        /// the current cell, and only when their line differs from the current item.
        /// </summary>
        private void DataGridpot_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Ensure focused cell is also current cell so keyboard actions target it
            if (!(e.NewFocus is UIElement el))
            {
                return;
            }

            var cell = el as DataGridCell ?? UITools.FindVisualParent<DataGridCell>(el);
            if (cell != null && cell.DataContext is potLigneBean && DataGridpot.CurrentItem != cell.DataContext)
            {
                DataGridpot.CurrentCell = new DataGridCellInfo(cell);
            }
        }
        /// <summary>
        /// The grid can be loaded again after unloading, so Start runs on every Loaded while the
        /// timer itself is created only once.
        /// </summary>
        private void DataGridpot_Loaded(object sender, RoutedEventArgs e)
        {
            // A Windows Forms timer ticks on the UI thread every 50 ms while the grid is loaded.
            // It keeps column widths, Util counts and the save-button colour up to date.
            if (myTimer == null)
            {
                myTimer = new System.Windows.Forms.Timer();
                myTimer.Interval = 50;
                myTimer.Tick += new EventHandler(MyTimer_Tick);
                DataGridpot.Unloaded += (s, args) => myTimer.Stop();
            }
            myTimer.Start();
        }

        /// <summary>
        /// Every tick applies fixed widths to the first four columns, so those columns must exist.
        /// Each line's Util is recounted as the number of cells with a label and written only when
        /// it differs. The line is then assigned back at the same index, which raises a Replace
        /// notification and so also runs UpdatePotGeneratedState. The save button is red while
        /// HasPendingChanges is true. Once that is false, the button gets back the value of the
        /// first setter of the application's Button style, cast to LinearGradientBrush.
        /// </summary>
        private void MyTimer_Tick(object sender, EventArgs e)
        {
            DataGridpot.Columns[0].Width = 80;
            DataGridpot.Columns[0].MinWidth = 80;

            DataGridpot.Columns[1].Width = 85;
            DataGridpot.Columns[1].MinWidth = 85;

            DataGridpot.Columns[2].Width = 55;
            DataGridpot.Columns[2].MinWidth = 55;

            DataGridpot.Columns[3].Width = 60;
            DataGridpot.Columns[3].MinWidth = 60;

            for (int i = 0; i < dgPotItemsSource.Count; i++)
            {
                int tmpUtil = 0;
                for (int x = 0; x < dgPotItemsSource[i].Cells.Count; x++)
                {
                    if (dgPotItemsSource[i].Cells[x].Lbpartie != null)
                    {
                        tmpUtil++;
                    }
                }
                potLigneBean bean = dgPotItemsSource[i];
                if (bean.Util != tmpUtil)
                {
                    bean.Util = tmpUtil;
                    dgPotItemsSource[i] = bean;
                }
            }

            if (HasPendingChanges())
            {
                BtnSavepot.Background = Brushes.Red;
            }
            else
            {
                if (BtnSavepot.Background == Brushes.Red)
                {
                    LinearGradientBrush brush = ((Application.Current.TryFindResource(typeof(Button)) as Style).Setters[0] as Setter).Value as LinearGradientBrush;
                    BtnSavepot.Background = brush;
                }
            }
        }

        /// <summary>
        /// Ignores a selection with no removed date, such as the first one. A real date change
        /// flags every cell holding a match and marks the form modified; the lines keep their
        /// state.
        /// </summary>
        private void TbDatepot_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0)
            {
                return;
            }

            foreach (var ligne in dgPotItemsSource)
            {
                foreach (var cell in ligne.Cells.Where(c => c.Idtableaupartie != null))
                {
                    cell.BeanState = BeanState.Modified;
                }
            }

            BeanKey.IsModified = true;
        }

        #endregion
    }
}
