/*
 * Edits one pot in a WPF form. The pot is a schedule grid whose rows are time slots and whose
 * numbered table columns hold parties, shown beside a list of parties drawn from the tableaux
 * attached to the pot. Opened loads or creates the pot entity, FillComponents builds the combo
 * sources, the generated table columns and both grid sources, and DataContext is assigned last.
 * Parties are placed by dragging from the list to the grid, by dragging between grid cells, by
 * dragging out of the grid, or by typing a table and slot number; each placement mutates cell and
 * party beans and flags them UPDATED. Save hands the UPDATED rows, removed rows, unplaced updated
 * parties and the id lists captured by Generatepot to potService.Savepot, while BeanKey.IsModified
 * drives both the close prompt and the red save button refreshed by a 50 ms timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuadaVan;
using QuadaVan.Models.Bean;
using QuadaVan.Models;
using QuadaVan.Services;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using System.Windows.Input;
using Mitero.UI.Component;
using Mitero.UI.Interface;
using Mitero.UI.Custom;
using Mitero.UI;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Controls.Primitives;


namespace Mitero.Gestionpot
{
    /// <summary>
    /// Logique d'interaction pour FichePotForm.xaml
    /// </summary>
    public partial class FichepotForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// The entity being edited and bound as DataContext; Opened replaces it, and most methods
        /// read its table count, slot count, interval and label from here.
        /// </summary>
        private pot pot { get; set; }
        /// <summary>
        /// Ids of the rows that existed before Generatepot rebuilt the grid; it stays null until
        /// Generatepot runs and is passed as is to Savepot.
        /// </summary>
        private List<long> listIdLigne { get; set; }
        /// <summary>
        /// Ids of every cell of those rows, collected alongside listIdLigne by Generatepot and
        /// passed to Savepot.
        /// </summary>
        private List<long> listIdCell { get; set; }
        /// <summary>
        /// Tableaux attached to the pot, built in FillComponents from pot.pot_tableaus; the same
        /// list instance is handed to PopupSelectpottableau, so that popup changes it directly.
        /// </summary>
        public List<pottableauBean> Selectedpottableaux { get; set; }
        /// <summary>
        /// A new list holding the same bean references as Selectedpottableaux just before the
        /// tableau popup opens, used afterwards to detect tableaux whose colour differs.
        /// </summary>
        public List<pottableauBean> OldSelectedpottableaux { get; set; }

        /// <summary>
        /// Rows removed by RemoveDataGridpot; they are sent to Savepot and the list is cleared only
        /// after a successful save, so a failed save keeps them for the next attempt.
        /// </summary>
        private List<potLigneBean> deletedpotLigneBean { get; set; }
        /// <summary>
        /// Index of Cbepreuve recorded once the tableaux have been deleted after an epreuve change.
        /// </summary>
        private int Currentepreuve;

        private ObservableCollection<ComboBoxItem> CbIntervalleItemsSource { get; set; }
        /// <summary>
        /// One ComboBoxItem per selected tableau; each Tag holds the pottableauBean, which the
        /// refill code wraps into a one-element list.
        /// </summary>
        private ObservableCollection<ComboBoxItem> CbtableaupotItemsSource { get; set; }
        /// <summary>
        /// Every party of the chosen tableau, minus those already used in linked pots; the grid
        /// shows this list when "show all" is checked.
        /// </summary>
        private ObservableCollection<pottableaupartieBean> dgPartieItemsSource { get; set; }
        /// <summary>
        /// The same bean instances as dgPartieItemsSource, minus parties already placed in this
        /// pot's grid; when it becomes empty a blank placeholder with ID 0 is added so the grid
        /// keeps a row.
        /// </summary>
        private ObservableCollection<pottableaupartieBean> dgNoPartieItemsSource { get; set; }
        private ObservableCollection<pottableaupartieBean> TabpartieSurLepot { get; set; }
        /// <summary>
        /// Rows of the schedule grid; each row's Cells list is indexed by table position, with cell
        /// i bound to the column "Table i+1".
        /// </summary>
        private ObservableCollection<potLigneBean> dgPotItemsSource { get; set; }


        /// <summary>
        /// Generated table columns, kept so CreateDataGridpot can remove exactly these from
        /// DataGridpot before new ones are generated.
        /// </summary>
        private List<Mitero.UI.Component.DataGridLabelColumn> ListColumnSup { get; set; }
        /// <summary>
        /// Grid in which the last drag started; DataGridpot_DragLeaveDrop compares it with the drop
        /// target to choose between move, remove and place.
        /// </summary>
        private DataGrid DragFrom { get; set; }
        private potCelluleBean DragCell { get; set; }
        /// <summary>
        /// Set true by Generatepot and passed to Savepot; reset after a successful save.
        /// </summary>
        private bool isNewpot { get; set; }
        private bool needSavetableaupot { get; set; }
        /// <summary>
        /// Mirrors the show-all checkbox and decides which party list DataGridtableaupartie
        /// displays and which count LbNbtableau shows.
        /// </summary>
        private bool isShowAllpartieChecked { get; set; }
        public bool activeMessage { get; set; }
        /// <summary>
        /// Table a dragged party is restored to when a drop is refused in
        /// DropDataGridtableaupartieTopot; FillDataGridpotWithtableaupartie declares locals of the
        /// same names that shadow these fields.
        /// </summary>
        private int oldPlaceTable { get; set; }
        private int oldPlaceCreneau { get; set; }
        private long oldPlaceId { get; set; }
        /// <summary>
        /// Cleared just before Cbepreuve_SelectionChanged reverts the combo, so the re-entrant
        /// selection change skips the prompt; set true again at the end of that handler.
        /// </summary>
        private bool handleSelection = true;
        /// <summary>
        /// WinForms timer created on the first Loaded of DataGridpot; its ticks resize columns,
        /// recount used cells and recolour the save button.
        /// </summary>
        private System.Windows.Forms.Timer MyTimer;


        public FichepotForm()
        {
            InitializeComponent();
        }

        #region Methods


        public string GetTitle()
        {
            // A new pot gets the creation title; an existing one gets the modification title
            // followed by its label, so pot must be set before this is called.
            string title;
            if (BeanKey.IsNew)
                title = Mitero.Properties.MiteroRes.Creation_pot;
            else
                title = Mitero.Properties.MiteroRes.Modification_pot + " " + pot.POT_LB;

            return title;
        }

        /// <summary>
        /// Appelé à l'ouverture du formulaire
        /// Pour charger le contenu
        /// A surcharger dans les classes filles si besoin
        /// 
        /// </summary>
        public void Opened(BeanKey beanKey)
        {
            // Initialisation
            if (beanKey == null)
            {
                // A missing key means a new pot: a key flagged IsNew with type POT is created, and
                // the blank entity defaults to today's date.
                BeanKey = new BeanKey() { IsNew = true, BeanType = EnumBeanType.POT };
                //Creation des pots
                pot = new pot();
                pot.POT_DT = DateTime.Today;
            }
            else
            {

                //Chargement des pots
                BeanKey = beanKey;
                if (BeanKey != null)
                {

                    //Chargement des pots
                    WorkDone<pot> potChargement = potService.GetpotById(DbContext, BeanKey.ID);
                    if (potChargement.IsOk)
                        pot = potChargement.Data;
                    else
                    {
                        // An empty pot dated today is bound after a failed load.
                        pot = new pot();
                        pot.POT_DT = DateTime.Today;
                        System.Windows.MessageBox.Show(potChargement.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        App.Logger.Error(potChargement.ErrorMessage);
                    }
                }
            }
            // Both new and loaded pots start with isNewpot false; only Generatepot turns it on,
            // since only a regeneration needs the old row and cell ids deleted.
            isNewpot = false;
            // FillComponents must run after pot is assigned because it reads pot.pot_tableaus,
            // POT_NB_TABLE and the pot passed to the grid services.
            FillComponents();
            ManageContent();
            // A la fin !!
            BindEventsEntity(pot);
            // DataContext is set only after the grids and combos exist, so the bindings resolve
            // against the final pot and the filled item sources.
            DataContext = pot;
        }

        /// <summary>
        /// Apres l'ouverture du formulaire
        /// A surcharger dans les classes filles si besoin
        /// </summary>
        /// 
        public void Shown()
        {
            // The epreuve handler is attached only here, after opening, so selection changes made
            // while the form is filled and bound in Opened do not reach Cbepreuve_SelectionChanged
            // and its delete prompt.
            Cbepreuve.SelectionChanged += Cbepreuve_SelectionChanged;
        }


        /// <summary>
        /// Methode pour sauver le contenu a la fermeture du formulaire
        /// A surcharger dans les classes filles si besoin
        /// </summary>
        /// <returns>True si l'utilisateur veut quitter, False si il veut pas</returns>
        public bool OnClosing()
        {

            bool closeOk = true;
            // Nothing to save lets the form close at once; otherwise Yes validates and saves, No
            // closes and discards, and Cancel keeps the form open.
            if (HasPendingChanges())
            {
                MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.Form_Modified, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                switch (result)
                {
                    // L'utilisateur veut sauvegarder
                    case MessageBoxResult.Yes:

                        // On valide les données
                        WorkDoneNoData internalValidateResult = IsValid();
                        if (internalValidateResult.IsOk)
                        {
                            WorkDoneNoData internalSaveResult = Save();
                            if (!internalSaveResult.IsOk)
                            {
                                System.Windows.MessageBox.Show(internalSaveResult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                                closeOk = false;
                            }
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(internalValidateResult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            closeOk = false;
                        }
                        break;

                    // Retour a l'ecran sans fermer
                    case MessageBoxResult.Cancel:
                        closeOk = false;
                        break;
                }
            }

            //  Si l'utilisateur veut quitter
            if (closeOk)
            {
                // The flag is cleared on every accepted close, including No, so later checks on
                // the same key report no pending changes.
                BeanKey.IsModified = false;
            }

            return closeOk;
        }


        /// <summary>
        /// Verifier si il y'a des données a sauver ou pas
        /// </summary>
        /// <returns></returns>
        public bool HasPendingChanges()
        {
            // Pending changes are known only through BeanKey.IsModified; the drag, slot-time and
            // generation paths set it, and the timer reads it to colour the save button.
            bool result = BeanKey.IsModified;
            return result;
        }

        /// <summary>
        /// Valider le contenu du formulaire : Savoir si le formulaire a passé la validation des données
        /// A surcharger dans les classes filles si besoin
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IsValid()
        {
            // Every check runs even after one fails, so the user gets the full list of missing
            // fields in one message.
            bool result = true;
            string message = "";
            string Generalmessage = "";

            if (string.IsNullOrWhiteSpace(pot.POT_LB))
            {
                result = false;
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_pot_Lb;
            }
            // A date earlier than Constant.MIN_DATETIME counts as empty, which covers an unset
            // default DateTime.
            if (pot.POT_DT < Constant.MIN_DATETIME)
            {
                result = false;
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_pot_Date_Empty;
            }

            // The grid settings are checked only for being blank here; IspotValid adds the check
            // that the displayed table count does not exceed the mounted one.
            if (string.IsNullOrWhiteSpace(TbNbTableMontepot.Text))
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_nb_table_mont;
                result = false;
            }
            if (CbIntervalle.SelectedValue == null)
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_intervalle;
                result = false;
            }
            if (CbHeure.SelectedValue == null || CbMinute.SelectedValue == null)
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_debut_pot;
                result = false;
            }
            if (string.IsNullOrWhiteSpace(TbNbHorraire.Text))
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_horraire;
                result = false;
            }
            if (string.IsNullOrWhiteSpace(TbTableAffiche.Text))
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_nb_table_affiche;
                result = false;
            }
            if (pot.POT_EPRV_FG == null)
            {
                result = false;
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_type_epreuve;
            }

            // Si tout est Bon
            WorkDoneNoData response;
            if (result)
                response = WorkDoneNoData.OK;
            else
            {
                // The header line is followed by the collected lines; for a blank label and no
                // interval the text is Error_champ_empty, a blank line from the leading "\n", then
                // Error_pot_Lb and Error_intervalle.
                Generalmessage = Generalmessage + Mitero.Properties.MiteroRes.Error_champ_empty;
                response = WorkDoneNoData.BuildError(WorkDoneStatus.ERROR, Generalmessage + "\n" + message);
            }

            return response;
        }

        /// <summary>
        /// Rafraichir les données du formulaire (le repeupler donc)
        /// A surcharger dans les classes filles si besoin
        /// </summary>
        public void Refresh()
        {
            // The database context is refreshed first; the grids are rebuilt later at Background
            // priority so the rebuild runs after the current input and layout work on the
            // dispatcher.
            ContextManager.RefreshContext(DbContext);

            //Refresh
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate ()
            {
                using (new OverrideCursor(Cursors.Wait))
                {
                    // Each selected tableau's cached party list is set to null before the grids
                    // are refilled from the refreshed context.
                    foreach (pottableauBean pot_TAB in Selectedpottableaux)
                    {
                        pot_TAB.TabpartieList = null;
                    }
                    // Parties are filled before the grid rows because FillDataGridpot passes
                    // dgPartieItemsSource to SearchAllCellpot; the parties are then refilled for
                    // the selected tableau so placed ones can be excluded against the new rows.
                    FillDataGridtableaupartie(null);
                    FillDataGridpot();

                    ComboBoxItem selectedItem = Cbtableau.SelectedItem as ComboBoxItem;
                    List<pottableauBean> pot_TabBeanList = null;
                    dgPartieItemsSource.Clear();
                    // With no selected combo item the party list stays empty after the Clear
                    // above; with an item whose Tag is null, null is passed on to the service.
                    if (selectedItem != null)
                    {
                        if (selectedItem.Tag != null)
                        {
                            pot_TabBeanList = new List<pottableauBean>();
                            pot_TabBeanList.Add((pottableauBean)selectedItem.Tag);
                        }


                        FillDataGridtableaupartie(pot_TabBeanList);
                    }
                    // Items.Refresh redraws both grids so bound cell labels and colours reflect
                    // the rebuilt beans.
                    DataGridtableaupartie.Items.Refresh();
                    DataGridpot.Items.Refresh();
                }
            }));
        }

        /// <summary>
        /// Peupler les composants du formulaire
        /// A surcharger dans les classes filles
        /// </summary>
        public void FillComponents()
        {


            //Initialisation des listes utilisés
            ListColumnSup = new List<Mitero.UI.Component.DataGridLabelColumn>();
            // Fresh collections are created on every call, and the assignments below rebind the
            // controls to them, so references held from an earlier fill are dropped.
            dgPotItemsSource = new ObservableCollection<potLigneBean>();
            CbtableaupotItemsSource = new ObservableCollection<ComboBoxItem>();
            dgPartieItemsSource = new ObservableCollection<pottableaupartieBean>();
            dgNoPartieItemsSource = new ObservableCollection<pottableaupartieBean>();
            deletedpotLigneBean = new List<potLigneBean>();

            //Assignation des sources :
            Cbtableau.ItemsSource = CbtableaupotItemsSource;
            DataGridtableaupartie.ItemsSource = dgPartieItemsSource;
            DataGridpot.ItemsSource = dgPotItemsSource;

            //On coche pas la case;
            ((ToggleButton)((MainWindow)System.Windows.Application.Current.MainWindow).CbAffparties).IsChecked = false;
            isShowAllpartieChecked = false;

            activeMessage = false;

            //Remplissage des combos avec des données en dur
            Selectedpottableaux = new List<pottableauBean>();
            // Each pot_tableau becomes a bean carrying the tableau id, pot id, colour and division
            // label; the label is read through tableau.tour.division, so that whole chain must be
            // present.
            foreach (pot_tableau pottableau in pot.pot_tableaus)
            {
                pottableauBean pottableauBean = new pottableauBean();
                pottableauBean.ID = pottableau.TAB_ID;
                pottableauBean.potID = pottableau.POT_ID;
                pottableauBean.CodeCouleurpottableau = pottableau.POTTAB_CODE_COULEUR;
                pottableauBean.divisionLibelle = pottableau.tableau.tour.division.DIV_LB;

                Selectedpottableaux.Add(pottableauBean);
            }

            CbIntervalle.Items.Clear();
            // Fixed choices of slot length in minutes; CreateDataGridpot and getNextCreneau add
            // the chosen value between consecutive rows.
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

            List<ComboBoxItem> CbHeureItemsSource = new List<ComboBoxItem>();

            // Hours 0 to 23 are shown padded and tagged with their number, for example Content
            // "07" with Tag 7.
            for (int i = 0; i < 24; i++)
            {
                CbHeureItemsSource.Add(new ComboBoxItem { Content = i.ToString().PadLeft(2, '0'), Tag = i });
            }
            CbHeure.ItemsSource = CbHeureItemsSource;

            List<ComboBoxItem> CbMinuteItemsSource = new List<ComboBoxItem>();
            // Minutes go in steps of five from 0 to 55: i = 11 gives Content "55" and Tag 55.
            for (int i = 0; i < 12; i++)
            {
                CbMinuteItemsSource.Add(new ComboBoxItem { Content = (i * 5).ToString().PadLeft(2, '0'), Tag = (i * 5) });
            }
            CbMinute.ItemsSource = CbMinuteItemsSource;

            List<ComboBoxItem> CbepreuveItemsSource = new List<ComboBoxItem>();
            // Two epreuve kinds, each tagged with its flag constant.
            CbepreuveItemsSource.Add(new ComboBoxItem { Content = Mitero.Properties.MiteroRes.Criterium, Tag = Constant.FG_epreuve_CRITERIUM });
            CbepreuveItemsSource.Add(new ComboBoxItem { Content = Mitero.Properties.MiteroRes.Autre, Tag = Constant.FG_epreuve_NON_CRITERIUM });
            Cbepreuve.ItemsSource = CbepreuveItemsSource;

            // Remplissage du combo des catégories
            FillCbtableaux();

            // Remplissage de la grille des équipes
            FillDataGridtableaupartie();

            //on génère les colonne du DattaGrid
            GenerateColumnDataGridpot();

            //remplir le datagrid principal avec des colonnes pot.POT_NB_TABLE
            FillDataGridpot();

            // Remplissage du combo des catégories
            FillCbtableaux();

            // Remplissage de la grille des équipes
            FillDataGridtableaupartie();

            // The last refill narrows the party list to the tableau chosen in the combo, wrapping
            // its Tag bean in a one-element list.
            ComboBoxItem selectedItem = Cbtableau.SelectedItem as ComboBoxItem;
            List<pottableauBean> pot_TabBeanList = null;
            dgPartieItemsSource.Clear();
            if (selectedItem != null)
            {
                if (selectedItem.Tag != null)
                {
                    pot_TabBeanList = new List<pottableauBean>();
                    pot_TabBeanList.Add((pottableauBean)selectedItem.Tag);
                }
                FillDataGridtableaupartie(pot_TabBeanList);
            }
        }

        /// <summary>
        /// Gérer le contenu des popup (chifre affiché, ...)
        /// A surcharger dans les classes filles
        /// </summary>
        public void ManageContent()
        {

        }

        /// <summary>
        /// Imprimer le PrintFiche
        /// A surcharger dans les classes filles
        /// </summary>
        public void Print()
        {
            // The print popup receives the pot and the current rows, including unsaved edits, and
            // runs modally over the main window.
            PopupPrintpot popPrintpot = new PopupPrintpot(pot);
            popPrintpot.SetData(dgPotItemsSource);
            popPrintpot.Owner = System.Windows.Application.Current.MainWindow;
            popPrintpot.ShowDialog();
        }


        /// <summary>
        /// Methode de sauvegarde du formulaire
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData Save()
        {

            // Only parties flagged UPDATED with Table 0, that is, unplaced ones, are collected;
            // every selected tableau must have a non-null TabpartieList at this point.
            List<pottableaupartieBean> potTableauPartieList = new List<pottableaupartieBean>();
            foreach (pottableauBean pot_T in Selectedpottableaux)
            {
                List<pottableaupartieBean> pot_TabBeanList = pot_T.TabpartieList.Where(pottableaupartiebean => pottableaupartiebean.BeanState == BeanState.UPDATED && pottableaupartiebean.Table == 0).ToList();
                potTableauPartieList.AddRange(pot_TabBeanList);
            }
            // The wait cursor is set on the main window for the duration of the service call and
            // reset to the arrow after it, whatever the outcome.
            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            // Only rows flagged UPDATED are sent, together with removed rows, the unplaced
            // parties, the pre-generation ids and the isNewpot flag.
            WorkDone<pot> response = potService.Savepot(DbContext, pot, dgPotItemsSource.Where(ligne => ligne.BeanState == BeanState.UPDATED), deletedpotLigneBean, potTableauPartieList, listIdCell, listIdLigne, isNewpot, Selectedpottableaux);
            // Le code de sauvegarde


            WorkDoneNoData result;

            // Si OK
            if (response.IsOk)
            {
                result = WorkDoneNoData.OK;
                // Removed rows are forgotten only on success, so they are not sent twice.
                deletedpotLigneBean.Clear();
            }
            // En cas de probleme Technique specifique
            else
            {
                result = WorkDoneNoData.BuildError(WorkDoneStatus.ERROR, response.ErrorMessage);
                App.Logger.Error(response.ErrorMessage);
            }

            System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;

            // The modified flag and isNewpot are cleared only after a successful save.
            if (response.IsOk)
            {
                BeanKey.IsModified = false;
                isNewpot = false;
            }

            return result;
        }

        /// <summary>
        /// Methodes pour gérer les actions depuis la popup
        /// </summary>
        public void ShowPopuppottableau()
        {
            // The popup is opened only when the grid settings pass IspotValid; otherwise the
            // combined message is shown and nothing changes.
            WorkDoneNoData validateResult = IspotValid();
            if (validateResult.IsOk)
            {
                // A new list is filled with the current bean references so the set of tableaux
                // before the popup can be compared with the set after it.
                OldSelectedpottableaux = new List<pottableauBean>();
                foreach (pottableauBean pot_T in Selectedpottableaux)
                {
                    OldSelectedpottableaux.Add(pot_T);
                }
                PopupSelectpottableau popup = new PopupSelectpottableau();
                popup.pot = pot;
                // The popup receives the same list instance, so selections made there change
                // Selectedpottableaux directly.
                popup.Selectedpottableaux = Selectedpottableaux;
                popup.DbContext = DbContext;
                popup.Opened(BeanKey);
                popup.Owner = System.Windows.Application.Current.MainWindow;
                popup.ShowDialog();
                // On OK the combo and party lists are rebuilt from the new selection and the
                // show-all choice is reapplied.
                if (popup.DialogResult == true)
                {
                    CbtableaupotItemsSource.Clear();
                    FillCbtableaux();
                    FillDataGridtableaupartie();
                    ComboBoxItem selectedItem = Cbtableau.SelectedItem as ComboBoxItem;
                    List<pottableauBean> pot_TabBeanList = null;
                    dgPartieItemsSource.Clear();
                    if (selectedItem != null)
                    {
                        if (selectedItem.Tag != null)
                        {
                            pot_TabBeanList = new List<pottableauBean>();
                            pot_TabBeanList.Add((pottableauBean)selectedItem.Tag);
                        }
                        FillDataGridtableaupartie(pot_TabBeanList);
                    }
                    ShowAllpartie(isShowAllpartieChecked);
                    // For every tableau present before and after whose colour differs, each grid
                    // cell holding one of its parties takes the new colour, and the cell and its
                    // row are flagged UPDATED so Save writes them.
                    foreach (pottableauBean pottableau in OldSelectedpottableaux)
                    {
                        foreach (pottableauBean newpottableau in Selectedpottableaux)
                        {
                            if (pottableau.ID == newpottableau.ID && pottableau.CodeCouleurpottableau != newpottableau.CodeCouleurpottableau)
                            {
                                List<long> IDPartie = newpottableau.TabpartieList.Select(x => x.ID).ToList();
                                foreach (potLigneBean potligne in dgPotItemsSource)
                                {
                                    foreach (potCelluleBean potCellule in potligne.Cells)
                                    {
                                        if (potCellule.potTabpartieBean != null && IDPartie.Contains(potCellule.potTabpartieBean.ID))
                                        {
                                            potCellule.CodeCellCouleur = newpottableau.CodeCouleurpottableau;
                                            potCellule.BeanState = BeanState.UPDATED;
                                            potligne.BeanState = BeanState.UPDATED;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            else
            {
                System.Windows.MessageBox.Show(validateResult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

        }

        // gerrer l'affichage des partie dans le datagrid des partie
        public void ShowAllpartie(bool isChecked)
        {
            // The checkbox only swaps which collection the grid displays and which count the label
            // shows; both collections are kept up to date regardless.
            if (isChecked)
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
                    // The placeholder row has ID 0, which FillDataGridpotWithtableaupartie refuses
                    // to place and DropDataGridpotToRemove removes before appending a real party.
                    dgNoPartieItemsSource.Add(new pottableaupartieBean { Lbpartie = "", Table = 0, Creneau = 0, ID = 0 });
                }
            }
            isShowAllpartieChecked = isChecked;
        }

        /// <summary>
        /// Valider le contenu du formulaire : Savoir si le formulaire a passé la validation des données
        /// A surcharger dans les classes filles si besoin
        /// </summary>
        /// <returns></returns>
        public WorkDoneNoData IspotValid()
        {
            // Checks only the fields needed to build the grid, leaving out the label, date and
            // epreuve type that IsValid also requires.
            bool result = true;
            string message = "";
            string Generalmessage = "";


            if (string.IsNullOrWhiteSpace(TbNbTableMontepot.Text))
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_nb_table_mont;
                result = false;
            }
            if (CbIntervalle.SelectedValue == null)
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_intervalle;
                result = false;
            }
            if (CbHeure.SelectedValue == null || CbMinute.SelectedValue == null)
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_debut_pot;
                result = false;
            }
            if (string.IsNullOrWhiteSpace(TbNbHorraire.Text))
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_horraire;
                result = false;
            }
            if (string.IsNullOrWhiteSpace(TbTableAffiche.Text))
            {
                message = message + "\n" + Mitero.Properties.MiteroRes.Error_nb_table_affiche;
                result = false;
            }
            // The displayed count may not exceed the mounted count: "12" displayed with "10"
            // mounted fails, while non-numeric text in either box skips this comparison.
            if (TbTableAffiche != null && TbNbTableMontepot != null)
            {
                int NbTableAffiche = 0;
                int NbTableMont = 0;
                if (int.TryParse(TbTableAffiche.Text, out NbTableAffiche) && int.TryParse(TbNbTableMontepot.Text, out NbTableMont) && NbTableAffiche > NbTableMont)
                {
                    message = message + "\n" + Mitero.Properties.MiteroRes.Error_Table_Affiche_nombre;
                    result = false;
                }
            }


            // Si tout est Bon
            WorkDoneNoData response;
            if (result)
                response = WorkDoneNoData.OK;
            else
            {
                Generalmessage = Generalmessage + Mitero.Properties.MiteroRes.Error_champ_empty;
                response = WorkDoneNoData.BuildError(WorkDoneStatus.ERROR, Generalmessage + "\n" + message);
            }

            return response;
        }


        /// <summary>
        /// Methodes de gestion du pot
        /// </summary>
        public void Generatepot(bool generatepot)
        {
            // Passing true regenerates without asking; passing false asks for confirmation only
            // when the pot already has rows, and an empty pot is generated directly.
            WorkDoneNoData validateResult = IspotValid();
            if (validateResult.IsOk)
            {
                if (!generatepot)
                {
                    if (pot.ligne_pots.Count > 0)
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.btn_generer_pot, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.No)
                            generatepot = false;
                        else
                            generatepot = true;
                    }
                    else
                        generatepot = true;
                }
                if (generatepot)
                {
                    // From here the next save is told the grid is new, so the rows and cells whose
                    // ids are collected below can be replaced.
                    isNewpot = true;
                    System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
                    // On recupere la liste des identifdants pour la suppression et donc on donne les id non nul
                    listIdLigne = new List<long>();
                    listIdCell = new List<long>();
                    foreach (ligne_pot liane_pot in pot.ligne_pots)
                    {
                        listIdLigne.Add(liane_pot.LIGNE_POT_ID);
                        foreach (cellule_pot cel in liane_pot.cellule_pots)
                        {
                            listIdCell.Add(cel.CELLULE_ID);
                        }
                    }

                    //on vide la grille
                    dgPotItemsSource.Clear();

                    //on affiche la grille
                    DataGridpot.ItemsSource = dgPotItemsSource;

                    //on cree un nouveau pot
                    CreateDataGridpot();

                    //on genere les colonnes du datagrid
                    GenerateColumnDataGridpot();

                    // Selecting the first tableau can raise Cbtableau_SelectionChanged, which
                    // refills the party list for that tableau.
                    Cbtableau.SelectedIndex = 0;
                    // Parties still listed lose their slot, table and cell link, because the rows
                    // they pointed to have been replaced.
                    foreach (pottableaupartieBean partie in dgPartieItemsSource)
                    {
                        partie.Creneau = 0;
                        partie.Table = 0;
                        partie.potCelluleBean = null;
                    }
                    FillDataGridtableaupartie(null);

                    // The first column width is set after the columns are rebuilt; the timer later
                    // resets the first four column widths on each tick.
                    DataGridpot.Columns[0].Width = 80;
                    System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
                }

                // This refill also runs when the user declined regeneration, so the party list
                // always matches the combo selection afterwards.
                ComboBoxItem selectedItem = Cbtableau.SelectedItem as ComboBoxItem;
                List<pottableauBean> pot_TabBeanList = null;
                dgPartieItemsSource.Clear();
                if (selectedItem != null)
                {
                    if (selectedItem.Tag != null)
                    {
                        pot_TabBeanList = new List<pottableauBean>();
                        pot_TabBeanList.Add((pottableauBean)selectedItem.Tag);
                    }
                    FillDataGridtableaupartie(pot_TabBeanList);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(validateResult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Methodes de gestion du DataGridpot
        /// </summary>

        public void GenerateColumnDataGridpot()
        {
            // Only the tracking list is cleared; the columns already in DataGridpot stay, so
            // CreateDataGridpot must remove them first when a grid is rebuilt.
            ListColumnSup.Clear();
            // POT_NB_TABLE decides the column count: a value of 6 yields columns "Table 1" to
            // "Table 6" bound to Cells[0] to Cells[5].
            for (int i = 0; i < pot.POT_NB_TABLE; i++)
            {
                //faire les nouvelle colonnes volatiles pour le DataGridpot

                Mitero.UI.Component.DataGridLabelColumn dataGridLabelColumn = new DataGridLabelColumn();
                dataGridLabelColumn.MinWidth = 100;
                // The Name "Header_N" is parsed by the drop handlers splitting on '_' and by
                // DataGridpot_MouseMove with Substring(7); the Header "Table N" is split on a
                // space, so only the number must follow the first space.
                dataGridLabelColumn.SetValue(FrameworkElement.NameProperty, "Header_" + (i + 1).ToString());
                dataGridLabelColumn.Header = Mitero.Properties.MiteroRes.Table + " " + (i + 1).ToString();
                dataGridLabelColumn.CellStyle = new System.Windows.Style();

                Binding myBinding = new Binding();
                // Each column reads the party label of cell i on the row.
                myBinding.Path = new System.Windows.PropertyPath("Cells[" + i.ToString() + "].Lbpartie");
                myBinding.NotifyOnSourceUpdated = true;
                dataGridLabelColumn.Binding = myBinding;

                Binding myBackgroundBinding = new Binding();
                myBackgroundBinding.Path = new System.Windows.PropertyPath("Cells[" + i.ToString() + "].CodeCellCouleur");
                myBackgroundBinding.NotifyOnSourceUpdated = true;
                // The cell colour string is turned into a Brush by the converter and applied
                // through the cell style's Background setter.
                myBackgroundBinding.Converter = new Mitero.UI.Converter.StringToBrushConverter();
                Setter CellStylebinding = new Setter { Property = Control.BackgroundProperty, Value = myBackgroundBinding };
                dataGridLabelColumn.CellStyle.Setters.Add(CellStylebinding);

                Binding myEnabledBinding = new Binding();
                // The cell style's IsEnabled setter is bound so disabled table cells cannot be
                // edited.
                myEnabledBinding.Path = new System.Windows.PropertyPath("Cells[" + i.ToString() + "].IsEnable");
                myEnabledBinding.NotifyOnSourceUpdated = true;
                Setter CellenabledStylebinding = new Setter { Property = Control.IsEnabledProperty, Value = myEnabledBinding };
                dataGridLabelColumn.CellStyle.Setters.Add(CellenabledStylebinding);

                ListColumnSup.Add(dataGridLabelColumn);
                DataGridpot.Columns.Add(dataGridLabelColumn);
            }
        }
        private string getNextCreneau(string creneau, int interval)
        {
            // The slot text is parsed as a TimeSpan, the interval added, and the result formatted
            // as hours and minutes: "09:45" with 30 gives "10:15", and "23:45" with 30 gives
            // "00:15" because only the hours part is printed. Text that TimeSpan.Parse rejects
            // throws.
            TimeSpan unTimeSpan = TimeSpan.Parse(creneau);
            unTimeSpan += TimeSpan.FromMinutes(interval);
            string hourInterval = unTimeSpan.ToString(@"hh\:mm");
            return hourInterval;
        }

        /// <summary>
        /// Methodes de gestion du potLigneBean
        /// </summary>
        public void CreateDataGridpot()
        {
            // The previous generated columns are removed before rows are recreated.
            foreach (Mitero.UI.Component.DataGridLabelColumn datagrid in ListColumnSup)
            {
                DataGridpot.Columns.Remove(datagrid);
            }

            int NbTranche = (int)pot.POT_NB_TRANCHE;
            int NbTable = (int)pot.POT_NB_TABLE;
            int heure = (int)pot.POT_HEURE;
            int minute = (int)pot.POT_MINUTE;
            int interval = (int)pot.POT_NB_INTERVALLE;
            // The first slot label is built from the pot start time, for example 9 and 5 give
            // "09:05".
            string creneau = string.Format("{0:00}:{1:00}", heure, minute);


            // Rows are numbered from 1 to NbTranche; three slots from 14:00 at 20 minutes give
            // 14:00, 14:20 and 14:40.
            for (int i = 1; i <= NbTranche; i++)
            {
                //on crée le nouveau potLigneBean
                WorkDone<potLigneBean> createcreneaupot = potService.CreateLigne(DbContext, pot.POT_ID, i, creneau, NbTable, (int)pot.POT_NB_TABLE_MAX);
                // A row the service fails to create is skipped without a message, but the time
                // still advances, so that slot number and time are simply missing from the grid.
                if (createcreneaupot.IsOk)
                    dgPotItemsSource.Add(createcreneaupot.Data);

                creneau = getNextCreneau(creneau, interval);
            }
            // A fresh generation is unsaved work, so the save button turns red on the next timer
            // tick.
            BeanKey.IsModified = true;
        }



        /// <summary>
        /// Methodes de gestion des pot dans la combo des tableaux
        /// </summary>
        public void FillCbtableaux()
        {
            // Each tableau becomes an item coloured with its colour code, which must be a string
            // the WPF brush converter accepts, such as a colour name or a hex code; a null code
            // leaves the background unset.
            CbtableaupotItemsSource.Clear();
            if (Selectedpottableaux != null)
            {
                foreach (pottableauBean pot_TAB in Selectedpottableaux)
                {
                    string colorName = pot_TAB.CodeCouleurpottableau;
                    Brush brush = null;
                    if (colorName != null)
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(Brush));
                        brush = (Brush)converter.ConvertFrom(colorName);
                    }
                    CbtableaupotItemsSource.Add(new ComboBoxItem { Background = brush, Content = pot_TAB.divisionLibelle, Tag = pot_TAB });
                }
            }
            // Selecting the first item can raise Cbtableau_SelectionChanged, which refills the
            // party list.
            Cbtableau.SelectedIndex = 0;
        }

        /// <summary>
        /// Methodes de gestion des ligne dans le datagrid
        /// </summary>
        public void FillDataGridpot()
        {
            dgPotItemsSource.Clear();

            // The service builds the rows from the pot and the current party list, so
            // dgPartieItemsSource should be filled before this call.
            WorkDone<IEnumerable<potLigneBean>> generateTable = potService.SearchAllCellpot(DbContext, pot, dgPartieItemsSource);

            if (generateTable.IsOk)
            {
                IEnumerable<potLigneBean> rowpotBean = generateTable.Data;
                foreach (potLigneBean ligne in rowpotBean)
                {

                    //On les ajoute dans la source
                    dgPotItemsSource.Add(ligne);
                }
            }
            else
            {
                // On failure the grid is left empty, the user sees the service message, and it is
                // logged.
                System.Windows.MessageBox.Show(generateTable.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(generateTable.ErrorMessage);
            }
        }


        public void AddDataGridpot()
        {
            //pour l'ajout, on utilise seulement le modéle du creneau

            string LigneLb = dgPotItemsSource.Last().LigneLb;
            string creneau = getNextCreneau(LigneLb, (int)pot.POT_NB_INTERVALLE);

            int nmordre = dgPotItemsSource.Last().NmOrdre;


            WorkDone<potLigneBean> addpotCreneau = potService.CreateLigne(DbContext, pot.POT_ID, nmordre + 1, creneau, (int)pot.POT_NB_TABLE, (int)pot.POT_NB_TABLE_MAX);
            if (addpotCreneau.IsOk)
            {
                dgPotItemsSource.Add(addpotCreneau.Data);
                // The slot count grows only when the service created the row.
                pot.POT_NB_TRANCHE = pot.POT_NB_TRANCHE + 1;
            }
        }

        public void RemoveDataGridpot()
        {
            // The target row is the grid's CurrentItem; without one nothing is removed.
            MessageBoxResult result = System.Windows.MessageBox.Show("Êtes-vous sur de vouloir supprimer cette tranche horaire ?", Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                potLigneBean potLigneBean = DataGridpot.CurrentItem as potLigneBean;
                if (potLigneBean == null)
                    return;
                // The row is flagged UPDATED and kept in deletedpotLigneBean for Save; the other
                // rows keep their NmOrdre, so slot numbers can have gaps afterwards.
                potLigneBean.BeanState = BeanState.UPDATED;
                deletedpotLigneBean.Add(potLigneBean);
                dgPotItemsSource.Remove(potLigneBean);
                pot.POT_NB_TRANCHE = pot.POT_NB_TRANCHE - 1;

            }

        }

        public void HoraireDepuisDataGridpot()
        {
            //Datacontext de la cellule modifiée
            potLigneBean potLigneBean = null;
            // Declining leaves potLigneBean null and the method returns without changes.
            MessageBoxResult result = System.Windows.MessageBox.Show("Êtes-vous sur de vouloir modifier ces tranches horaire ?", Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                potLigneBean = DataGridpot.CurrentItem as potLigneBean;
            }
            if (potLigneBean == null)
                return;
            //nouvelleheure de la cellule 
            string nouevelhorraire = potLigneBean.LigneLb;

            // The position in DataGridpot.Items is used as the index into dgPotItemsSource, which
            // holds only while the grid view is neither sorted nor filtered.
            int potLigneBeanlineNM = DataGridpot.Items.IndexOf(potLigneBean);


            // Every row after the edited one gets its time recomputed from the previous row: row 2
            // set to "10:00" at 20 minutes gives "10:20" and "10:40" to rows 3 and 4, and the
            // party times of those rows follow.
            for (int i = potLigneBeanlineNM + 1; i < dgPotItemsSource.Count; i++)
            {
                string newCreneau = getNextCreneau(nouevelhorraire, (int)pot.POT_NB_INTERVALLE);
                dgPotItemsSource[i].LigneLb = newCreneau;
                ChangeHeurePotLigneBean(dgPotItemsSource[i], newCreneau);
                nouevelhorraire = newCreneau;
            }
            BeanKey.IsModified = true;
        }

        public void LierPotDataGridpot()
        {
            PopupLierPot lierPot = new PopupLierPot();
            lierPot.Owner = System.Windows.Application.Current.MainWindow;
            // The popup shows this pot's label as the child.
            lierPot.PotFils.Content = pot.POT_LB;

            potSearchCriterion potSearch = new potSearchCriterion();

            // "( Aucun )" is always the first choice and selected by default.
            lierPot.ListPots.Items.Clear();
            lierPot.ListPots.Items.Add("( Aucun )");
            lierPot.ListPots.SelectedIndex = 0;

            String val = "";
            // Global.PotLies is read as a flat list of pairs, a pot label followed by the label of
            // the pot it is linked to; the pair matching this pot supplies the value to preselect.
            for (int i = 0; i < Global.PotLies.Count; i += 2)
            {
                if (Global.PotLies[i] == pot.POT_LB)
                    val = Global.PotLies[i + 1];
            }

            // Every pot found by an empty criterion is listed except this one, compared by label.
            WorkDone<IEnumerable<potBean>> result = potService.Searchpot(DbContext, potSearch);
            foreach (potBean pot in result.Data)
            {
                if (pot.potLB != this.pot.POT_LB)
                    lierPot.ListPots.Items.Add(pot.potLB);
            }

            // When a link is known, the entry with the same text is selected.
            if (val != "")
            {
                for (int i = 0; i < lierPot.ListPots.Items.Count; i++)
                {
                    if (lierPot.ListPots.Items[i].ToString() == val)
                        lierPot.ListPots.SelectedIndex = i;
                }
            }

            lierPot.ShowDialog();
        }

        /// <summary>
        /// Methodes de gestion des pot dans le Datagrid tableaupartie
        /// </summary>
        public void FillDataGridtableaupartie(List<pottableauBean> potTabBeanList = null)
        {
            // Both lists are cleared and refilled with the same bean instances, so an edit to a
            // party bean shows in both grids.
            dgPartieItemsSource.Clear();
            dgNoPartieItemsSource.Clear();
            //Obtenir toutes les équipes
            var potTabPartie = potService.SearchtableaupartieOfpottableau(DbContext, potTabBeanList, pot, Selectedpottableaux, dgPotItemsSource);
            if (potTabPartie.IsOk)
            {
                IEnumerable<pottableaupartieBean> pot_tableaupartieBeanList = potTabPartie.Data;
                foreach (pottableaupartieBean pot_tableaupartieBean in pot_tableaupartieBeanList)
                {
                    dgPartieItemsSource.Add(pot_tableaupartieBean);
                    dgNoPartieItemsSource.Add(pot_tableaupartieBean);
                }
                //retirer des liste les tableau partie déjà présent sur le pot !!
                foreach (potLigneBean line in dgPotItemsSource)
                {
                    foreach (potCelluleBean cell in line.Cells)
                    {
                        pottableaupartieBean partietoremove = dgPartieItemsSource.FirstOrDefault(p => p.ID == cell.Idtableaupartie);
                        if (partietoremove != null)
                        {
                            dgNoPartieItemsSource.Remove(partietoremove);
                        }
                    }
                }
                // Global.NetworkPotLies holds groups of pot labels; every other label in any group
                // containing this pot is collected, so a pot present in two groups can be
                // collected twice.
                List<string> linkpot = new List<string>();
                for (int i = 0; i < Global.NetworkPotLies.Count; i++)
                {
                    if (!Global.NetworkPotLies[i].Contains(pot.POT_LB))
                        continue;
                    for (int m = 0; m < Global.NetworkPotLies[i].Count; m++)
                    {
                        if (Global.NetworkPotLies[i][m] != pot.POT_LB)
                            linkpot.Add(Global.NetworkPotLies[i][m]);
                    }
                }

                foreach (string potname in linkpot)
                {
                    potSearchCriterion potSearchCriterion = new potSearchCriterion();
                    potSearchCriterion.potLB = potname;
                    // The linked pot is looked up by label and the first match used, so at least
                    // one pot with that label must exist.
                    List<potBean> listpot = potService.Searchpot(DbContext, potSearchCriterion).Data.ToList<potBean>();
                    long idlinkpot = listpot[0].ID;

                    List<cellule_pot> listcell = potService.SearchUsedCells(DbContext, idlinkpot).Data;

                    // Parties already used in the linked pot, compared by full label, are removed
                    // from the list. After RemoveAt, nb is stepped back so the item moved into
                    // that index is checked, and setting nbcell to Count leaves the inner loop: a
                    // match at index 3 removes it and index 3 is tested again.
                    for (int nb = 0; nb < dgPartieItemsSource.Count; nb++)
                    {
                        for (int nbcell = 0; nbcell < listcell.Count; nbcell++)
                        {
                            if (dgPartieItemsSource[nb].LbpartieComplet == listcell[nbcell].CELL_LB_PARTIE)
                            {
                                dgPartieItemsSource.RemoveAt(nb);
                                nb--;
                                nbcell = listcell.Count;
                            }
                        }
                    }
                    for (int nb = 0; nb < dgNoPartieItemsSource.Count; nb++)
                    {
                        for (int nbcell = 0; nbcell < listcell.Count; nbcell++)
                        {
                            if (dgNoPartieItemsSource[nb].LbpartieComplet == listcell[nbcell].CELL_LB_PARTIE)
                            {
                                dgNoPartieItemsSource.RemoveAt(nb);
                                nb--;
                                nbcell = listcell.Count;
                            }
                        }
                    }
                }
            }

            // The label gets the full count here, but ShowAllpartie then sets it again according
            // to the checkbox.
            LbNbtableau.Content = dgPartieItemsSource.Count();
            ShowAllpartie(isShowAllpartieChecked);
        }

        /// <summary>
        /// Methodes de gestion du datagridpot après avoir changé une cellule grace au textbox
        /// </summary>
        /// <param name="beanTab"></param>
        private void FillDataGridpotWithtableaupartie(pottableaupartieBean beanTab)
        {
            // The highest slot number and the displayed table count bound the accepted values;
            // int.Parse throws if TbTableAffiche is not an integer, and Max throws on an empty
            // grid.
            int maxCreneau = dgPotItemsSource.Max(p => p.NmOrdre);
            int maxTable = int.Parse(TbTableAffiche.Text.ToString());
            // These locals shadow the fields of the same names, so a rollback here does not
            // disturb the values used by drag and drop.
            int oldPlaceTable = 0;
            int oldPlaceCreneau = 0;
            bool haserror = false;
            bool editok = true;
            // Placement happens only for a table from 1 to the displayed count, a slot from 1 to
            // the highest NmOrdre and a real party; the ID 0 placeholder and out-of-range entries
            // change nothing.
            if (1 <= beanTab.Table && beanTab.Table <= maxTable && (beanTab.Creneau >= 1) && (beanTab.Creneau <= maxCreneau) && beanTab.ID != 0)
            {
                // A slot number in range can still be missing after a row was removed.
                if (!dgPotItemsSource.Any(p => p.NmOrdre == beanTab.Creneau))
                {
                    System.Windows.MessageBox.Show("le n° de créneau horaire spécifié a été supprimé du POT ! Veuillez en indiquer une autre", Mitero.Properties.MiteroRes.MessageBox_Title_Error);
                    return;
                }

                potLigneBean potLigneBean = new potLigneBean();

                potLigneBean = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == beanTab.Creneau);
                int i = 0;
                // The loop walks to the cell whose 1-based position equals the typed table number.
                foreach (potCelluleBean newCell2 in potLigneBean.Cells)
                {
                    i++;

                    if (i != beanTab.Table)
                        continue;
                    // An enabled empty target needs no checks; an occupied one is compared with
                    // where this party currently sits.
                    if (newCell2.IsEnabled)
                    {
                        if (newCell2.Idtableaupartie == null)
                            continue;
                        foreach (var line in dgPotItemsSource)
                        {
                            //Recuperer la cellule de la position du drag cell
                            potCelluleBean cell = line.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                            if (cell != null)
                            {
                                oldPlaceCreneau = line.NmOrdre;
                                oldPlaceTable = cell.NmTable;
                            }
                        }
                        // The target is taken by another party: Yes sends that occupant back to
                        // the unplaced list with slot and table reset and its cell link cleared,
                        // while No restores the typed values to the party's current place.
                        if (oldPlaceTable != beanTab.Table || oldPlaceCreneau != beanTab.Creneau)
                        {
                            editok = true;
                            MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.Error_Table_full, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (result == MessageBoxResult.Yes)
                            {
                                // The occupant is looked up only in the current party list, so an
                                // occupant from another tableau is not reset here.
                                pottableaupartieBean testeRemove = dgPartieItemsSource.FirstOrDefault(p => p.ID == newCell2.Idtableaupartie);
                                if (testeRemove != null)
                                {
                                    dgNoPartieItemsSource.Add(testeRemove);
                                    testeRemove.Creneau = 0;
                                    testeRemove.Table = 0;
                                    if (testeRemove.potCelluleBean != null)
                                    {
                                        testeRemove.potCelluleBean.potTabpartieBean = null;
                                    }
                                    testeRemove.potCelluleBean = null;
                                    testeRemove.BeanState = BeanState.UPDATED;
                                }
                            }
                            else
                            {
                                haserror = true;
                                beanTab.Creneau = oldPlaceCreneau;
                                beanTab.Table = oldPlaceTable;
                            }
                        }
                        else
                        {
                            // The party already sits in that cell, so nothing needs to move.
                            haserror = true;
                        }
                    }
                    else
                    {
                        // A disabled cell refuses the party, which returns to its current place or
                        // to 0 and 0 if it was not placed.
                        haserror = true;

                        foreach (var line in dgPotItemsSource)
                        {
                            //Recuperer la cellule de la position du drag cell
                            potCelluleBean cell = line.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                            if (cell != null)
                            {
                                oldPlaceCreneau = line.NmOrdre;
                                oldPlaceTable = cell.NmTable;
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
                        System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_mauvais_drop, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                if (haserror)
                    return;
                if (editok)
                {
                    // On vide les cellule precedemment vide
                    foreach (potLigneBean line in dgPotItemsSource)
                    {
                        //Recuperer la cellule de la position du drag cell
                        potCelluleBean cell = line.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                        if (cell == null)
                        {
                            continue;
                        }

                        if (cell.NmTable == beanTab.Table && line.NmOrdre == beanTab.Creneau)
                        {
                            haserror = true;
                            continue;
                        }
                        cell.Lbpartie = null;
                        cell.CodeCellCouleur = null;
                        cell.Idtableaupartie = null;
                        cell.potTabpartieBean = null;
                        if (cell.ID != 0)
                        {
                            cell.BeanState = BeanState.UPDATED;
                            line.BeanState = BeanState.UPDATED;
                        }
                    }
                    if (haserror)
                        return;
                    potLigneBean = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == beanTab.Creneau);
                    i = 0;
                    foreach (potCelluleBean newCell in potLigneBean.Cells)
                    {
                        i++;
                        if (i != beanTab.Table)
                            continue;
                        // The target cell takes the party's label, id, colour and table number,
                        // overwriting anything an evicted occupant left there.
                        newCell.Lbpartie = beanTab.LbpartieComplet;
                        newCell.IdLigne = potLigneBean.ID;
                        newCell.Idtableaupartie = beanTab.ID;
                        newCell.CodeCellCouleur = beanTab.CodeCouleur;
                        newCell.NmTable = beanTab.Table;
                        pottableaupartieBean testeRemove = dgPartieItemsSource.FirstOrDefault(p => p.ID == newCell.Idtableaupartie);
                        // A placed party leaves the unplaced list, the counter is refreshed, and
                        // the placeholder is added when that list becomes empty.
                        if (testeRemove != null)
                        {
                            dgNoPartieItemsSource.Remove(testeRemove);
                            if (isShowAllpartieChecked)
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
                        // The cell and the party point at each other, and later moves and removals
                        // follow these links.
                        newCell.potTabpartieBean = beanTab;
                        beanTab.potCelluleBean = newCell;

                        potLigneBean.BeanState = BeanState.UPDATED;
                        newCell.BeanState = BeanState.UPDATED;


                    }
                }
            }
        }




        // gerer le visuel des lignes 
        // On cherche une cellule en partcourant l'arbre de visualisation
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            // Depth-first search that returns the first descendant of type T, fully exploring each
            // child before the next sibling; null when there is none.
            T child = default(T);
            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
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

        // On obtient ici la cellule correspondant as la ligne et a la colonne identifiée
        public DataGridCell GetCell(int row, int column)
        {
            // The row container is fetched first; its cells presenter may be missing when the row
            // is virtualized, in which case the row is scrolled into view and the search repeated.
            var rowContainer = GetRow(row);
            if (rowContainer != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                // try to get the cell but it may possibly be virtualized
                if (presenter == null)
                {
                    /* now try to bring into view and retreive the cell */
                    DataGridpot.ScrollIntoView(rowContainer, DataGridpot.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                // The cell is the presenter's container at the column index.
                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

                return cell;
            }
            else
                return null;

        }

        // On obtient ici la ligne correspondant a la ligne identifiée
        public DataGridRow GetRow(int index)
        {
            // ContainerFromIndex gives null for rows not yet generated; a layout pass and
            // scrolling the item into view make the grid create the container. An index outside
            // Items throws.
            var row = (DataGridRow)DataGridpot.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                DataGridpot.UpdateLayout();
                DataGridpot.ScrollIntoView(DataGridpot.Items[index]);
                row = (DataGridRow)DataGridpot.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }


        // On cherche une cellule en partcourant l'arbre de visualisation
        public DataGridCell GetCellTableauPartie(int row, int column)
        {
            // Same lookup as GetCell, applied to the party grid.
            var rowContainer = GetRowTableauPartie(row);
            if (rowContainer != null)
            {
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                // try to get the cell but it may possibly be virtualized
                if (presenter == null)
                {
                    /* now try to bring into view and retreive the cell */
                    DataGridtableaupartie.ScrollIntoView(rowContainer, DataGridtableaupartie.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

                return cell;
            }
            else
                return null;

        }


        // On obtient ici la ligne correspondant a la ligne identifiée
        public DataGridRow GetRowTableauPartie(int index)
        {
            // Same row generation as GetRow, applied to the party grid.
            var row = (DataGridRow)DataGridtableaupartie.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                DataGridtableaupartie.UpdateLayout();
                DataGridtableaupartie.ScrollIntoView(DataGridtableaupartie.Items[index]);
                row = (DataGridRow)DataGridtableaupartie.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }


        #endregion

        #region events 


        /// <summary>
        /// Sauvegarder dans la base de données
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Enregistrer_Click(object sender, RoutedEventArgs e)
        {
            // Validation comes before saving; the event is marked handled only when validation
            // passed, whether or not the save succeeded.
            WorkDoneNoData validateResult = IsValid();
            if (validateResult.IsOk)
            {
                WorkDoneNoData saveResult = Save();
                if (!saveResult.IsOk)
                {
                    System.Windows.MessageBox.Show(saveResult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                e.Handled = true;
            }
            else
            {
                System.Windows.MessageBox.Show(validateResult.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);

            }
        }
        /// <summary>
        /// Gerer le drag partout : du DataGrid des equipe aux cellule du pot
        /// </summary>
        /// <param name="dragItem"></param>
        /// <param name="dataGrid"></param>
        /// <param name="dropRow"></param>
        /// <param name="dropCell"></param>
        private void DropDataGridtableaupartieTopot(pottableaupartieBean dragItem, DataGrid dataGrid, DataGridRow dropRow, DataGridCell dropCell)
        {
            pottableaupartieBean beanTab = null;
            // Dropping outside a row or cell does nothing.
            if (dropRow == null || dropCell == null)
                return;
            bool doRollBack = false;
            bool editok = true;
            string strcolumn = "";
            potLigneBean line = dropRow.DataContext as potLigneBean;
            // The table number comes from the column header "Table N", split on a space, and gives
            // the cell index N - 1.
            strcolumn = dropCell.Column.Header.ToString();
            string[] column = strcolumn.Split(' ');
            int coll = int.Parse(column[1]);
            potCelluleBean cell = line.Cells[coll - 1];
            // The dragged item is resolved to the instance in the current party list by ID; a
            // party not in that list is not placed.
            beanTab = dgPartieItemsSource.FirstOrDefault(p => p.ID == dragItem.ID);
            // The party grid position is kept so keyboard focus can be put back on that list after
            // the drop.
            int index2 = DataGridtableaupartie.Items.IndexOf(DataGridtableaupartie.CurrentItem);
            if (beanTab == null)
                return;


            // le nombre de cellule possible doit correspondre au nombre de table
            int targetCellCreneau = line.NmOrdre;
            int maxcol = coll;

            potLigneBean newpotLigne = new potLigneBean();
            // The target row is looked up again by its slot number.
            newpotLigne = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == targetCellCreneau);

            int i = 0;
            foreach (potCelluleBean newCell2 in newpotLigne.Cells)
            {
                i++;
                if (i != maxcol)
                    continue;
                // An enabled empty cell passes; an occupied one asks before evicting its occupant.
                if (newCell2.IsEnabled)
                {
                    if (newCell2.Idtableaupartie == null)
                        continue;
                    MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.Error_Table_full, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        pottableaupartieBean testeRemove2 = dgPartieItemsSource.FirstOrDefault(p => p.ID == newCell2.Idtableaupartie);
                        if (testeRemove2 != null)
                        {
                            dgNoPartieItemsSource.Add(testeRemove2);
                            testeRemove2.Creneau = 0;
                            testeRemove2.Table = 0;
                            if (testeRemove2.potCelluleBean != null)
                            {
                                testeRemove2.potCelluleBean.potTabpartieBean = null;
                            }
                            testeRemove2.potCelluleBean = null;
                            testeRemove2.BeanState = BeanState.UPDATED;
                        }
                    }
                    else
                    {
                        // On No, the party takes Creneau and Table from the oldPlace fields, which
                        // this method sets in its disabled-cell branch.
                        doRollBack = true;
                        //on refait la manip a l'envers
                        beanTab.Creneau = oldPlaceCreneau;
                        beanTab.Table = oldPlaceTable;
                    }
                }
                else
                {
                    // A disabled cell refuses the drop, and the party keeps its current place,
                    // found by scanning the grid, or 0 and 0 when unplaced.
                    doRollBack = true;
                    foreach (var line2 in dgPotItemsSource)
                    {
                        //Recuperer la cellule de la position du drag cell
                        potCelluleBean cell2 = line2.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                        if (cell2 != null)
                        {
                            oldPlaceCreneau = line2.NmOrdre;
                            oldPlaceTable = cell2.NmTable;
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
                    System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_mauvais_drop, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            if (doRollBack)
                return;
            if (editok)
            {
                // On vide les cellule precedemment vide
                foreach (potLigneBean line2 in dgPotItemsSource)
                {
                    //Recuperer la cellule de la position du drag cell
                    potCelluleBean cell2 = line2.Cells.FirstOrDefault(c => c.Idtableaupartie == beanTab.ID);
                    if (cell2 == null)
                    {
                        continue;
                    }

                    if (cell2.NmTable == maxcol && line2.NmOrdre == targetCellCreneau)
                    {
                        doRollBack = true;
                        continue;
                    }

                    cell2.Lbpartie = null;
                    cell2.CodeCellCouleur = null;
                    cell2.Idtableaupartie = null;
                    cell2.potTabpartieBean = null;
                    if (cell2.ID != 0)
                    {
                        cell2.BeanState = BeanState.UPDATED;
                        line2.BeanState = BeanState.UPDATED;
                    }
                }
                if (doRollBack)
                    return;
                newpotLigne = dgPotItemsSource.FirstOrDefault(l => l.NmOrdre == targetCellCreneau);

                i = 0;
                foreach (potCelluleBean newCell in newpotLigne.Cells)
                {
                    i++;
                    if (i != maxcol)
                        continue;

                    // On deplace les équipe ici, dans le datagrid Pot
                    beanTab.Table = coll;
                    beanTab.Creneau = targetCellCreneau;
                    newCell.Lbpartie = beanTab.LbpartieComplet;
                    newCell.IdLigne = newpotLigne.ID;
                    newCell.Idtableaupartie = beanTab.ID;
                    newCell.CodeCellCouleur = beanTab.CodeCouleur;
                    newCell.NmTable = beanTab.Table;
                    pottableaupartieBean testeRemove = dgPartieItemsSource.FirstOrDefault(p => p.ID == newCell.Idtableaupartie);
                    // The placed party leaves the unplaced list, the counter is refreshed, and the
                    // placeholder is added when that list becomes empty.
                    if (testeRemove != null)
                    {
                        dgNoPartieItemsSource.Remove(testeRemove);
                        if (isShowAllpartieChecked)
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
                    newCell.potTabpartieBean = beanTab;
                    beanTab.potCelluleBean = newCell;
                    newpotLigne.BeanState = BeanState.UPDATED;
                    newCell.BeanState = BeanState.UPDATED;

                    try
                    {
                        // After the placed party left the list, an index one past the end is
                        // stepped back to the new last row before focus moves.
                        if (index2 == DataGridtableaupartie.Items.Count)
                        {
                            index2--;
                        }
                        if (!(index2 == -1))
                        {
                            var From = GetCell(dropRow.GetIndex(), 1); // open cell from the source datagrid  
                            // Focus goes to the first cell of that party row and its TextBlock, so
                            // the arrow-key navigation in TexBoxPartie_PreviewKeyDown can continue
                            // from the list.
                            DataGridCell cell4 = GetCellTableauPartie(index2, 0);
                            cell4.Focus();
                            TextBlock tl2 = GetVisualChild<TextBlock>(cell4);
                            tl2.Focus();
                            tl2.Focusable = true;
                            tl2.Focus();
                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gerer le drag partout : du DataGrid du pot au DataGrid du pot
        /// </summary>
        /// <param name="dragItem"></param>
        /// <param name="dataGrid"></param>
        /// <param name="dropRow"></param>
        /// <param name="dropCell"></param>
        private void DropDataGridpotTopot(potLigneBean dragItem, DataGrid dataGrid, DataGridRow dropRow, DataGridCell dropCell)
        {
            if (dropRow != null && dropCell != null)
            {

                int oldCellTable;
                bool doRollBack = false;
                string strcolumn = "";
                int newCell = 0;
                potLigneBean line = dropRow.DataContext as potLigneBean;
                // Both rows are flagged UPDATED before any check, so even a refused or unchanged
                // drop marks them for saving.
                line.BeanState = BeanState.UPDATED;
                dragItem.BeanState = BeanState.UPDATED;
                // The target table number comes from the column Name "Header_N"; the source number
                // comes from the grid's CurrentColumn, the column where the drag started.
                object coll = dropCell.Column.GetValue(Control.NameProperty);
                strcolumn = coll.ToString();
                string[] column = strcolumn.Split('_');
                newCell = int.Parse(column[1]);
                potCelluleBean newCellBean = line.Cells[newCell - 1];
                int targetCellCreneau = line.NmOrdre;
                int targetCellTable = newCell;
                coll = dataGrid.CurrentColumn.GetValue(Control.NameProperty);
                strcolumn = coll.ToString();
                string[] column2 = strcolumn.Split('_');
                oldCellTable = int.Parse(column2[1]);
                newCell = int.Parse(column[1]);
                int sourceCellCreneau = dragItem.NmOrdre;
                // le nombre de cellule possible doit correspondre au nombre de table
                if (targetCellCreneau == sourceCellCreneau && targetCellTable == oldCellTable)
                {
                    return;
                }
                if (newCellBean.IsEnabled)
                {
                    // An occupied target asks first: Yes sends its linked party back to the
                    // unplaced list with slot and table reset, and No cancels the move.
                    if (newCellBean.Idtableaupartie != null)
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.Error_Table_full, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            doRollBack = false;
                            pottableaupartieBean testeRemove2 = newCellBean.potTabpartieBean;
                            if (testeRemove2 != null)
                            {
                                dgNoPartieItemsSource.Add(testeRemove2);
                                testeRemove2.Creneau = 0;
                                testeRemove2.Table = 0;
                                if (testeRemove2.potCelluleBean != null)
                                {
                                    testeRemove2.potCelluleBean.potTabpartieBean = null;
                                }
                                testeRemove2.potCelluleBean = null;
                                testeRemove2.BeanState = BeanState.UPDATED;

                            }
                        }
                        else
                        {
                            doRollBack = true;
                        }
                    }
                    // if user want the swap
                    if (!doRollBack)
                    {
                        // The source cell is found by its table number and is moved only when it
                        // holds both a label and a colour.
                        potCelluleBean oldCellBean = dragItem.Cells.FirstOrDefault(c => c.NmTable == oldCellTable);
                        // si les equipe sont pas vide
                        if (oldCellBean != null && oldCellBean.Lbpartie != null && oldCellBean.CodeCellCouleur != null)
                        {
                            if (oldCellBean != null && oldCellBean.potTabpartieBean != null)
                            {
                                // The moved party's old slot and table are cleared first and set
                                // again below from the target row and column.
                                oldCellBean.potTabpartieBean.Creneau = 0;
                                oldCellBean.potTabpartieBean.Table = 0;
                            }
                            if (newCellBean == null)
                            {
                                newCellBean = new potCelluleBean();
                            }
                            // The target cell takes the moved party's id, row, label, table number
                            // and colour, and is flagged UPDATED.
                            newCellBean.Idtableaupartie = oldCellBean.Idtableaupartie;
                            newCellBean.IdLigne = (line.ID);
                            newCellBean.Lbpartie = (oldCellBean.Lbpartie.ToString());
                            newCellBean.NmTable = (targetCellTable);
                            newCellBean.CodeCellCouleur = oldCellBean.CodeCellCouleur;
                            newCellBean.BeanState = BeanState.UPDATED;
                            if (dragItem != null && dragItem != null && (targetCellCreneau != sourceCellCreneau || targetCellTable != oldCellTable))
                            {
                                // The source cell is emptied, and a saved source cell is flagged
                                // UPDATED together with its row, found through IdLigne.
                                oldCellBean.Lbpartie = null;
                                oldCellBean.CodeCellCouleur = null;
                                oldCellBean.Idtableaupartie = null;
                                if (oldCellBean.ID != 0)
                                {
                                    oldCellBean.BeanState = BeanState.UPDATED;
                                    potLigneBean newpotLigneBean = dgPotItemsSource.FirstOrDefault(l => l.ID == oldCellBean.IdLigne);
                                    if (newpotLigneBean != null)
                                        newpotLigneBean.BeanState = BeanState.UPDATED;
                                }
                            }



                            // The links are transferred: the target's previous party loses its
                            // cell, and the moved party is linked to the target cell.
                            pottableaupartieBean Tabpartieditbynewcell = newCellBean.potTabpartieBean;
                            pottableaupartieBean TabpartieEdittHere = newCellBean.potTabpartieBean = oldCellBean.potTabpartieBean;
                            oldCellBean.potTabpartieBean = null;
                            if (Tabpartieditbynewcell != null)
                            {
                                Tabpartieditbynewcell.potCelluleBean = null;
                            }
                            if (TabpartieEdittHere != null)
                            {
                                TabpartieEdittHere.potCelluleBean = newCellBean;
                            }
                            if (newCellBean.potTabpartieBean != null)
                            {
                                // The slot is the row's NmOrdre.
                                newCellBean.potTabpartieBean.Creneau = line.NmOrdre;
                                newCellBean.potTabpartieBean.Table = newCell;
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_mauvais_drop, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                // Selection is cleared so the next mouse move does not start a drag from the cell
                // just moved.
                dataGrid.UnselectAll();
            }
            else
            {
                // A drop outside a cell gets the wrong-drop message.
                System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_mauvais_drop, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Gerer le drag partout : du DataGrid du pot au DataGrid du pot dans le vide
        /// </summary>
        /// <param name="dragItem"></param>
        /// <param name="dragForm"></param>
        /// <param name="IndexRow"></param>
        private void DropDataGridpotToRemove(potLigneBean dragItem, DataGrid dragForm, int IndexRow)
        {
            int oldCell;
            string strcolumn = "";
            // The source table comes from the Name of the column where the drag started; a blank
            // Name ends the removal.
            object coll = dragForm.CurrentColumn.GetValue(Control.NameProperty);
            strcolumn = coll.ToString();
            if (string.IsNullOrWhiteSpace(strcolumn))
                return;
            string[] column = strcolumn.Split('_');
            oldCell = int.Parse(column[1]);
            //on recupere la celule visé par le drag
            potCelluleBean oldCellBean = dragItem.Cells.FirstOrDefault(c => c.NmTable == oldCell);
            if (oldCellBean == null)
                return;

            // A party in the current list returns to the unplaced list with slot and table 0 and
            // is flagged UPDATED; a placeholder that is the list's only row is removed first.
            pottableaupartieBean pottableaupartieremove = dgPartieItemsSource.FirstOrDefault(p => p.ID == oldCellBean.Idtableaupartie);
            if (pottableaupartieremove != null)
            {
                pottableaupartieremove.Creneau = 0;
                pottableaupartieremove.Table = 0;
                pottableaupartieremove.BeanState = BeanState.UPDATED;
                //on retire les numeros de creneau de la index primaire
                if ((dgNoPartieItemsSource.Count == 1) && (dgNoPartieItemsSource[0].ID == 0))
                {
                    dgNoPartieItemsSource.RemoveAt(0);
                }
                //on ajout ne dernier la partie dans le datagrid avec les numeros a nuls
                dgNoPartieItemsSource.Add(pottableaupartieremove);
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
                //on assigne pour la modification 
                pottableauBean pottableau = Selectedpottableaux.FirstOrDefault(pottableau => pottableau.TabpartieList.Any(pottableaupartie => pottableaupartie.ID == oldCellBean.Idtableaupartie));
                if (pottableau != null)
                {
                    pottableaupartieremove = pottableau.TabpartieList.First(pottableaupartie => pottableaupartie.ID == oldCellBean.Idtableaupartie);
                    pottableaupartieremove.Creneau = 0;
                    pottableaupartieremove.Table = 0;
                    pottableaupartieremove.BeanState = BeanState.UPDATED;
                }
            }

            //on supprime l'assocition partie a la cellule du pot
            oldCellBean.Lbpartie = null;
            oldCellBean.Idtableaupartie = null;
            oldCellBean.CodeCellCouleur = null;
            oldCellBean.potTabpartieBean = null;
            dragItem.BeanState = BeanState.UPDATED;


            // The party list is rebuilt from the combo selection, which also recomputes the
            // unplaced list against the updated grid.
            ComboBoxItem selectedItem = Cbtableau.SelectedItem as ComboBoxItem;
            List<pottableauBean> pot_TabBeanList = null;
            dgPartieItemsSource.Clear();
            if (selectedItem != null)
            {
                if (selectedItem.Tag != null)
                {
                    pot_TabBeanList = new List<pottableauBean>();
                    pot_TabBeanList.Add((pottableauBean)selectedItem.Tag);
                }
                FillDataGridtableaupartie(pot_TabBeanList);
            }
        }


        /// <summary>
        /// Gerer le drag partout : du DataGrid du tableau partie au DataGrid du pot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridtableaupartie_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // A drag starts only while the left button is down on a selected row and the current
            // column is the one headed with the Libelle resource.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                var dataGrid = sender as DataGrid;
                object dragItem = dataGrid.SelectedItem;
                if (dragItem != null)
                {
                    DataGridRow dragRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(dragItem);
                    if (dragRow != null)
                    {
                        DragFrom = dataGrid;
                        if (DragFrom.CurrentColumn != null && string.Equals(DragFrom.CurrentColumn.Header.ToString(), Mitero.Properties.MiteroRes.Libelle))
                        {
                            // DoDragDrop returns only when the drag ends, so the modified flag is
                            // set after the drop handler has run, even when the drop was refused.
                            DragDrop.DoDragDrop(dragRow, dragItem, System.Windows.DragDropEffects.Move);
                            BeanKey.IsModified = true;
                        }
                    }
                }
            }
            e.Handled = true;
        }




        private void DataGridpot_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                var dataGrid = sender as DataGrid;
                // The dragged row is the grid's CurrentItem and the dragged table is its
                // CurrentColumn.
                DataGridColumn col = dataGrid.CurrentColumn;
                potLigneBean dragItem = dataGrid.CurrentItem as potLigneBean;
                if (dragItem != null)
                {
                    DataGridRow dragRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(dragItem);
                    if (dragRow != null)
                    {
                        DragFrom = dataGrid;
                        //repérer la ligne dans le dataGrid

                        //verification si on tente de deplacer pas le creneau ou l'utilisateur ou le mnt
                        if (!col.Header.Equals(Mitero.Properties.MiteroRes.Horaire) && !col.Header.Equals(Mitero.Properties.MiteroRes.Util) && !col.Header.Equals(Mitero.Properties.MiteroRes.Mont))
                        {
                            //On recupere le CreneauLbl de la colonne en cours
                            string strcolumn = DragFrom.CurrentColumn.GetValue(Control.NameProperty).ToString();
                            // "Header_" is seven characters, so Substring(7) leaves the table
                            // number: "Header_12" gives 12.
                            int oldCellNum = int.Parse(strcolumn.Substring(7));
                            //on recupere la celule par l'intermediaire des coordonnée
                            potCelluleBean oldCellBean = dragItem.Cells[oldCellNum - 1];
                            //check if there is something to drag it
                            if (oldCellBean.Idtableaupartie != null)
                            {
                                DragDrop.DoDragDrop(dragRow, dragItem, System.Windows.DragDropEffects.Move);
                                BeanKey.IsModified = true;
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        private void DataGridpot_DragLeaveDrop(object sender, System.Windows.DragEventArgs e)
        {
            // The handler acts only on Drop; other routed events reaching it are just marked
            // handled.
            if (e.RoutedEvent.Name == "Drop")
            {
                var dropFrom = sender as DataGrid;
                // A drag started in DataGridpot and dropped on it is a move between cells.
                if (dropFrom == DragFrom && DragFrom.Name.Equals("DataGridpot"))
                {
                    potLigneBean dragItem = e.Data.GetData(typeof(potLigneBean)) as potLigneBean;
                    if (dragItem != null)
                    {
                        //line that the drag is ending
                        IEnumerable<potLigneBean> dropSource = dropFrom.ItemsSource as IEnumerable<potLigneBean>;
                        DataGridRow dropRow = Mitero.UI.UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                        DataGridCell dropCell = Mitero.UI.UITools.FindVisualParent<DataGridCell>(e.OriginalSource as UIElement);
                        //if we drag to a column that not the name of a pottableaupartieBean
                        if (dropCell != null && dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Mont &&
                            dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Horaire &&
                            dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Creneau &&
                            dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Util)
                        {
                            DropDataGridpotTopot(dragItem, dropFrom, dropRow, dropCell);
                        }
                    }
                }
                else
                {
                    // A drag from DataGridpot dropped on another grid removes the party from its
                    // cell.
                    if (DragFrom.Name.Equals("DataGridpot"))
                    {
                        potLigneBean dragItem = e.Data.GetData(typeof(potLigneBean)) as potLigneBean;
                        if (dragItem != null)
                        {
                            DataGridRow dropRow = Mitero.UI.UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                            DataGridCell dropCell = Mitero.UI.UITools.FindVisualParent<DataGridCell>(e.OriginalSource as UIElement);
                            //if we drag to a column that not the name of a pottableaupartieBean
                            if (dropCell != null && dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Mont &&
                                dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Horaire &&
                                dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Creneau &&
                                dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Util)
                            {
                                // The removal uses the source row and the column where the drag
                                // started, not the drop position.
                                DropDataGridpotToRemove(dragItem, DragFrom, dragItem.NmOrdre);
                            }
                        }
                    }
                    else
                    {
                        // Any other drag comes from the party list and is placed only when it
                        // lands on a pot row outside the fixed columns.
                        pottableaupartieBean dragItem = e.Data.GetData(typeof(pottableaupartieBean)) as pottableaupartieBean;
                        if (dragItem != null)
                        {
                            DataGridRow dropRow = Mitero.UI.UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
                            DataGridCell dropCell = Mitero.UI.UITools.FindVisualParent<DataGridCell>(e.OriginalSource as UIElement);
                            IEnumerable<pottableaupartieBean> dropSource = dropFrom.ItemsSource as IEnumerable<pottableaupartieBean>;
                            if (dropRow != null && dropRow.DataContext is potLigneBean)
                            {
                                if (dropCell != null && dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Mont &&
                                    dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Horaire &&
                                    dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Creneau &&
                                    dropCell.Column.Header.ToString() != Mitero.Properties.MiteroRes.Util)
                                {
                                    //line that the drag is ending
                                    DropDataGridtableaupartieTopot(dragItem, dropFrom, dropRow, dropCell);
                                }
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }


        /// <summary>
        /// Gerer les Changement de comboBox
        /// </summary>



        private void Cbepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without attached tableaux the epreuve changes freely with no prompt.
            if (Selectedpottableaux.Count() > 0)
            {
                if (handleSelection)
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.pot_Change_epreuve, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // On No the previous item is selected again; that selection re-enters this
                    // handler with handleSelection false, skips the prompt, and resets the flag at
                    // the end of that nested call.
                    if (result == MessageBoxResult.No)
                    {
                        var combo = (ComboBox)sender;
                        if (e.RemovedItems.Count > 0)
                        {
                            handleSelection = false;
                            combo.SelectedItem = e.RemovedItems[0];
                        }
                        return;
                    }
                    // On Yes all tableaux of the pot are deleted through the service; only on
                    // success is the grid regenerated without asking and the lists emptied.
                    WorkDoneNoData DeletepotTableau = potService.DeleteAllpottableau(DbContext, pot, true);
                    if (DeletepotTableau.IsOk)
                    {
                        Currentepreuve = Cbepreuve.SelectedIndex;
                        CbtableaupotItemsSource.Clear();
                        LbNbtableau.Content = 0;
                        // Generatepot runs while Selectedpottableaux still holds the old tableaux;
                        // the party lists and the selection are cleared only afterwards.
                        Generatepot(true);
                        dgNoPartieItemsSource.Clear();
                        dgPartieItemsSource.Clear();
                        Selectedpottableaux.Clear();
                        System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.Init_pot_tableau_ok, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(DeletepotTableau.ErrorMessage, Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                handleSelection = true;
            }
            e.Handled = true;
        }

        private void Cbtableau_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The party list is narrowed to the newly selected tableau; with no selection the list
            // stays empty after the Clear.
            var combo = sender as ComboBox;
            ComboBoxItem selectedItem = combo.SelectedItem as ComboBoxItem;
            List<pottableauBean> pot_TabBeanList = null;
            dgPartieItemsSource.Clear();
            if (selectedItem != null)
            {
                if (selectedItem.Tag != null)
                {
                    pot_TabBeanList = new List<pottableauBean>();
                    pot_TabBeanList.Add((pottableauBean)selectedItem.Tag);
                }
                FillDataGridtableaupartie(pot_TabBeanList);
            }
            e.Handled = true;
        }

        /// <summary>
        /// gérer les TextChanged pour le panel fitlre de pot dans le dataGrid du pot
        /// </summary>
        private void TbCTable_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Blank text resets the box; otherwise the bound table number is checked against
            // POT_NB_TABLE_MAX.
            var searchNumCell = sender as TextBox;
            var beanTab = searchNumCell.DataContext as pottableaupartieBean;
            bool find = false;
            if (!string.IsNullOrWhiteSpace(searchNumCell.Text) && beanTab != null)
            {
                // An out-of-range table number is replaced by the table of the cell that holds the
                // party, or 0 when the party is not placed.
                if (beanTab.Table > pot.POT_NB_TABLE_MAX || beanTab.Table < 0)
                {
                    System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_not_valide, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    foreach (potLigneBean line in dgPotItemsSource)
                    {
                        foreach (potCelluleBean cellule in line.Cells)
                        {
                            if (cellule.Idtableaupartie == beanTab.ID)
                            {
                                beanTab.Table = cellule.NmTable;
                                find = true;
                            }
                        }
                    }
                    if (!find)
                        beanTab.Table = 0;
                }
                else if (beanTab.Creneau != 0)
                {
                    // With a valid table and a slot already entered, the party is placed at once.
                    FillDataGridpotWithtableaupartie(beanTab);
                }
            }
            else
            {
                searchNumCell.Text = "";
            }
        }

        private void TbCreneaux_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            bool find = false;
            var searchNumCell = sender as TextBox;
            var beanTab = searchNumCell.DataContext as pottableaupartieBean;
            if (!string.IsNullOrWhiteSpace(searchNumCell.Text))
            {
                // A slot number is accepted up to POT_NB_TRANCHE and placed only when a table
                // number is already entered.
                if (beanTab.Creneau > pot.POT_NB_TRANCHE || beanTab.Creneau < 0)
                {
                    System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_not_valide, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    foreach (potLigneBean line in dgPotItemsSource)
                    {
                        foreach (potCelluleBean cellule in line.Cells)
                        {
                            if (cellule.Idtableaupartie == beanTab.ID)
                            {

                                beanTab.Creneau = line.NmOrdre;
                                find = true;
                            }
                        }
                    }
                    if (!find)
                        beanTab.Table = 0;
                    beanTab.Creneau = 0;
                }
                else if (beanTab.Table != 0)
                {
                    FillDataGridpotWithtableaupartie(beanTab);
                }
            }
            else
            {
                searchNumCell.Text = "";
            }
        }

        private void TbCTable_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var searchNumCell = sender as TextBox;
            int test = 0;
            // A box showing zero, such as "0" or "00", is cleared on focus so the user types over
            // an empty field.
            if (int.TryParse(searchNumCell.Text, out test) && int.Parse(searchNumCell.Text) == 0)
                searchNumCell.Text = "";
        }

        private void TbCreneaux_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            var searchNumCell = sender as TextBox;
            int test = 0;
            // Same clearing of a zero value for the slot box.
            if (int.TryParse(searchNumCell.Text, out test) && int.Parse(searchNumCell.Text) == 0)
                searchNumCell.Text = "";
        }

        private void TbNbHorraire_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void TbTableAffiche_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// gérer les erreurs sur les TxB de pot
        /// </summary>
        private bool ValidateNumericInput(object sender)
        {
            // Empty text is accepted.
            bool result = true;

            var txtBox = sender as TextBox;

            if (!string.IsNullOrWhiteSpace(txtBox.Text))
            {
                int temp = 0;
                // Non-integer text is rejected: the box is cleared and focus is given back through
                // the dispatcher at Input priority, after the current focus change has finished.
                if (!int.TryParse(txtBox.Text, out temp))
                {
                    System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_not_numeric, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    result = false;
                    txtBox.Text = "";
                    txtBox.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (Action)(() => txtBox.Focus()));
                    
                }
            }

            return result;
        }

        private void TbNbTableMontepot_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void TexBoxPartie_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The key handler is attached to both TextBox and TextBlock cells of the party grid;
            // each Loaded event attaches it once more.
            if (sender is System.Windows.Controls.TextBox)
            {
                System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
                textBox.PreviewKeyDown += TexBoxPartie_PreviewKeyDown;
            }
            else if (sender is System.Windows.Controls.TextBlock)
            {
                System.Windows.Controls.TextBlock textBox = sender as System.Windows.Controls.TextBlock;
                textBox.PreviewKeyDown += TexBoxPartie_PreviewKeyDown;
            }
        }

        private void TexBoxPartie_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return and the arrow keys move focus within the party grid through
            // Utils.SetPotTextboxFocusFromKey; marking them handled stops the text box from also
            // acting on them.
            if (e.Key == Key.Return || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
            {
                Utils.SetPotTextboxFocusFromKey(DataGridtableaupartie, e.Key);
                e.Handled = true;

            }
        }



        private void ChangeHeurePotLigneBean(potLigneBean potLigneBean, string strHeure)
        {

            // Only rows holding parties need their party times updated.
            if (potLigneBean.Cells.Any(c => c.Idtableaupartie != null))
            {
                // The pot date and the slot text are joined as "dd/MM/yyyy HH:mm:00" and parsed
                // with the invariant culture; if parsing fails, the time becomes
                // DateTime.MinValue.
                string myString = string.Format("{0:dd/MM/yyyy} {1}:00", pot.POT_DT, strHeure);
                DateTime dateValue;

                if (!(DateTime.TryParseExact(myString, "dd/MM/yyyy HH:mm:ss",
                           System.Globalization.CultureInfo.InvariantCulture,
                           System.Globalization.DateTimeStyles.AdjustToUniversal,
                           out dateValue)))
                {
                    dateValue = DateTime.MinValue;
                }

                // Heures des partie identifiés (idtableaupartie) de la plage horaire modifiée (potLigneBean)
                IEnumerable<potCelluleBean> cellulesPot = potLigneBean.Cells.Where(c => c.Idtableaupartie != null);
                // Every party in the row gets the new time and its cell is flagged UPDATED; each
                // such cell must carry its party bean in potTabpartieBean.
                foreach (potCelluleBean cellPot in cellulesPot)
                {
                    cellPot.potTabpartieBean.Heure = dateValue;
                    cellPot.BeanState = BeanState.UPDATED;

                }
            }
        }

        private void TxtHeure_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {

            TimeSpan timeValue;

            var txtHeure = sender as TextBox;

            // Text that TimeSpan cannot parse shows the format message, and focus is handed back
            // through the dispatcher.
            if (!TimeSpan.TryParse(txtHeure.Text, out timeValue))
            {
                System.Windows.MessageBox.Show("Le format de l'horaire n'est pas conforme ! \nVeuillez saisir un horaire sous la forme hh:mm.", Mitero.Properties.MiteroRes.MessageBox_Title_Error);
                e.Handled = true;
                txtHeure.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (Action)(() => txtHeure.Focus()));
            }
            else
            {
                potLigneBean potLigneBean = (sender as TextBox).DataContext as potLigneBean;
                // The text is normalized, so "9:5" becomes "09:05", and the party times are
                // rewritten only for a row already flagged UPDATED.
                if (potLigneBean.BeanState == BeanState.UPDATED)
                {
                    txtHeure.Text = timeValue.ToString(@"hh\:mm");
                    ChangeHeurePotLigneBean(potLigneBean, txtHeure.Text);
                }
            }
        }

        private void TextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            int nextCell = 0;
            List<long> pot_TabIdList = new List<long>();
            bool editok = true;
            potLigneBean potLigneBean = (sender as TextBox).DataContext as potLigneBean;
            if (potLigneBean == null)
                return;
            // Mont is the number of mounted tables in the row and must be from 0 to POT_NB_TABLE.
            if (potLigneBean.Mont <= pot.POT_NB_TABLE && potLigneBean.Mont >= 0)
            {
                if (potLigneBean.Cells.Count <= 0)
                {
                    return;
                }
                nextCell = 0;
                // Parties sitting beyond the mounted tables are counted: with 8 tables and Mont 6,
                // cells 7 and 8 are checked, and the count is appended to the confirmation
                // message.
                for (int i = potLigneBean.Mont + 1; i <= pot.POT_NB_TABLE; i++)
                {

                    if (potLigneBean.Cells[i - 1].Idtableaupartie != null)
                    {
                        nextCell++;
                        pot_TabIdList.Add((long)potLigneBean.Cells[i - 1].Idtableaupartie);
                    }
                }
                if (nextCell > 0)
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.Error_cell_active + nextCell.ToString(), Mitero.Properties.MiteroRes.MessageBox_Title_Error, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    editok = result == MessageBoxResult.Yes;
                }
                if (!editok)
                    return;
                else
                {
                    // The first Mont cells are enabled, and only the grey disabled colour is
                    // removed, so a party colour stays.
                    for (int i = 0; i < potLigneBean.Mont; i++)
                    {
                        //on dégrise uniquement si la cellule et grisée
                        if (potLigneBean.Cells[i].CodeCellCouleur == Constant.GRID_DISABLE_COLOR)
                            potLigneBean.Cells[i].CodeCellCouleur = null;
                        potLigneBean.Cells[i].IsEnabled = true;
                    }
                    // The remaining cells are disabled, greyed and emptied of their party.
                    for (int i = potLigneBean.Mont; i < pot.POT_NB_TABLE; i++)
                    {
                        potLigneBean.Cells[i].IsEnabled = false;
                        potLigneBean.Cells[i].CodeCellCouleur = Constant.GRID_DISABLE_COLOR;
                        potLigneBean.Cells[i].potTabpartieBean = null;
                        potLigneBean.Cells[i].Lbpartie = null;
                        potLigneBean.Cells[i].Idtableaupartie = null;
                    }
                    // Displaced parties found in the current list get slot and table 0.
                    foreach (long idTab in pot_TabIdList)
                    {
                        pottableaupartieBean newbeanTab = dgPartieItemsSource.FirstOrDefault(p => p.ID == idTab);
                        if (newbeanTab != null)
                        {
                            newbeanTab.Creneau = 0;
                            newbeanTab.Table = 0;
                        }
                    }
                }
            }
            else
            {
                System.Windows.MessageBox.Show(Mitero.Properties.MiteroRes.error_mont, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void DataGridpot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void DataGridpot_Loaded(object sender, RoutedEventArgs e)
        {
            //on prepare un timer assez particulier permettant de recalculer a chaque fois que l'on rentre dans la fonction
            // The timer runs every 50 ms while the grid is loaded. It is created once, started on
            // each Loaded event and stopped on Unloaded.
            if (MyTimer == null)
            {
                MyTimer = new System.Windows.Forms.Timer();
                MyTimer.Interval = 50;
                MyTimer.Tick += new EventHandler(MyTimer_Tick);
                DataGridpot.Unloaded += DataGridpot_Unloaded;
            }
            MyTimer.Start();

        }

        private void DataGridpot_Unloaded(object sender, RoutedEventArgs e)
        {
            if (MyTimer != null)
                MyTimer.Stop();
        }

        private void MyTimer_Tick(object sender, System.EventArgs e)
        {

            // The first four columns are given fixed widths on every tick, overriding any resizing
            // by the user.
            DataGridpot.Columns[0].Width = 60;
            DataGridpot.Columns[0].MinWidth = 60;

            DataGridpot.Columns[1].Width = 60;
            DataGridpot.Columns[1].MinWidth = 60;

            DataGridpot.Columns[2].Width = 40;
            DataGridpot.Columns[2].MinWidth = 40;

            DataGridpot.Columns[3].Width = 40;
            DataGridpot.Columns[3].MinWidth = 40;

            // Util counts the cells with a label in each row; assigning the row back to its own
            // index makes the ObservableCollection raise a replace notification, so the grid
            // redraws it.
            for (int i = 0; i < dgPotItemsSource.Count; i++)
            {
                int Nb = 0;
                for (int m = 0; m < dgPotItemsSource[i].Cells.Count; m++)
                {
                    if (dgPotItemsSource[i].Cells[m].Lbpartie != null)
                        Nb++;
                }

                potLigneBean temp = dgPotItemsSource[i];
                temp.Util = Nb;
                dgPotItemsSource[i] = temp;

            }



            bool result = HasPendingChanges();
            // Pending changes turn the save button red; once they are cleared, the brush from the
            // first setter of the default Button style is restored, which must be a
            // LinearGradientBrush.
            if (result)
            {
                BtnSavepot.Background = System.Windows.Media.Brushes.Red;
            }
            else
            {
                if (BtnSavepot.Background == System.Windows.Media.Brushes.Red)
                {
                    Style s = System.Windows.Application.Current.TryFindResource(typeof(Button)) as Style;
                    LinearGradientBrush entete = (s.Setters[0] as Setter).Value as LinearGradientBrush;

                    BtnSavepot.Background = entete;
                }

            }

        }

        //Event de changement de la date de la pot pour ranger les parties dans leur case horaire
        private void TbDatepot_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {

            // The first date assignment has no previous value and is ignored, so loading a pot
            // does not mark it modified.
            if (e.RemovedItems.Count == 0)
                return;
            // On met la partie a modifiée pour qu'elle puissent sauver les valeurs des entités relative a leur nouvelle date.
            foreach (potLigneBean ligne in dgPotItemsSource)
            {
                foreach (potCelluleBean cellule in ligne.Cells.Where(c => c.Idtableaupartie != null))
                {

                    cellule.BeanState = BeanState.UPDATED;
                }
            }
            BeanKey.IsModified = true;
        }




        #endregion
    }
}
