/*
 * Lists, edits and saves the registrations (inscriptionBean rows) of one tableau in a WPF form,
 * with bib numbers that may not clash within the current epreuve. Opened stores the key and queues
 * FillComponents, then ManageContent, at Render priority. FillComponents binds a fresh
 * ListItemsSource to DataGridResults and runs Search, which loads the rows through
 * divisionService. Adds, imports, drag-and-drop moves and deletions only change ListItemsSource
 * and listBeanDeleted in memory until Save checks the bibs and hands both lists to
 * divisionService.SaveListinscription. HasPendingChanges and OnClosing read those two lists, plus
 * the _forcePendingChange override, to decide whether to ask before closing. A 50 ms timer,
 * started when a border loads, keeps the count header and each row's Positiontour in step with the
 * order shown in the grid.
 */
using QuadaVan.Commons;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.UI.Component;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using Mitero.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using Mitero.Properties;
using Label = System.Windows.Controls.Label;
using Clipboard = System.Windows.Clipboard;
using Point = System.Windows.Point;
using System;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using is2019 = QuadaVan.Commons.Constant;
namespace Mitero.Gestiondivision
{
    /// <summary>
    /// Logique d'interaction pour inscriptionForm.xaml
    /// </summary>
    public partial class inscriptionForm : GenericDocument, IFicheTemplateControl
    {
        /// <summary>
        /// The collection bound to DataGridResults. It is null until FillComponents runs, and
        /// Search, Save, the add paths and the drag-and-drop reorder all change it in place, so the
        /// grid follows each change.
        /// </summary>
        public SortableObservableCollection<inscriptionBean> ListItemsSource { get; set; }
        /// <summary>
        /// Opened, ManageContent, Save, Print and EmptyListInscription read tableau.tour.division
        /// or its poules and niveaux without null checks, so this must be set before Opened is
        /// called.
        /// </summary>
        public tableau tableau { get; set; }
        /// <summary>
        /// The last licencie found by typing in the licence box or the bib box. AddLicencie passes
        /// it to AddinscriptionBean, and it is null after a bib that matched nobody.
        /// </summary>
        public licencie licencie { get; set; }

        /// <summary>
        /// The row a drag ended on. DataGridResults_Drop sets it, and DataGridResults_MouseMove
        /// reads it after DoDragDrop returns and clears it once the move is done.
        /// </summary>
        public object TargetItem { get; set; }

        /// <summary>
        /// When true, SetDefaultDossardNum runs on each Save and on each single add. The
        /// constructor seeds it from the main window's check box, and SetDefaultDossard changes it
        /// later.
        /// </summary>
        public bool IsDefaultDossard { get; private set; }
        /// <summary>
        /// A three-state override for HasPendingChanges. Null means the answer is computed from the
        /// rows, and any value is returned as it is. Shown resets it to null, and OnClosing sets it
        /// to false once the user has chosen to close.
        /// </summary>
        private bool? _forcePendingChange;

        /// <summary>
        /// Set in Opened from DIV_BL_DOUBLE. It switches ManageContent to the pairs layout and is
        /// passed on to SaveListinscription.
        /// </summary>
        private bool IsDouble { get; set; }

        /// <summary>
        /// Rows taken out of the grid by delete, empty or import that still have to be removed in
        /// the database at the next Save. A non-empty list counts as a pending change.
        /// </summary>
        private List<inscriptionBean> listBeanDeleted { get; set; }

        /// <summary>
        /// Created once in Border_Loaded_1 and stopped when that element unloads. Each tick
        /// refreshes the count header and renumbers the rows.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;

        private DataGridColumn CurrentSortColumn { get; set; }

        private ListSortDirection CurrentSortDirection { get; set; }

        public inscriptionForm()
        {
            InitializeComponent();

                //on récupère l'état du bouton sur l'accueil si l'utilisateur à déja sélectionné par défaut il continue
                var mainWindow = Application.Current.MainWindow as MainWindow;
                // If the main window is not a MainWindow, or its check box is indeterminate,
                // IsDefaultDossard stays false.
                if (mainWindow != null && mainWindow.CbContextInscritDossard.IsChecked != null)
                {
                    IsDefaultDossard = mainWindow.CbContextInscritDossard.IsChecked.Value;
                }
            
        }

        private void BindEventsControl()
        {
            BtnAddlicencie.Click += BtnAddlicencie_Click;
        }

        public string GetTitle()
        {
            return null;
        }

