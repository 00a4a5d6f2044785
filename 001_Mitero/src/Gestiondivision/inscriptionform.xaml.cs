/*
 * Lists and edits the entries of one tableau in a WPF grid, backed by ListItemsSource, with rows
 * removed by the user kept in listBeanDeleted until they are saved. Opened stores the key and
 * queues FillComponents and then ManageContent, which load rows through
 * divisionService.SearchinscriptionBean and set which columns and entry controls show for singles,
 * doubles, corporate or criterium divisions. Rows are added by licence or bib number typed in the
 * entry boxes, by the import popup, or as doubles through a popup that calls AddDouble. Save
 * checks that bibs are unique and then passes both the current and the deleted rows to
 * divisionService. Drag and drop reorders rows, and Recalculate numbers Positiontour from the grid
 * order, also on a 50 ms timer. HasPendingChanges and OnClosing use _forcePendingChange as an
 * override of the state computed from the rows.
 */
using log4net;
using Mitero.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Windows.Threading;
using QuadaVan.Models.Bean;
using QuadaVan.Commons;
using Mitero.UI.Interface;

using Mitero.UI.Component;
using Mitero.UI.Custom;
using Mitero.UI;
using QuadaVan.Services;
using QuadaVan.Models;
using QuadaVan.Exchange.Export.Xls;
using Mitero.Gestiondivision;
using System.Windows.Controls.Primitives;

namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour inscriptionForm.xaml
    /// </summary>
    public partial class inscriptionForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// Created and bound as the grid's ItemsSource in FillComponents; until then it is null, so
        /// Search returns early and HasPendingChanges skips it.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> ListItemsSource { get; set; }
        /// <summary>
        /// Opened, ManageContent, Print and Save all read tableau.tour.division, so this must be
        /// assigned before the form is opened.
        /// </summary>
        public tableau tableau { get; set; }

        /// <summary>
        /// Set by the licence and bib TextChanged handlers to the licensee matching the typed text,
        /// or null when nothing matches; AddLicencie passes it to AddinscriptionBean.
        /// </summary>
        public licencie licencie { get; set; }

        /// <summary>
        /// Null means pending changes are computed from the rows; Shown resets it to null, and
        /// OnClosing sets it to false once closing goes ahead without saving.
        /// </summary>
        private bool? _forcePendingChange = null;
        /// <summary>
        /// Set by DataGridResults_Drop to the DataContext of the row under the drop, read in
        /// DataGridResults_MouseMove after DoDragDrop returns, and cleared after a move.
        /// </summary>
        public object TargetItem { get; set; }

        /// <summary>
        /// Starts from the main window's default-bib checkbox; while true, default bibs are
        /// recomputed on every add, on Save and when SetDefaultDossard turns it on.
        /// </summary>
        public bool IsDefaultDossard { get; private set; }   

        /// <summary>
        /// True only when the division's DIV_BL_DOUBLE equals 1; it switches ManageContent to the
        /// doubles layout and is passed to SaveListinscription.
        /// </summary>
        private bool IsDouble { get;  set; }


        /// <summary>
        /// Rows removed by delete, empty-all or import; recreated empty by FillComponents and
        /// handed to SaveListinscription with the current rows.
        /// </summary>
        private List<inscriptionBean> listBeanDeleted {get; set;}

        /// <summary>
        /// Created once in Border_Loaded_1, started on each load of the border and stopped when it
        /// unloads.
        /// </summary>
        private System.Windows.Forms.Timer nTimer;

        private DataGridColumn CurrentSortColumn { get; set; }
        private ListSortDirection CurrentSortDirection { get; set; }

        #region Constructor

        /// <summary>
        /// The default-bib flag stays false when the main window is not a MainWindow or its
        /// checkbox is indeterminate.
        /// </summary>
        public inscriptionForm()
        {
            InitializeComponent();
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
                if(mainWindow.CbContextInscritDossard.IsChecked != null)
                    IsDefaultDossard = mainWindow.CbContextInscritDossard.IsChecked.Value;
        }

        #endregion

        #region Gestion de l'initilisation
        private void BindEventsControl()
        {
            BtnAddlicencie.Click += new RoutedEventHandler(BtnAddlicencie_Click);
        }
        #endregion
        


        #region Implementation Ifichetemplate
        public string GetTitle()
        {
            return null;
        }

        public void Opened(BeanKey beanKey)
        {
            if (beanKey != null)
            {
                BeanKey = beanKey;
                // Both actions are queued at Render priority and run in queue order, so
                // FillComponents fills ListItemsSource before ManageContent counts its rows.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    FillComponents();
                }));
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    ManageContent();
                }));
            }
            // This runs even when beanKey is null, and it runs synchronously, so IsDouble is
            // already set when the queued ManageContent reads it.
            short? DoubleActive = tableau.tour.division.DIV_BL_DOUBLE;

            if (DoubleActive == 1)
            {
                IsDouble = true;
            }
            else
            {
                IsDouble = false;
            }
        }
        public void Shown()
        {

            // Dropping the override makes HasPendingChanges compute its answer from the rows
            // again.
            _forcePendingChange = null;
        }

        public bool OnClosing()
        {
            // Cancel keeps the form open; Yes closes only if the save succeeds and otherwise shows
            // the error; No falls through and closes without saving.
            if (HasPendingChanges())
            {
                var result = MessageBox.Show(Mitero.Properties.MiteroRes.Form_Modified, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    WorkDoneNoData workDone = Save();
                    if (workDone.IsOk)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                        return false;
                    }
                }
            }

            // Reached on No or when nothing is pending; forcing false makes later
            // HasPendingChanges calls report no changes without scanning the rows.
            _forcePendingChange = false;
            return true;


        }

        public bool HasPendingChanges()
        {
            if (_forcePendingChange.HasValue)
            {
                return _forcePendingChange.Value;
            }

            // A row counts as pending when its BeanState is Modified or its ID is 0 (not stored
            // yet), and any removed row also counts; for example, one freshly added bean with ID 0
            // makes this true.
            if ((ListItemsSource != null && ListItemsSource.Where(insc => insc.BeanState == QuadaVan.Commons.BeanState.Modified || insc.ID == 0).Count() > 0) || listBeanDeleted.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns OK unconditionally, so ControlGestiondivision_KeyDown always goes on to add the
        /// typed licence.
        /// </summary>
        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Initialise l'affichage
        /// </summary>
        public void FillComponents()
        {
            // A fresh list and collection each time, so earlier deletions are dropped; Search then
            // refills the same instance the grid is bound to.
            listBeanDeleted = new List<inscriptionBean>();

            ListItemsSource = new SortableObservableCollection<inscriptionBean>();
            DataGridResults.ItemsSource = ListItemsSource;


            Search();

            
        }

        public void ManageContent()
        {
            // With no rows, the grid and the selection control are hidden and the no-result label
            // is shown instead.
            if (ListItemsSource.Count() == 0)
            {
                DataGridResults.Visibility = Visibility.Collapsed;
                LbNoResult.Visibility = Visibility.Visible;
                SelectControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                SelectControl.Visibility = Visibility.Visible;
                LbNoResult.Visibility = Visibility.Collapsed;
                DataGridResults.Visibility = Visibility.Visible;
            }

            // Corporate divisions show the corporate club column in place of the plain club
            // column.
            if (tableau.tour.division.DIV_BL_CORPO == 1)
            {
                clubColumn.Visibility = Visibility.Collapsed;
                clubCorpoColumn.Visibility = Visibility.Visible;
            }
            else
            {
                clubColumn.Visibility = Visibility.Visible;
                clubCorpoColumn.Visibility = Visibility.Collapsed;
            }
            // The three Cf columns appear only for criterium events.
            if (tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM)
            {
                CfCurrentColumn.Visibility = Visibility.Visible;
                CfPreColumn.Visibility = Visibility.Visible;
                CfTotalColumn.Visibility = Visibility.Visible;
            }
            else
            {
                CfCurrentColumn.Visibility = Visibility.Collapsed;
                CfPreColumn.Visibility = Visibility.Collapsed;
                CfTotalColumn.Visibility = Visibility.Collapsed;

            }

            //Gestion double
            if (IsDouble)
            {
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritsAdd.Visibility = System.Windows.Visibility.Collapsed;
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritDouble.Visibility = System.Windows.Visibility.Visible;

                // In doubles mode the main window shows the doubles button in place of the single
                // add button, and the licence and bib entry, the import button and the add button
                // are hidden, leaving only the SPAddInscrit panel.
                SPAddInscrit.Visibility = System.Windows.Visibility.Visible;
                LabelLicence.Visibility = System.Windows.Visibility.Collapsed;
                TbNmLicence.Visibility = System.Windows.Visibility.Collapsed;
                LabelDossard.Visibility = System.Windows.Visibility.Collapsed;
                TbNmDossard.Visibility = System.Windows.Visibility.Collapsed;
                LabelNomPrenomLicencie.Visibility = System.Windows.Visibility.Collapsed;
                TbkNomPrenomlicencie.Visibility = System.Windows.Visibility.Collapsed;
                BtnContextImportInscrit.Visibility = System.Windows.Visibility.Collapsed;
                BtnAddlicencie.Visibility = System.Windows.Visibility.Collapsed;


            }
            else
            {
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritsAdd.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritDouble.Visibility = System.Windows.Visibility.Collapsed;
                SPAddInscrit.Visibility = System.Windows.Visibility.Visible;
            }

        }

        public void Print()
        {
            // Any nonzero DIV_BL_CORPO value gives true.
            bool isCorpo = Convert.ToBoolean(tableau.tour.division.DIV_BL_CORPO);
             

            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Filter = "Tous les fichiers Excel  (*.xlsx) |*.xlsx";
            dialog.AddExtension = true;
            // The export runs only when the dialog returns OK; the file name comes from the
            // dialog, with the xlsx extension added.
            if (dialog.ShowDialog().ToString().Equals("OK"))
            {
                // The fifth argument of ExportExcel2 is true only when the event flag is "C".
                if (tableau.tour.division.epreuve.EPRV_FG.Equals("C"))
                {
                    UITools.ExportExcel2(ListItemsSource, dialog.FileName, tableau.tour, "ed321", true,isCorpo);
                }
                else
                {
                    UITools.ExportExcel2(ListItemsSource, dialog.FileName, tableau.tour, "ed321", false,isCorpo);
                }
            }
                
            
        }

        public WorkDoneNoData Save()
         {
            // Null until the bib check finds a conflict, so after the loop a null value means
            // every bib passed and the save can go ahead.
            WorkDoneNoData workDone = null;
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            int idepreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);
            // Loads every stored inscription into memory so that stored bibs can be compared with
            // the bibs in the grid.
            List<inscription> inscriptions = DbContext.inscriptions.ToList();
            //Controler que les dossards sont unique
            foreach (inscriptionBean bean in ListItemsSource)
            {
                if (bean.Dossard != null)
                {
                    bool isDoublonDossard = false;
                    // A stored inscription conflicts when it is in the same event, its division
                    // has the same double flag, its player has no row in the grid and it holds
                    // this bib under a different licence number. For example, a grid row with
                    // licence 123 and bib 7 conflicts with a stored bib 7 of licence 456 that is
                    // not in the grid. Players listed in the grid are left out, since their grid
                    // values are the ones being saved.
                    var listinscriptionDossardExist = inscriptions.Where(i => i.joueur.epreuve.EPRV_ID.ToString() == idepreuve.ToString() && tableau.tour.division.DIV_BL_DOUBLE == i.tour.division.DIV_BL_DOUBLE && (ListItemsSource.Where(e => e.joueurId == i.JOUE_ID) != null && ListItemsSource.Where(e => e.joueurId == i.JOUE_ID).Count() == 0 && i.INSC_NB_DOSSARD == bean.Dossard && i.joueur.licencie.LIC_NB_LICENCE != bean.NumLicence));
                    if (listinscriptionDossardExist.Count() > 0)
                    {
                        isDoublonDossard = true;
                    }
                    // Inside the grid, another row with the same bib but a different licence
                    // number conflicts; a row never matches itself because its licence number is
                    // equal.
                    var linscriptionDossardExist = ListItemsSource.Where(i => i.Dossard == bean.Dossard && i.NumLicence != bean.NumLicence);
                    if (linscriptionDossardExist.Count() > 0)
                    {
                        isDoublonDossard = true;
                    }
                    if (isDoublonDossard)
                    {
                        workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Plusieurs inscrits de l'épreuve possèdent un même numéro de dossard.");                      
                        // Stops at the first conflict, so nothing is saved and the error is
                        // returned.
                        break;
                    }
                }
               
            }
            if (workDone == null)
            {
                //Sauvegarde des inscriptions.
                if (IsDefaultDossard)
                {
                    // Default bibs are set before UpdateDossardNum so that the allocation works on
                    // these defaults.
                    divisionService.SetDefaultDossardNum(DbContext, ListItemsSource, tableau);
                }

                //Allocation des dossards avant de sauvegarder pour que le client lourd puisse réagir
                divisionService.UpdateDossardNum(DbContext, ListItemsSource, tableau);

                WorkDoneNoData workDoneNoData = divisionService.SaveListinscription(DbContext, tableau, ListItemsSource, listBeanDeleted, IsDouble);
                if (workDoneNoData.IsOk)
                {
                    workDone = WorkDoneNoData.OK;
                }
                else
                {
                    // The service error is wrapped, logged and returned; OnClosing shows it and
                    // keeps the form open.
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, workDoneNoData.ErrorMessage);
                    App.Logger.Error(workDoneNoData.ErrorMessage);
                }
            }
            Application.Current.MainWindow.Cursor = Cursors.Arrow;

            return workDone;
        }

        private void Search()
        {
            // Nothing to fill before FillComponents has created the collection.
            if(ListItemsSource == null)
            {
                return;
            }

            WorkDone<IEnumerable<inscriptionBean>> searchResult = divisionService.SearchinscriptionBean(this.DbContext, this.tableau);
            if(searchResult.IsOk)
            {
                WorkDone<List<inscriptionBean>> dataToDisplay = UI.UITools.FillDataGrid<inscriptionBean>(DataGridResults, searchResult.Data);
                // The first two columns stay in place while the grid scrolls horizontally.
                this.DataGridResults.FrozenColumnCount = 2;
                if (dataToDisplay.IsOk)
                {
                    // Clearing and refilling the bound instance keeps the grid binding; if either
                    // step fails, the current rows stay and the error is shown and logged.
                    ListItemsSource.Clear();
                    foreach(inscriptionBean bean in dataToDisplay.Data)
                    {
                        ListItemsSource.Add(bean);
                    }
                }
                else
                {
                    MessageBox.Show(dataToDisplay.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    App.Logger.Error(dataToDisplay.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(searchResult.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                App.Logger.Error(searchResult.ErrorMessage);
            }
        }

        public void Refresh()
        {
            Search();
            // Refresh the view so that sorting and row values are re-read after the reload.
            DataGridResults.Items.Refresh();
        }

        public void Recalculate()
        {
            // Positions run 1, 2, 3… in the order the grid displays its items, so they follow any
            // active sort; the drag handler relies on Positiontour minus 1 being the list index.
            int Count = 1;
            foreach (inscriptionBean bean in DataGridResults.Items)
            {
                bean.Positiontour = Count;
                Count++;
            }
        }

        public void Importinscription()
        {
            PopupImportInscrit objPopup = new PopupImportInscrit();
            objPopup.DbContext = this.DbContext;
            objPopup.Idtableau = tableau.TAB_ID;
            objPopup.Opened();
            objPopup.Owner = Application.Current.MainWindow;
            objPopup.ShowDialog();
            // An import with rows replaces the whole list: every current row is marked deleted,
            // the popup's rows are added, and Save runs at once instead of waiting for the form to
            // close.
            if (objPopup.ListInscrits.Count > 0)
            {
                listBeanDeleted.AddRange(ListItemsSource);
                ListItemsSource.Clear();
                foreach (inscriptionBean bean in objPopup.ListInscrits)
                {
                    ListItemsSource.Add(bean);
                }
                DataGridResults.Visibility = System.Windows.Visibility.Visible;
                LbNoResult.Visibility = System.Windows.Visibility.Collapsed;
                Save();
               
            }
        }

        public void AddinscriptionPopup()
        {
            PopupAddinscription objPopup = new PopupAddinscription();
            objPopup.Opened(this.BeanKey, this);
            objPopup.Owner = Application.Current.MainWindow;
            objPopup.ShowDialog();
        }

        public WorkDoneNoData AddinscriptionBean(licencie pLicencie)
        {
            if (pLicencie != null)
            {
                // One row per licensee id; a second add of the same licensee returns
                // Error_inscription_Exist with the name.
                if (ListItemsSource.Where(insc => insc.licencieId == pLicencie.LIC_ID).Count() == 0)
                {
                    // The rule check message is computed first, but the row is added whatever it
                    // says; a non-empty message is returned only after the insert.
                    string messageReturn = divisionService.ChecktourRules(pLicencie, tableau.tour);

                    inscriptionBean bean = divisionService.GetinscriptionBeanFrominscription(pLicencie, (int)0);
                   
                    // With a row selected, the new row goes at that index and pushes the selected
                    // row down; otherwise it is appended.
                    if (DataGridResults.SelectedIndex != -1)
                        ListItemsSource.Insert(DataGridResults.SelectedIndex, bean);
                    else
                        ListItemsSource.Add(bean);

                    //Récuperation du dossard si déjà enregistré.
                    int idepreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);
                    // Reuses the bib from any stored inscription of the same event with the same
                    // licence number; when several match, the first one is taken.
                    List<inscription> listinscription = DbContext.inscriptions.ToList().Where(i => i.joueur.epreuve.EPRV_ID.ToString() == idepreuve.ToString() && i.joueur.licencie.LIC_NB_LICENCE == bean.NumLicence).ToList();
                    if (listinscription.Count > 0)
                    {
                        bean.Dossard = listinscription[0].INSC_NB_DOSSARD;
                    }

                    //Calcul des dossards à la volée.
                    if (IsDefaultDossard)
                    {
                        divisionService.SetDefaultDossardNum(DbContext, ListItemsSource, tableau);
                    }
                    
                    DataGridResults.Visibility = Visibility.Visible;
                    LbNoResult.Visibility = Visibility.Collapsed;
                    SelectControl.Visibility = Visibility.Visible;
                    // Returned as SERVICE_ERROR while the row stays in the list; AddLicencie shows
                    // the message and logs it.
                    if (!string.IsNullOrWhiteSpace(messageReturn))
                        return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, messageReturn.Trim().Substring(0, messageReturn.Trim().Length));
                    return WorkDoneNoData.OK;
                }
                else
                {
                    return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, string.Format(Mitero.Properties.MiteroRes.Error_inscription_Exist, pLicencie.PERS_LB_NOM + " " + pLicencie.PERS_LB_PRENOM));
                }
            }
            else
            {
                return WorkDoneNoData.BuildError(WorkDoneStatus.SERVICE_ERROR, Mitero.Properties.MiteroRes.Error_licencie_Not_Found);
            }
        }

        public void GestionDouble()
        {
            // Copies the main window checkbox state into Global for the popup to read.
            Global.useDefaultdossard = ((MainWindow)Application.Current.MainWindow).CbContextInscritDossard.IsChecked;
            var element = DataGridResults;
            // While the modal popup is open, Global.maxNumDossard holds the highest bib in the
            // grid, and AddDouble adds 1 to it for each pair accepted; rows with no bib are
            // skipped by the comparison, and the value goes back to 0 when the popup closes.
            for( int i = 0; i < element.Items.Count; i++)
            {
                var item = element.Items[i];
                if (((inscriptionBean)item).Dossard > Global.maxNumDossard )
                    Global.maxNumDossard = ((inscriptionBean)item).Dossard;
            }

            PopupGestionDouble popup = new PopupGestionDouble();
            popup.tableau = tableau;
            popup.ParentForm = this;
            popup.Opened(null);
            popup.Owner = Application.Current.MainWindow;
            popup.ShowDialog();
            Global.maxNumDossard = 0;
        }
        public WorkDoneNoData AddDouble(inscriptionBean bean)
        {
            WorkDoneNoData workDone = null;
            int err = 0;
            // The name must be "player1/player2"; for example "DUPONT/MARTIN" gives j1 DUPONT and
            // j2 MARTIN, and a name without '/' makes noms[1] throw.
            string[] noms = bean.Nom.Split('/');
            string j1 = noms[0];
            string j2 = noms[1];
            string[] ExNoms = null;
            string jj1 = null;
            string jj2 = null;

            int idepreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);
            List<inscription> inscriptions = DbContext.inscriptions.ToList();
            List<int> setOfDossards = new List<int>();
            //recupère la liste des dossards déjà saisis
            for (int ind = 0; ind < inscriptions.Count; ind++)
            {
                var a = inscriptions[ind].joueur.epreuve.EPRV_ID;
                if (a.ToString() == idepreuve.ToString() && inscriptions[ind].joueur.licencie.PERS_LB_NOM.Contains('/'))
                {
                    setOfDossards.Add(inscriptions[ind].INSC_NB_DOSSARD);
                }
            }
            for(int ind = 0; ind < ListItemsSource.Count; ind++)
            {
                // A listed row with no bib takes no number.
                if (ListItemsSource[ind].Dossard != null)
                    setOfDossards.Add((int)ListItemsSource[ind].Dossard);
            }
            // A pair with no bib starts the search for a free number at 0.
            if (bean.Dossard == null)
            {
                bean.Dossard = 0;
            }
            else
            {
                bean.Dossard = (int)bean.Dossard;
            }
            // Picks the lowest unused number at or above the starting bib; for example, a start of
            // 5 with {5, 6, 8} taken gives 7. Setting i to the bound ends the loop after the first
            // free number.
            for(int i = (int)bean.Dossard; i < 10000000;i++ )
            {
                if(!setOfDossards.Contains(i))
                {
                    bean.Dossard = i;
                    i = 10000000;
                }
            }
            // Each grid row is split the same way, and a row with only one name takes j2 as its
            // second name.
            foreach (inscriptionBean inscrit in ListItemsSource)
            {
                ExNoms = inscrit.Nom.Split('/');
                jj1 = ExNoms[0];
                if (ExNoms.Length > 1)
                    jj2 = ExNoms[1];
                else
                    jj2 = j2;

                // The same pair in either order gives error 1, for example "A/B" when "B/A" is
                // listed; the first player in another pair gives 2, for example "A/C"; the second
                // player gives 3. The loop stops at the first match.
                if (j1.Equals(jj1) && j2.Equals(jj2) || j1.Equals(jj2) && j2.Equals(jj1)) 
                {
                    // Présence du double déjà saisi.
                    err = 1;
                    break;
                }
                else if (j1.Equals(jj1) || j1.Equals(jj2))
                {
                    //Présence du premier joueur dans un autre double.
                    err = 2;
                    break;

                }
                else if (j2.Equals(jj1) || j2.Equals(jj2))
                {
                    //Présence du second joueur dans un autre double.
                    err = 3;
                    break;
                }
            }

            switch (err)
            {
                case 0:
                    {
                        if (ListItemsSource.Count == 0)
                        {
                            // When the list was empty, the grid is shown and the no-result label
                            // hidden before the queued add runs.
                            DataGridResults.Visibility = System.Windows.Visibility.Visible;
                            LbNoResult.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        // The add is queued at Render priority, so the row appears after this call
                        // has already returned OK.
                        Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                        {
                            ListItemsSource.Add(bean);
                        }));
                        workDone = WorkDoneNoData.OK;
                        Global.maxNumDossard = Global.maxNumDossard + 1;
                        break;
                    }
                case 1:
                    {
                        workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, string.Format(Mitero.Properties.MiteroRes.Error_inscription_Exist, bean.Nom));
                        break;
                    }
                case 2:
                    {
                        workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Une inscription pour " + j1 + " existe déjà.");
                        break;
                    }
                case 3:
                    {
                        workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Une inscription pour " + j2 + " existe déjà.");
                        break;
                    }
                case 4:
                    {
                        workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Une inscription pour " + j1 + " existe déjà dans une autre division.");
                        break;
                    }
                case 5:
                    {
                        workDone = WorkDoneNoData.BuildError(WorkDoneStatus.GENERIC_ERROR, "Une inscription pour " + j2 + " existe déjà dans une autre division.");
                        break;
                    }
            }
            return workDone;

        }

        public void IsAllTeteSerie(bool isChecked)
        {
            if(isChecked)
            {
                // Sets the seed flag on every row, the same as the select-all and checkbox
                // handlers below.
                foreach (inscriptionBean bean in ListItemsSource)
                {
                    bean.IsTeteSerie = true;
                }
            }
            else
            {
                foreach (inscriptionBean bean in ListItemsSource)
                {
                    bean.IsTeteSerie = false;
                }
            }

        }
        private void BtnContextInscritsRecalcul_Click(object sender, RoutedEventArgs e)
        {
            Recalculate();
        }

        private void BtnContextImportInscrit_Click(object sender, RoutedEventArgs e)
        {
            Importinscription();
        }
		
		/// <summary>
        /// Défini la gestion des dossards par défaut dans la division ou au niveau de la fiche de saisie
        /// </summary>
        /// <param name="pGenerateDefaultDossard">true pour activer la gestion automatique des dossards, false sinon</param>
        public void SetDefaultDossard(bool pGenerateDefaultDossard)
        {
            this.IsDefaultDossard = pGenerateDefaultDossard;
            // Turning the flag on renumbers the current rows at once; turning it off leaves the
            // bibs they have.
            if (this.IsDefaultDossard)
            {
                divisionService.SetDefaultDossardNum(DbContext, ListItemsSource, tableau);
            }
        }

        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search: each child is tested before its own subtree, and the first
            // descendant of type T is returned, or null when there is none.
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

        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                // A row that is not yet rendered has no cells presenter; scrolling the column into
                // view builds it so the second lookup can find it.
                if (presenter == null)
                {
                    DataGridResults.ScrollIntoView(rowContainer, DataGridResults.Columns[column]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }
                // The column index is the cell's position in the row's presenter, so callers pass
                // a display index such as 4.
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                return cell;
            }
            return null;
        }

        public DataGridRow GetRow(int index)
        {
            DataGridRow row = (DataGridRow)DataGridResults.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                DataGridResults.UpdateLayout();
                // The index must be within Items, otherwise the indexer throws before the retry.
                DataGridResults.ScrollIntoView(DataGridResults.Items[index]);
                row = (DataGridRow)DataGridResults.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        #endregion
        #region Graphique interface
        /// <summary>
        /// Both overloads mark the event handled, so the Enter key or the click that triggered the
        /// add goes no further.
        /// </summary>
        public void AddLicencie(KeyEventArgs e)
        {
            AddLicencie();
            e.Handled = true;
        }
        public void AddLicencie(RoutedEventArgs e)
        {
            AddLicencie();
            e.Handled = true;
        }


        private void AddLicencie()
        {
            // Proceeds when either box has text, using whatever licensee the TextChanged handlers
            // last resolved; a null licensee returns Error_licencie_Not_Found.
            if (!string.IsNullOrWhiteSpace(TbNmLicence.Text) || !string.IsNullOrWhiteSpace(TbNmDossard.Text))
            {
                WorkDoneNoData workDone = AddinscriptionBean(licencie);
                if (!workDone.IsOk)
                {
                    MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Stop);
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }

            // Both boxes are cleared whether or not the add worked; clearing the bib box when it
            // held text fires TbNmDossard_TextChanged, which resets licencie.
            TbNmLicence.Text = null;
            TbNmDossard.Text = null;
        }
        public void EmptyListInscription()
        {
            var result = MessageBox.Show(Mitero.Properties.MiteroRes.Msg_Empty_All_Inscrits, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                // Takes a copy first, because removing rows from the collection while enumerating
                // the grid items would fail.
                List<inscriptionBean> items = DataGridResults.Items.Cast<inscriptionBean>().ToList();
                foreach (inscriptionBean inscriptionBean in items)
                {
                    listBeanDeleted.Add(inscriptionBean);
                    ListItemsSource.Remove(inscriptionBean);
                }

                //Suppression des résultats des poules
                foreach (poule p in tableau.poules)
                {
                    foreach (tableau_partie tp in p.tableau_parties)
                    {
                        divisionService.Resettableaupartie(DbContext, tp, false);
                    }
                    divisionService.CleanclassementOfpoule(DbContext, p);
                }
                // Suppression des résultats des sous tableau.
                foreach (niveau n in tableau.niveaux)
                {
                    foreach (tableau_partie tp in n.tableau_parties)
                    {
                        divisionService.Resettableaupartie(DbContext, tp, false);
                    }
                }
                Save();
                DbContext.SaveChanges();

            }
        }
        #endregion
        #region Gestion des contols
        private void DeleteinscriptionCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var result = MessageBox.Show(Mitero.Properties.MiteroRes.Msg_Delete_inscription, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The current row is removed from the grid but only leaves the store at the next
                // Save, through listBeanDeleted.
                inscriptionBean bean = DataGridResults.CurrentItem as inscriptionBean;
                if (bean != null)
                {
                    listBeanDeleted.Add(bean);
                    ListItemsSource.Remove(bean);
                }
            }
            e.Handled = true;
        }

        private void DataGridResults_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Verify that this is a valid drag and drop operation.
            if (e.LeftButton != MouseButtonState.Pressed || this.DataGridResults.CurrentColumn == this.DossardColumn) return;

            // recupere l'item clique
            object SelectedItem = this.DataGridResults.SelectedItem;
            if (SelectedItem == null) return;

            System.Windows.Controls.DataGridRow draggedInscription = DataGridResults.ItemContainerGenerator.ContainerFromItem(SelectedItem) as System.Windows.Controls.DataGridRow;
            if (draggedInscription == null) return;

            //drag
            DragDropEffects resultdrop = DragDrop.DoDragDrop(draggedInscription, SelectedItem, DragDropEffects.Move);

            if (resultdrop == DragDropEffects.Move)
            {
                if (this.TargetItem != null)
                {
                    // Clearing the sort and ordering by Positiontour makes each row's list index
                    // equal Positiontour minus 1, which the index arithmetic below uses.
                    this.DataGridResults.Items.SortDescriptions.Clear();
                    this.ListItemsSource.Sort(i => i.Positiontour);

                    inscriptionBean drague = (inscriptionBean)SelectedItem;
                    inscriptionBean target = (inscriptionBean)TargetItem;
                    // enregistre le changement
                    int indexsource = (int)(drague.Positiontour - 1);
                    int indextarget = (int)(target.Positiontour - 1);
                    // For example, dragging position 5 onto position 2 removes index 4 and inserts
                    // it at index 1; Recalculate then renumbers every row.
                    if (indexsource != indextarget)
                    {
                        ListItemsSource.Remove(drague);
                        ListItemsSource.Insert(indextarget, drague);
                        Recalculate();
                        this.DataGridResults.Items.Refresh();
                        this.TargetItem = null;
                    }
                }
            }

        }

        private void DataGridResults_CheckDropTarget(object sender, System.Windows.DragEventArgs e)
        {
            System.Windows.Controls.DataGridRow row = UITools.FindVisualParent<System.Windows.Controls.DataGridRow>(e.OriginalSource as System.Windows.UIElement);
            // Drag events over anything but a grid row report no allowed effect, so the drop is
            // refused there.
            if(row == null)
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        private void DataGridResults_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // Defaults to no effect; only a drop on a row records the target and reports Move back
            // to DoDragDrop.
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            // recupere la ligne du drop
            System.Windows.Controls.DataGridRow target = UITools.FindVisualParent<System.Windows.Controls.DataGridRow>(e.OriginalSource as System.Windows.UIElement);
            if (target != null)
            {
                this.TargetItem = target.DataContext;
                e.Effects = DragDropEffects.Move;
            }
        }

        private void TbNmLicence_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox travail = (TextBox)sender;
            // Each keystroke looks up a licensee by number; a null result shows the unknown label
            // and leaves licencie null, while a service error shows a message and leaves the
            // earlier licencie in place.
            if (!string.IsNullOrWhiteSpace(travail.Text))
            {
                var workDone = licencieService.GetlicencieByNum(this.DbContext, travail.Text);
                if (workDone.IsOk)
                {
                    licencie = workDone.Data;
                    if (licencie != null)
                    {
                        TbkNomPrenomlicencie.Text = licencie.PERS_LB_NOM + " " + licencie.PERS_LB_PRENOM;
                    }
                    else
                    {
                        TbkNomPrenomlicencie.Text = Mitero.Properties.MiteroRes.Unknow;
                    }
                }
                else
                {
                    MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }
            else
            {
                TbkNomPrenomlicencie.Text = null;
            }
        }

        private void TbNmDossard_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox travail = (TextBox)sender;
            // Reset first, so a bib that matches nothing leaves no licensee and an empty name
            // label.
            TbkNomPrenomlicencie.Text = null;
            licencie = null;

            if (!string.IsNullOrWhiteSpace(travail.Text))
            {
                List<joueur> ListJoueur = DbContext.joueurs.ToList();
                int EpreuveId = divisionService.GetCurrentEpreuve(DbContext, tableau);
                // Scans the players of the current event for an inscription whose bib, as text,
                // equals the box; the scan does not stop, so the last match wins.
                for(int i=0; i<ListJoueur.Count; i++)
                {
                    // An exception for one player is swallowed so the scan goes on to the next
                    // player.
                    try
                    {
                        if (ListJoueur[i].EPRV_ID == (EpreuveId))
                        {
                            if (ListJoueur[i].inscriptions.Where(ins => ins.INSC_NB_DOSSARD.ToString() == travail.Text).Count() > 0)
                            {
                                licencie = ListJoueur[i].licencie;
                                TbkNomPrenomlicencie.Text = ListJoueur[i].licencie.PERS_LB_NOM + " " + ListJoueur[i].licencie.PERS_LB_PRENOM;
                            }

                        }
                    }
                    catch { }

                }

            }
        }

        private void BtnAddlicencie_Click(object sender, RoutedEventArgs e)
        {
           AddLicencie(e);
        }

        private void DataGridResults_Sorting(object sender, DataGridSortingEventArgs e)
        {
        }
        private void ControlGestiondivision_KeyDown(object sender, KeyEventArgs e)
        {
            // Return triggers the same add as the button; when it comes from the licence or bib
            // box, their preview handlers have already added and marked it handled.
            if(e.Key == Key.Return)
            {
                WorkDoneNoData workDone = IsValid();
                if(workDone.IsOk)
                {
                    BtnAddlicencie_Click(sender, e);
                }
                else
                {
                    MessageBox.Show(Mitero.Properties.MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }
        }



        #endregion

        private void ControlGestiondivision_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued again on every load, so the layout and the main window buttons are set again
            // each time the control is shown.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                ManageContent();
            }));
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            foreach (inscriptionBean inscriptionBean in ListItemsSource)
            {
                inscriptionBean.IsTeteSerie = true;
            }
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (inscriptionBean inscriptionBean in ListItemsSource)
            {
                inscriptionBean.IsTeteSerie = false;
            }
        }

        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (inscriptionBean inscriptionBean in ListItemsSource)
            {
                inscriptionBean.IsTeteSerie = false;
            }
        }

        private void SelecltAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (inscriptionBean inscriptionBean in ListItemsSource)
            {
                inscriptionBean.IsTeteSerie = true;
            }
        }

        private void TextBoxColumn_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab moves to the next row and focuses the text box in column 4 with the caret at the
            // end; on the last row, Tab keeps its default behaviour.
            if (e.Key == Key.Tab && DataGridResults.SelectedIndex < DataGridResults.Items.Count - 1)
            {
                DataGridResults.SelectedIndex+=1;
                DataGridCell cell = GetCell(DataGridResults.SelectedIndex, 4);
                TextBox txt = cell != null ? GetVisualChild<TextBox>(cell) : null;
                if (txt != null)
                {
                    txt.Focus();
                    txt.SelectionStart = txt.Text.Length;
                    txt.SelectionLength = 0;
                }
                e.Handled = true;
            }
        }

        private void Border_Loaded_1(object sender, RoutedEventArgs e)
        {
            Recalculate();
            {
                // The timer and the Unloaded hook are created only once; later loads only restart
                // the timer.
                if (nTimer == null)
                {
                    nTimer = new System.Windows.Forms.Timer();

                    // A WinForms timer raises Tick through the UI thread's message loop, so the
                    // tick handler can update the grid directly.
                    nTimer.Interval = 50;

                    nTimer.Tick += MyTimer_Tick;

                    ((FrameworkElement)sender).Unloaded += Border_Unloaded;
                }

                nTimer.Start();

            }


        }

        private void Border_Unloaded(object sender, RoutedEventArgs e)
        {
            nTimer.Stop();
        }

        private void MyTimer_Tick(object sender, EventArgs e)
        {
             // Every 50 ms the header shows the row count and positions are renumbered, so they
             // follow sorts and edits within one tick.
             nombreInscrits.Header = this.DataGridResults.Items.Count;
            Recalculate();
        }

        private void TextBoxColumn_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Down)
            {
                try
                {
                    // Down moves focus to the column 4 text box of the next row and selects all
                    // its text; at the last row the lookup fails and the exception is swallowed,
                    // so the key is left unhandled.
                    TextBox txt = GetVisualChild<TextBox>(GetCell(DataGridResults.Items.IndexOf(DataGridResults.CurrentItem) + 1, 4));
                    txt.Focus();
                    txt.SelectAll();
                    txt.SelectAll();
                    txt.Select(0, txt.Text.Length);
                    txt.SelectionStart = 0;
                    txt.SelectionLength = txt.Text.Length;
                    txt.SelectedText = txt.Text;
                    e.Handled = true;
                }
                catch { }
            }
            else if (e.Key == Key.Up)
            {
                try
                {
                    // Up does the same for the previous row; at the first row index -1 fails
                    // inside GetRow and the key is left unhandled.
                    TextBox txt = GetVisualChild<TextBox>(GetCell(DataGridResults.Items.IndexOf(DataGridResults.CurrentItem) - 1, 4));
                    txt.Focus();
                    txt.SelectAll();
                    txt.SelectAll();
                    txt.Select(0, txt.Text.Length);
                    txt.SelectionStart = 0;
                    txt.SelectionLength = txt.Text.Length;
                    txt.SelectedText = txt.Text;
                    e.Handled = true;
                }
                catch { }
            }
        }

        private void TbNmLicence_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return in the licence box adds the typed licensee, and AddLicencie marks the key
            // handled.
            if (e.Key == Key.Return)
            {
                AddLicencie(e);
            }
        }

        private void TbNmDossard_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return in the bib box adds the licensee found for that bib, the same way as the
            // licence box.
            if (e.Key == Key.Return)
            {
                AddLicencie(e);
            }
        }
    }
}