        public void Opened(BeanKey beanKey)
        {
            // A null key leaves BeanKey and the grid as they were, but IsDouble is still read from
            // the tableau below.
            if (beanKey != null)
            {
                BeanKey = beanKey;

                // Render mode car parfois le Fill se passe mal au moment de l'affichage de la form
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { FillComponents(); }));
                // Queued after FillComponents at the same priority, so it runs once the rows are
                // loaded and can choose between the grid and the no-result label.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { ManageContent(); }));
            }
            // The two calls above only run after this method returns on the UI thread, so
            // ManageContent already sees the IsDouble value set here. Any DIV_BL_DOUBLE other than
            // 1 means singles.
            if (tableau.tour.division.DIV_BL_DOUBLE == 1)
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
            // Clears a forced answer left by an earlier close, so HasPendingChanges goes back to
            // checking the rows.
            _forcePendingChange = null;
        }

        public bool OnClosing()
        {
            // Returning true lets the form close. Yes saves and closes only if Save succeeds. No
            // falls through to the end and drops the changes. Cancel keeps the form open.
            var hasPendingChanges = HasPendingChanges();
            if (hasPendingChanges)
            {
                var messageBoxResult = MessageBox.Show(MiteroRes.Form_Modified, MiteroRes.MessageBox_Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                switch (messageBoxResult)
                {
                    case MessageBoxResult.Yes:
                        // Save runs the same bib-clash check as an explicit save. A clash or a
                        // service error is shown below and keeps the form open, so no edit is lost
                        // silently.
                        WorkDoneNoData saveResult = Save();

                        if (saveResult.IsOk)
                        {
                            return true;
                        }

                        MessageBox.Show(saveResult.ErrorMessage,
                            MiteroRes.MessageBox_Title_Error,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;

                    case MessageBoxResult.Cancel:
                        return false;
                }
            }

            // Reached on No, or when nothing was pending. Forcing false stops a second prompt if
            // HasPendingChanges is asked again before Shown resets it.
            _forcePendingChange = false;
            return true;
        }

        public bool HasPendingChanges()
        {
            // A value forced by OnClosing wins over the row check.
            if (_forcePendingChange != null)
            {
                return (bool)_forcePendingChange;
            }

            //on compte le nmbr d'inscriptions crées en base de données
            if (ListItemsSource == null || ListItemsSource.Where(insc => insc.BeanState == BeanState.Modified || insc.ID == 0).Count() <= 0 && !(listBeanDeleted.Count > 0))
            {
                // False when the list is null, or when no row is new (ID 0) or Modified and
                // listBeanDeleted is empty. For example, two unchanged saved rows and one pending
                // deletion give true.
                return false;
            }
            return true;
        }

        public WorkDoneNoData IsValid()
        {
            // Always reports success, so ControlGestiondivision_KeyDown always goes on to the add
            // path.
            WorkDoneNoData workDone = WorkDoneNoData.OK;
            return workDone;
        }

        public void FillComponents()
        {
            // Both lists are replaced, so opening again drops any pending deletions. The grid is
            // bound to the new collection before Search fills it, so the loaded rows show at once.
            listBeanDeleted = new List<inscriptionBean>();
            ListItemsSource = new SortableObservableCollection<inscriptionBean>();
            DataGridResults.ItemsSource = ListItemsSource;
            Search();

        }

        public void ManageContent()
        {
            // With no rows, the grid and the selection control give way to the no-result label.
            // AddinscriptionBean and AddDouble switch them back when a first row is added.
            if (ListItemsSource.Count != 0)
            {

                DataGridResults.Visibility = Visibility.Visible;
                LbNoResult.Visibility = Visibility.Hidden;
                SelectControl.Visibility = Visibility.Visible;
            }
            else
            {
                SelectControl.Visibility = Visibility.Hidden;

                LbNoResult.Visibility = Visibility.Visible;
                DataGridResults.Visibility = Visibility.Hidden;
            }

            // Exactly one of the two club columns is visible: the corpo one when DIV_BL_CORPO is
            // 1, the plain one otherwise.
            if (tableau.tour.division.DIV_BL_CORPO == 1)
            {
                clubColumn.Visibility = Visibility.Hidden;
                clubCorpoColumn.Visibility = Visibility.Visible;

            }
            else
            {
                clubColumn.Visibility = Visibility.Visible;
                clubCorpoColumn.Visibility = Visibility.Hidden;
            }

            // The three Cf columns are shown only when EPRV_FG equals FG_epreuve_CRITERIUM.
            if (tableau.tour.division.epreuve.EPRV_FG == is2019.FG_epreuve_CRITERIUM)
            {
                CfCurrentColumn.Visibility = Visibility.Visible;
                CfPreColumn.Visibility = Visibility.Visible;
                CfTotalColumn.Visibility = Visibility.Visible;
            }
            else
            {
                CfCurrentColumn.Visibility = Visibility.Hidden;
                CfPreColumn.Visibility = Visibility.Hidden;
                CfTotalColumn.Visibility = Visibility.Hidden;
            }
            // For pairs, the main window's double button takes the place of its add button. The
            // single-entry licence, bib and name fields, the import button and the add button are
            // hidden. SPAddInscrit stays visible in both branches.
            if (IsDouble)
            {
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritsAdd.Visibility = System.Windows.Visibility.Hidden;
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritDouble.Visibility = System.Windows.Visibility.Visible;
                SPAddInscrit.Visibility = System.Windows.Visibility.Visible;
                LabelLicence.Visibility = System.Windows.Visibility.Hidden;
                TbNmLicence.Visibility = System.Windows.Visibility.Hidden;
                LabelDossard.Visibility = System.Windows.Visibility.Hidden;
                TbNmDossard.Visibility = System.Windows.Visibility.Hidden;
                LabelNomPrenomLicencie.Visibility = System.Windows.Visibility.Hidden;
                TbkNomPrenomlicencie.Visibility = System.Windows.Visibility.Hidden;
                BtnContextImportInscrit.Visibility = System.Windows.Visibility.Hidden;
                BtnAddlicencie.Visibility = System.Windows.Visibility.Hidden;
                
            }
            else
            {
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritsAdd.Visibility = System.Windows.Visibility.Visible;
                ((MainWindow)Application.Current.MainWindow).BtnContextInscritDouble.Visibility = System.Windows.Visibility.Hidden;
                SPAddInscrit.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void Print()
        {
            // Any non-zero DIV_BL_CORPO gives true, which the export uses to pick the corpo club
            // column.
            bool flagCorpo = Convert.ToBoolean(tableau.tour.division.DIV_BL_CORPO);
            new ExportXlsInscritstableau(ListItemsSource, flagCorpo);
            var saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog1.Filter = "Tous les fichiers Excel  (*.xlsx) |*.xlsx";
            saveFileDialog1.AddExtension = true;

            var chosen = saveFileDialog1.ShowDialog();
            // ShowDialog returns a Windows Forms DialogResult, and its name is compared as text,
            // so only OK goes on to write the file.
            if (chosen.ToString().Equals("OK"))
            {
                //ajout pour avoir les points selon le critérium
                if (tableau.tour.division.epreuve.EPRV_FG.Equals("C"))
                {
                    Mitero.UI.UITools.ExportExcel2(ListItemsSource, saveFileDialog1.FileName, tableau.tour, "ed321", true, flagCorpo);
                }
                else
                {
                    Mitero.UI.UITools.ExportExcel2(ListItemsSource, saveFileDialog1.FileName, tableau.tour, "ed321", false, flagCorpo);

                }
            }
        }

        public WorkDoneNoData Save()
        {
            // The wait cursor covers the check and the save. It is set back to the arrow before
            // the return on both the error path and the success path.
            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            WorkDoneNoData workDone = null;
            // Bibs are checked within one epreuve, so every inscription is loaded and then
            // filtered by the current epreuve id, with both ids compared as strings.
            int currentEpreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);
            var inscs = DbContext.inscriptions.ToList();
            //Verif que l'assignation de dossards n'est ps faite en double
            foreach (var bean in ListItemsSource)
            {
                // Rows with no bib yet are skipped. The default numbering further down may fill
                // them in.
                if (bean.Dossard == null)
                {
                    continue;
                }
                bool isExisting = false;
                // A database clash counts only for an inscription of the same epreuve and the same
                // DIV_BL_DOUBLE value whose player is not in the current list and whose licence
                // number differs. Rows that are in the list are checked against each other by the
                // next test.
                if (inscs.Where(i => i.joueur.epreuve.EPRV_ID.ToString() == currentEpreuve.ToString() && i.tour.division.DIV_BL_DOUBLE == tableau.tour.division.DIV_BL_DOUBLE && ListItemsSource.Where(e => e.joueurId == i.JOUE_ID) != null && ListItemsSource.Where(e => e.joueurId == i.JOUE_ID).Count() == 0 && i.INSC_NB_DOSSARD == bean.Dossard && i.joueur.licencie.LIC_NB_LICENCE != bean.NumLicence).Count() > 0)
                {
                    isExisting = true;
                }

                // Two rows in the list with the same bib but different licence numbers clash. For
                // example, licences 100 and 200 both on bib 7 stop the save, while the same
                // licence twice on bib 7 does not.
                if (ListItemsSource.Where(i => i.Dossard == bean.Dossard && i.NumLicence != bean.NumLicence).Count() > 0)
                {
                    isExisting = true;
                }

                // The first clash ends the loop, and the error is returned without writing
                // anything to the database.
                if (isExisting == true)
                {
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Plusieurs inscrits de l'épreuve possèdent un même numéro de dossard.");
                    break;
                }
            }

            if (workDone == null)
            {

                if (IsDefaultDossard)
                {
                    // Recalcul des dossards uniquement sur la division où Dossard est NULL
                    divisionService.SetDefaultDossardNum(DbContext, ListItemsSource, tableau);

                }
                //on met a jour les dossards en cas de modif de l'utilisateur

                divisionService.UpdateDossardNum(DbContext, ListItemsSource, tableau);



                // Writes the list and the deleted rows in a single service call, with IsDouble
                // passed along. A failure is logged and returned as an Error.
                var updateResult = divisionService.SaveListinscription(DbContext, tableau, ListItemsSource, listBeanDeleted, IsDouble);
                if (updateResult.IsOk)
                {
                    workDone = WorkDoneNoData.OK;
                }
                else
                {
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, updateResult.ErrorMessage);
                    App.Logger.Error(updateResult.ErrorMessage);
                }
            }

            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            return workDone;
        }

        private void Search()
        {
            // Does nothing before FillComponents has created the collection.
            if (ListItemsSource == null)
            {
                return;
            }

            WorkDone<IEnumerable<inscriptionBean>> searchResult = divisionService.SearchinscriptionBean(DbContext, tableau);
            if (searchResult.IsOk)
            {
                // The rows pass through FillDataGrid before being copied into the bound
                // collection. The collection is cleared only when this succeeds, so a failure
                // keeps the rows already shown.
                WorkDone<List<inscriptionBean>> workDone = Mitero.UI.UITools.FillDataGrid(DataGridResults, searchResult.Data, false);
                // Keeps the first two columns in place while the grid scrolls sideways.
                DataGridResults.FrozenColumnCount = 2;
                if (workDone.IsOk)
                {
                    ListItemsSource.Clear();

                    foreach (inscriptionBean bean in workDone.Data)
                    {
                        ListItemsSource.Add(bean);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(workDone.ErrorMessage,
                        MiteroRes.MessageBox_Title_Error,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }
            else
            {
                MessageBox.Show(searchResult.ErrorMessage,
                    MiteroRes.MessageBox_Title_Error,
                    MessageBoxButton.OK, MessageBoxImage.Error);

                App.Logger.Error(searchResult.ErrorMessage);
            }
        }

        public void Refresh()
        {

            // Reloads from the database, which replaces any unsaved edits in the list.
            // Items.Refresh then redraws rows whose bound values changed.
            Search();
            DataGridResults.Items.Refresh();
        }

        public void Recalculate()
        {
            // Rows are numbered by their position in the grid's view, so a column sort also
            // renumbers them. For three rows shown in the order B, A, C, B gets 1, A gets 2 and C
            // gets 3.
            int positiontour = 1;
            foreach (inscriptionBean bean in DataGridResults.Items)
            {
                bean.Positiontour = positiontour;
                positiontour++;
            }
        }

        public void Importinscription()
        {
            PopupImportInscrit popup = new PopupImportInscrit();

            popup.DbContext = DbContext;
            popup.Idtableau = tableau.TAB_ID;
            popup.Opened();
            popup.Owner = Application.Current.MainWindow;
            // The popup is modal, so ListInscrits is read only after it closes.
            popup.ShowDialog();

            // An empty import leaves the current list as it was.
            if (popup.ListInscrits.Count <= 0)
            {
                return;
            }

            // The import replaces the whole list: every current row is queued for deletion before
            // the imported rows are added.
            listBeanDeleted.AddRange(ListItemsSource);

            ListItemsSource.Clear();
            foreach (inscriptionBean bean in popup.ListInscrits)
            {
                ListItemsSource.Add(bean);
            }

            DataGridResults.Visibility = Visibility.Visible;
            LbNoResult.Visibility = Visibility.Hidden;

            // Saves at once, with the same bib check, so the replaced rows and the imported rows
            // are written together.
            Save();

        }

        public void AddinscriptionPopup()
        {
            PopupAddinscription popup = new PopupAddinscription();

            popup.Opened(BeanKey, this);
            popup.Owner = Application.Current.MainWindow;
            popup.ShowDialog();
        }

        public WorkDoneNoData AddinscriptionBean(licencie pLicencie)
        {
            // A missing licencie, or one already in the list (matched by licencieId), gives a
            // Warning instead of an Error, and no row is added.
            if (pLicencie != null)
            {
                if (ListItemsSource.Where(insc => insc.licencieId == pLicencie.LIC_ID).Count() == 0)
                {
                    // The rules check runs before the row is added, but its message does not block
                    // the add. It is returned as a Warning once the row is in the list.
                    string message = divisionService.ChecktourRules(pLicencie, tableau.tour);
                    inscriptionBean bean = divisionService.GetinscriptionBeanFrominscription(pLicencie);

                    // With no selection the row goes to the end. Otherwise it is inserted at the
                    // selected index, which pushes the selected row down one place.
                    if (DataGridResults.SelectedIndex == -1)
                    {
                        ListItemsSource.Add(bean);
                    }
                    else
                    {
                        ListItemsSource.Insert(DataGridResults.SelectedIndex, bean);
                    }

                    int currentEpreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);

                    // If this licence already has an inscription in the current epreuve, its bib
                    // is reused, so the player keeps the number already held there. With several
                    // matches, the first one in load order wins.
                    List<inscription> insList = DbContext.inscriptions.ToList().Where(i => i.joueur.epreuve.EPRV_ID.ToString() == currentEpreuve.ToString() && i.joueur.licencie.LIC_NB_LICENCE == bean.NumLicence).ToList();
                    if (insList.Count() > 0)
                    {
                        bean.Dossard = insList[0].INSC_NB_DOSSARD;
                    }

                    if (IsDefaultDossard)
                    {
                        // Recalcul des dossards uniquement sur la division où Dossard est NULL
                        divisionService.SetDefaultDossardNum(DbContext, ListItemsSource, tableau);

                    }

                    DataGridResults.Visibility = Visibility.Visible;
                    LbNoResult.Visibility = Visibility.Hidden;
                    SelectControl.Visibility = Visibility.Visible;

                    // A non-empty rules message is trimmed and returned as a Warning. The row
                    // stays in the list either way.
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        return WorkDoneNoData.BuildError(WorkDoneStatus.Warning, message.Trim().Substring(0, message.Trim().Length - 0));
                    }
                    return WorkDoneNoData.OK;
                }
                return WorkDoneNoData.BuildError(WorkDoneStatus.Warning, string.Format(MiteroRes.Error_inscription_Exist, pLicencie.PERS_LB_NOM + " " + pLicencie.PERS_LB_PRENOM));
            }

            return WorkDoneNoData.BuildError(WorkDoneStatus.Warning, MiteroRes.Error_licencie_Not_Found);
        }

        public void GestionDouble()
        {

            var mainWindow = Application.Current.MainWindow as MainWindow;
            // The check box state and the highest bib in the grid are stored in Global before the
            // pairs popup opens.
            Global.useDefaultdossard = mainWindow.CbContextInscritDossard.IsChecked;
            foreach (object item in DataGridResults.Items)
            {
                // Rows without a bib are passed over, since a lifted comparison with null is
                // false. For bibs 3, null and 8, maxNumDossard ends at 8 if it started lower.
                if (((inscriptionBean)item).Dossard > Global.maxNumDossard)
                {
                    Global.maxNumDossard = ((inscriptionBean)item).Dossard;
                }
            }

            PopupGestionDouble popup = new PopupGestionDouble();
            popup.tableau = tableau;

            popup.ParentForm = this;
            popup.Opened(null);
            popup.Owner = Application.Current.MainWindow;
            popup.ShowDialog();

            // Reset after the modal popup closes, so the next opening takes the maximum from the
            // grid again.
            Global.maxNumDossard = 0;
        }

        public WorkDoneNoData AddDouble(inscriptionBean bean)
        {
            WorkDoneNoData workDone = null;
            int result = 0;
            // The pair name has to contain a '/' between the two players' names. Without one,
            // nameSplit[1] throws IndexOutOfRangeException.
            string[] nameSplit = bean.Nom.Split('/');
            string nomA = nameSplit[0];
            string nomB = nameSplit[1];

            string[] nameSplitToCompare = null;
            string nomAToDisplay = null;
            string nomBToDisplay = null;

            int currentEpreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);

            // Bibs in use come from saved pair inscriptions of the current epreuve (those whose
            // licencie name holds a '/') and from every row in the list that has a bib.
            List<inscription> insList = DbContext.inscriptions.ToList();
            List<int> insListCheck = new List<int>();
            for (var i = 0; i < insList.Count; i++)
            {
                if (insList[i].joueur.epreuve.EPRV_ID.ToString() == currentEpreuve.ToString() && insList[i].joueur.licencie.PERS_LB_NOM.Contains('/'))
                {
                    insListCheck.Add(insList[i].INSC_NB_DOSSARD);
                }
            }

            for (var i = 0; i < ListItemsSource.Count; i++)
            {
                // Rows of the list without a bib add nothing to the check.
                if (ListItemsSource[i].Dossard.HasValue) insListCheck.Add(ListItemsSource[i].Dossard.Value);
            }


            // The search starts at the bean's own bib, or at 0 when it has none, and takes the
            // first number that is not in use. For used bibs 5, 6 and 8 and a bean starting at 5,
            // the bean gets 7.
            int iterate = bean.Dossard ?? 0;

            for (int i = iterate; i < 10000000; i++)
            {
                if (!insListCheck.Contains(i))
                {
                    bean.Dossard = i;
                    // Setting i to the limit ends the loop after the first free number.
                    i = 10000000;
                }
            }

            // Each row is compared with the new pair. The same two names in either order give 1, a
            // shared first player gives 2 and a shared second player gives 3. The first match
            // stops the scan.
            foreach (inscriptionBean inscrit in ListItemsSource)
            {
                nameSplitToCompare = inscrit.Nom.Split(new char[] { '/' });
                nomAToDisplay = nameSplitToCompare[0];

                nomBToDisplay = nameSplitToCompare.Length > 1 ? nameSplitToCompare[1] : nomB;

                if ((nomA.Equals(nomAToDisplay) && nomB.Equals(nomBToDisplay))
                    || (nomA.Equals(nomBToDisplay) && nomB.Equals(nomAToDisplay)))
                {
                    result = 1;
                    break;

                }
                if (nomA.Equals(nomAToDisplay) || nomA.Equals(nomBToDisplay))
                {
                    result = 2;
                    break;
                }
                if (nomB.Equals(nomAToDisplay) || nomB.Equals(nomBToDisplay))
                {
                    result = 3;
                    break;
                }
            }

            switch (result)
            {
                case 0:
                    if (ListItemsSource.Count == 0)
                    {
                        DataGridResults.Visibility = Visibility.Visible;
                        LbNoResult.Visibility = Visibility.Hidden;
                    }

                    // Added at Render priority, so the row shows after this method returns. The
                    // bib chosen above is already set on the bean by then.
                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { ListItemsSource.Add(bean); }));
                    workDone = WorkDoneNoData.OK;

                    if (Global.maxNumDossard == null)
                    {
                        Global.maxNumDossard = null;
                    }
                    else
                    {
                        Global.maxNumDossard = Global.maxNumDossard + 1;
                    }

                    break;
                case 1:
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, string.Format(MiteroRes.Error_inscription_Exist, bean.Nom));
                    break;
                case 2:
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Une inscription pour " + nomA + " existe déjà.");
                    break;
                case 3:
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Une inscription pour " + nomB + " existe déjà.");
                    break;
                case 4:
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Une inscription pour " + nomA + " existe déjà dans une autre division.");
                    break;
                case 5:
                    workDone = WorkDoneNoData.BuildError(WorkDoneStatus.Error, "Une inscription pour " + nomB + " existe déjà dans une autre division.");
                    break;
            }

            return workDone;
        }

        public void IsAllTeteSerie(bool isChecked)
        {
            if (isChecked)
            {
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

        #region EventHandler

        private void BtnContextInscritsRecalcul_Click(object sender, RoutedEventArgs e)
        {
            Recalculate();
        }

        private void BtnContextImportInscrit_Click(object sender, RoutedEventArgs e)
        {
            Importinscription();
        }

        public void SetDefaultDossard(bool pGenerateDefaultDossard)
        {
            IsDefaultDossard = pGenerateDefaultDossard;
            if (IsDefaultDossard)
            {
                // Switching it on numbers the list right away. Switching it off leaves the
                // existing bibs as they are.
                divisionService.SetDefaultDossardNum(DbContext, ListItemsSource, tableau);
            }
        }

        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search of the visual tree: each child is tested, then its whole subtree,
            // before the next sibling is tried. It returns the first T found, or null when there
            // is none.
            var child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            int i = 0;
            for (; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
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

                // try to get the cell but it may possibly be virtualized
                if (presenter == null)
                {
                    var convertdataGridResult = DataGridResults as DataGrid;
                    if (convertdataGridResult != null)
                    {
                        // Scrolling the row and the column into view makes the grid build the
                        // cells presenter, which is then looked up again.
                        convertdataGridResult.ScrollIntoView(rowContainer, DataGridResults.Columns[column]);
                        presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                    }
                }

                // Returns null when the row container can't be made. A cell that has not been
                // generated also gives null through the as cast.
                return presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }
            return null;
        }

        public DataGridRow GetRow(int index)
        {
            var row = (DataGridRow)DataGridResults.ItemContainerGenerator.ContainerFromIndex(index);

            if (row == null)
            {
                // May be virtualized, bring into view and try again.
                DataGridResults.UpdateLayout();
                // Items[index] throws for an index outside the list, such as -1 or Items.Count.
                // The arrow-key handler catches this at the first and last rows.
                DataGridResults.ScrollIntoView(DataGridResults.Items[index]);
                row = (DataGridRow)DataGridResults.ItemContainerGenerator.ContainerFromIndex(index);
            }

            return row;
        }

        public void AddLicencie(System.Windows.Input.KeyEventArgs e)
        {
            AddLicencie();
            // Marking the key handled means ordinary handlers further along the route don't act on
            // the same Return a second time.
            e.Handled = true;
        }

        public void AddLicencie(RoutedEventArgs e)
        {
            AddLicencie();
            e.Handled = true;
        }

        private void AddLicencie()
        {
            // Either box counts as input, since both lookups set the licencie field. With both
            // boxes empty, nothing is added.
            if (!string.IsNullOrWhiteSpace(TbNmLicence.Text) || !string.IsNullOrWhiteSpace(TbNmDossard.Text))
            {
                // licencie is null when the last bib lookup matched nobody, and AddinscriptionBean
                // reports that as not found.
                WorkDoneNoData result = AddinscriptionBean(licencie);
                if (!result.IsOk)
                {
                    System.Windows.MessageBox.Show(result.ErrorMessage,
                        MiteroRes.MessageBox_Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(result.ErrorMessage);
                }
            }
            // Clearing the boxes fires their TextChanged handlers. These reset the name label and,
            // for the bib box, set licencie back to null.
            TbNmLicence.Text = null;
            TbNmDossard.Text = null;
        }

        public void EmptyListInscription()
        {
            var result = MessageBox.Show(MiteroRes.Msg_Empty_All_Inscrits
                , MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                List<inscriptionBean> dataGridList = new List<inscriptionBean>();
                // A copy of the items is walked, so removing rows from the bound collection
                // doesn't disturb the loop.
                dataGridList = DataGridResults.Items.Cast<inscriptionBean>().ToList();

                foreach (inscriptionBean bean in dataGridList)
                {
                    listBeanDeleted.Add(bean);
                    ListItemsSource.Remove(bean);
                }

                // Along with the rows, every match of each poule and niveau of this tableau is
                // reset, and the ranking of each poule is cleared.
                foreach (poule poule in this.tableau.poules)
                {
                    foreach (tableau_partie tableauPartie in poule.tableau_parties)
                    {
                        divisionService.Resettableaupartie(DbContext, tableauPartie, false);
                    }

                    divisionService.CleanclassementOfpoule(DbContext, poule);

                }
                foreach (niveau niveau in this.tableau.niveaux)
                {
                    foreach (tableau_partie tableauPartie in niveau.tableau_parties)
                    {
                        divisionService.Resettableaupartie(DbContext, tableauPartie, false);
                    }


                }


                // Save writes the deleted rows. SaveChanges then commits whatever the reset calls
                // above left tracked on DbContext.
                Save();
                DbContext.SaveChanges();

            }
        }

        private void DeleteinscriptionCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var result = MessageBox.Show(MiteroRes.Msg_Delete_inscription
                , MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                // Deletes the current row (CurrentItem), which may not be the selected one. The
                // removal only reaches the database at the next Save.
                inscriptionBean inscriptionbean = DataGridResults.CurrentItem as inscriptionBean;
                listBeanDeleted.Add(inscriptionbean);
                ListItemsSource.Remove(inscriptionbean);

            }

            e.Handled = true;
        }

        private void DataGridResults_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held and the bib column is not current,
            // which leaves mouse moves there to the cell.
            if (e.LeftButton != MouseButtonState.Pressed || DataGridResults.CurrentColumn == DossardColumn)
            {
                return;
            }

            //Get the clicked row
            object item = DataGridResults.SelectedItem;

            if (item == null)
            {
                return;
            }

            var row = (DataGridRow)DataGridResults.ItemContainerGenerator.ContainerFromItem(item);

            if (row == null)
            {
                return;
            }

            //set the drag drop effects to move 
            DragDropEffects dde = DragDrop.DoDragDrop(row, item, DragDropEffects.Move);

            if (dde == DragDropEffects.Move && TargetItem != null)
            {
                // Sort descriptions are removed and the list is put in Positiontour order, so list
                // index i holds position i+1. Dragging position 2 onto position 5 removes index 1
                // and inserts at index 4, so rows 3 to 5 move up one place.
                DataGridResults.Items.SortDescriptions.Clear();
                ListItemsSource.Sort(i => i.Positiontour);

                inscriptionBean sourcebean = (inscriptionBean)item;
                inscriptionBean targetbean = (inscriptionBean)TargetItem;

                int sourceIndex = (int)sourcebean.Positiontour - 1;
                int targetIndex = (int)targetbean.Positiontour - 1;
                if (sourceIndex == targetIndex)
                {
                    return;
                }

                this.ListItemsSource.Remove(sourcebean);

                this.ListItemsSource.Insert(targetIndex, sourcebean);

                // Renumbers Positiontour from the new order, and the refresh then redraws the
                // moved rows.
                this.Recalculate();

                DataGridResults.Items.Refresh();

                TargetItem = null;
            }
        }

        private void DataGridResults_CheckDropTarget(object sender, DragEventArgs e)
        {
            // Only a drop over a grid row is allowed. Elsewhere the effect is set to None.
            if (Mitero.UI.UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement) == null)
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void DataGridResults_Drop(object sender, DragEventArgs e)
        {
            // The effect stays None unless the drop lands on a row. Move then tells
            // DataGridResults_MouseMove to reorder the list.
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            DataGridRow row = Mitero.UI.UITools.FindVisualParent<DataGridRow>(e.OriginalSource as UIElement);
            if (row != null)
            {
                TargetItem = row.DataContext;
                e.Effects = DragDropEffects.Move;
            }
        }

        #region textBox Inscrits
        private void TbNmLicence_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Each change of the text runs one lookup, so a partial number usually shows
            // MiteroRes.Unknow until it is complete.
            if (!string.IsNullOrWhiteSpace(textBox.Text))
            {
                // A failed lookup shows and logs its error but leaves licencie as it was.
                WorkDone<licencie> result = licencieService.GetlicencieByNum(DbContext, textBox.Text);
                if (result.IsOk)
                {
                    licencie = result.Data;
                    if (licencie != null)
                    {
                        TbkNomPrenomlicencie.Text = licencie.PERS_LB_NOM + " " + licencie.PERS_LB_PRENOM;
                    }
                    else
                    {
                        TbkNomPrenomlicencie.Text = MiteroRes.Unknow;
                    }
                }
                else
                {
                    MessageBox.Show(result.ErrorMessage,
                        MiteroRes.MessageBox_Title_Error,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(result.ErrorMessage);
                }
            }
            else
            {
                TbkNomPrenomlicencie.Text = null;
            }
        }

        private void TbNmDossard_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Any change clears the previous match first, so a bib that matches nobody leaves
            // licencie null.
            TbkNomPrenomlicencie.Text = null;
            licencie = null;

            if (string.IsNullOrWhiteSpace(textBox.Text))
            {
                return;
            }

            // Scans every player of the current epreuve for an inscription whose bib, as text,
            // equals the box. The text 07 therefore matches no bib 7. When several players match,
            // the last one in load order wins.
            List<joueur> joueurs = DbContext.joueurs.ToList();
            int currentepreuve = divisionService.GetCurrentEpreuve(DbContext, tableau);
            for (int i = 0; i < joueurs.Count; i++)
            {
                try
                {
                    if (joueurs[i].EPRV_ID == currentepreuve && joueurs[i].inscriptions.Where(ins => ins.INSC_NB_DOSSARD.ToString() == textBox.Text).Count() > 0)
                    {
                        licencie = joueurs[i].licencie;
                        TbkNomPrenomlicencie.Text = joueurs[i].licencie.PERS_LB_NOM + " " + joueurs[i].licencie.PERS_LB_PRENOM;
                    }
                }
                catch
                    // Pas d'inscription trouvée cela arrive si il y a un saut dans les dossards, je corrige dossard ainsi
                {

                }
            }
        }

        #endregion


        private void BtnAddlicencie_Click(object sender, RoutedEventArgs e)
        {
            AddLicencie(e);
        }

        private void DataGridResults_Sorting(object sender, DataGridSortingEventArgs e)
        {

        }

        private void ControlGestiondivision_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return adds the licencie through the same path as the add button, once IsValid has
            // passed.
            if (e.Key == Key.Return)
            {
                var validation = IsValid();
                if (validation.IsOk)
                {
                    BtnAddlicencie_Click(sender, e);
                }
                else
                {
                    MessageBox.Show(MiteroRes.Form_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    App.Logger.Error(validation.ErrorMessage);
                }
            }
        }

        private void ControlGestiondivision_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs ManageContent again when the control loads, so the layout follows IsDouble and
            // the row count even if the form was filled earlier.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => { ManageContent(); }));
        }



        /// <summary>
        /// Checking sets IsTeteSerie on every row in the list, and unchecking clears it.
        /// IsAllTeteSerie and the two commands below set the flag the same way.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            foreach (inscriptionBean bean in ListItemsSource)
            {
                bean.IsTeteSerie = true;
            }
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (inscriptionBean bean in ListItemsSource)
            {
                bean.IsTeteSerie = false;
            }
        }
        #endregion

        private void UnselectAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            foreach (inscriptionBean bean in ListItemsSource)
            {
                bean.IsTeteSerie = false;
            }

        }

        private void SelecltAllCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (inscriptionBean bean in ListItemsSource)
            {
                bean.IsTeteSerie = true;
            }
        }

        private void TextBoxColumn_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Tab && DataGridResults.SelectedIndex < DataGridResults.Items.Count - 1)
            {
                DataGridResults.SelectedIndex = DataGridResults.SelectedIndex + 1;
                // Tab moves to the bib box of the next row and puts the caret at the end of the
                // text. The last row keeps the default Tab.
                DataGridCell Dgc = GetCell(DataGridResults.SelectedIndex, 4);
                // A cell that is not built gives null. In that case the selection still moves down
                // one row, but the focus stays where it was.
                TextBox element1 = Dgc != null ? GetVisualChild<TextBox>(Dgc) : null;
                if (element1 != null)
                {
                    element1.Focus();
                    element1.SelectionStart = element1.Text.Length;
                    element1.SelectionLength = 0;
                }
                // Handled blocks the default Tab move whenever a next row exists, even if no text
                // box was found.
                e.Handled = true;
            }
        }

        private void Border_Loaded_1(object sender, RoutedEventArgs e)
        {
            Recalculate();

            // The timer is made only once. A later Loaded just starts it again, and Unloaded stops
            // it, so it ticks only while the element is loaded.
            if (myTimer == null)
            {
                myTimer = new System.Windows.Forms.Timer();
                // System.Windows.Forms.Timer raises Tick on the thread that runs the message loop,
                // which lets MyTimer_Tick change the grid directly. 50 ms gives about twenty
                // updates a second.
                myTimer.Interval = 50;
                myTimer.Tick += MyTimer_Tick;
                ((FrameworkElement)sender).Unloaded += (s, a) => myTimer.Stop();
            }
            myTimer.Start();
        }

        void MyTimer_Tick(object sender, EventArgs e)
        {
            // The header shows the number of rows in the grid. Recalculate keeps Positiontour
            // matching the shown order after adds, deletions and sorts.
            nombreInscrits.Header = DataGridResults.Items.Count;
            Recalculate();

        }

        private void TextBoxColumn_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                try
                {
                    // Down and Up move the focus to the bib box one row below or above and select
                    // all of its text. At the last or first row, GetRow throws, and the catch
                    // leaves the key unhandled.
                    DataGridCell Dgc = GetCell(DataGridResults.Items.IndexOf(DataGridResults.CurrentItem) + 1, 4);
                    TextBox element1 = GetVisualChild<TextBox>(Dgc);
                    element1.Focus();
                    element1.SelectAll();
                    element1.SelectAll();
                    element1.Select(0, element1.Text.Length);
                    element1.SelectionStart = 0;
                    element1.SelectionLength = element1.Text.Length;
                    element1.SelectedText = element1.Text;
                    e.Handled = true;
                }
                catch
                {

                }
            }
            else
            {
                if (e.Key == Key.Up)
                {
                    try
                    {
                        DataGridCell Dgc = GetCell(DataGridResults.Items.IndexOf(DataGridResults.CurrentItem) - 1, 4);
                        TextBox element1 = GetVisualChild<TextBox>(Dgc);
                        element1.Focus();
                        element1.SelectAll();
                        element1.SelectAll();
                        element1.Select(0, element1.Text.Length);
                        element1.SelectionStart = 0;
                        element1.SelectionLength = element1.Text.Length;
                        element1.SelectedText = element1.Text;
                        e.Handled = true;
                    }
                    catch
                    {

                    }
                }
            }

        }

        /// <summary>
        /// Return in either entry box adds the licencie and marks the key handled.
        /// </summary>
        private void TbNmLicence_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddLicencie(e);
            }

        }

        private void TbNmDossard_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddLicencie(e);
            }
        }
    }
}
