/*
 * Runs the start-up and shutdown of the application and routes every ribbon command. LoadContext
 * runs after the window is shown: in install mode it first runs the SQL scripts, then it checks
 * the connection and sets it, loads the saved user tabs into MyDocPanel and creates a temp folder
 * for the session. Closing asks for confirmation, lets each open document refuse, then saves the
 * tabs. Each ribbon button opens a document in the pane, shows a modal popup owned by this window,
 * or calls the active document or the current view of the active tableau workspace. When that cast
 * gives null, the button does nothing. The contextual groups are recomputed on the pane's own
 * selection changes and after each view switch, and a 200 ms timer polls a shared static flag to
 * keep the manual-ranking check box in line.
 */
using AvalonDock;
using Mitero.Exchange.Export;
using Mitero.Exchange.Import;
using Mitero.Gestiondivision;
using Mitero.Gestiondivision.Edition;
using Mitero.Gestionpot;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Helpers;
using Mitero.UI.Interface;
using Mitero.UI.Tools;
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Mitero
{
    /// <summary>
    /// Start window: the ribbon that opens the screens, and the document pane MyDocPanel that holds
    /// them. The contextual tabs follow the selected document: the tableau tab for a
    /// GestiondivisionControl, with the group of its current view, and the pot tab for a FichepotForm.
    /// </summary>
    public partial class MainWindow : Fluent.RibbonWindow
    {
        /// <summary>
        /// Started in the constructor and not stopped in this class, so it ticks for as long as the
        /// window exists.
        /// </summary>
        private readonly DispatcherTimer classementManuelTimer;

        public MainWindow()
        {
            InitializeComponent();

            // MyDocPanel and dockManager are named XAML elements, so this assignment can only come
            // after InitializeComponent has created them.
            MyDocPanel.DockManager = dockManager;

            // ResultatForm sets Global.UpdateMainWindowClassementManuel whenever it shows a poule,
            // including from its own navigation bar, so the check box is brought in line by polling.
            classementManuelTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            classementManuelTimer.Tick += ClassementManuelTimer_Tick;
            classementManuelTimer.Start();
        }

        #region Context

        /// <summary>
        /// Called by App once the window is shown. A missing or failing connection opens
        /// ConnectStringInputWindow, which restarts or shuts down the application itself; loading
        /// goes on only if it was closed on a working connection.
        /// </summary>
        public void LoadContext()
        {
            // IsCorrectlyFilled on the parsed value tells the steps below whether a connection was
            // saved at all.
            ConnectStringInfo connectStringInfo = ConnectStringInfo.Parse(Settings.Default.ConnectString);

            // The scripts create the tables that the connection check reads, so in install mode
            // they run first. With no saved connection yet, they run on the local server, as the
            // connection window's local choice, whose database must already exist (the scripts
            // do not create it); that connection is saved once they have succeeded.
            if (App.IsInstallation)
            {
                // Decided before connectStringInfo is replaced by the local default, so at the
                // save step it still means that nothing had been saved.
                bool isNewConnection = !connectStringInfo.IsCorrectlyFilled;
                if (isNewConnection)
                    connectStringInfo = ConnectStringInfo.GetLocalDefaultConnectStringInfo();

                // A failed install ends the application without the close prompt, and the return
                // keeps loading from going on after shutdown has been asked.
                if (!InstallDataBase(connectStringInfo))
                {
                    App.ShutdownWithoutConfirmation();
                    return;
                }

                if (isNewConnection)
                {
                    // A failed save is shown and logged but does not stop loading; this session
                    // goes on with the local connection that the scripts just ran on.
                    WorkDoneNoData wd = UITools.SaveConnectionString(connectStringInfo);
                    if (!wd.IsOk)
                    {
                        MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        App.Logger.Error(wd.ErrorMessage);
                    }
                }
            }

            // The || short-circuits, so the database check runs only on a filled-in connection. An
            // empty setting skips it and gets the "not correctly filled" message instead.
            if (!connectStringInfo.IsCorrectlyFilled || !ContextManager.CheckMITERODatabaseConnection(connectStringInfo).IsOk)
            {
                // Picks the message from the same test as above: filled in means the check itself
                // failed.
                string message = connectStringInfo.IsCorrectlyFilled ? MiteroRes.MiteroBaseConnectionFailed : MiteroRes.MiteroConnectionStringIsNotCorrecttlyFilled;
                MessageBox.Show(message, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Warning);
                App.Logger.Error(message);

                ShowConnectStringInputWindow(connectStringInfo);
                // The window has saved and restarted, or shut down on a connection still invalid.
                if (App.CloseWithoutConfirmation)
                    return;
            }

            // Only reached when the check above passed, or when the connection window closed
            // without asking to shut down.
            ContextManager.SetEntityConnectionString(connectStringInfo);

            // The returned data is the saved user tabs. A failure is fatal: it is shown with the
            // closing note, logged, and the application shuts down without the prompt.
            WorkDone<List<user_tab>> workDone = ContextManager.LoadDataContext();
            if (!workDone.IsOk)
            {
                MessageBox.Show(workDone.ErrorMessage + "\n" + MiteroRes.Error_Close, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
                App.ShutdownWithoutConfirmation();
                return;
            }

            // The pane is filled first, then the ribbon's gallery is bound to the pane's own
            // UserTabs collection, which is the one saved on closing.
            MyDocPanel.LoadUserTabs(workDone.Data);
            GroupDeroulement2.ItemsSource = MyDocPanel.UserTabs;

            // One folder per session for the files the exports build; App deletes it on exit.
            App.CurrentSessionTempFolder = Path.Combine(Path.GetTempPath(), MiteroRes.ApplicationName + "_" + Guid.NewGuid().ToString("N"));
            // The "N" format gives 32 hex digits with no dashes, so each start gets a folder of
            // its own, named the application name, an underscore and those digits. CreateDirectory
            // throws if the folder cannot be made.
            Directory.CreateDirectory(App.CurrentSessionTempFolder);
        }

        /// <summary>
        /// Runs the SQL scripts found in the Scripts folder beside the program, then writes the
        /// program version as the database version. Each failure is shown and returns false.
        /// </summary>
        private bool InstallDataBase(ConnectStringInfo connectStringInfo)
        {
            // BaseDirectory is the program's folder, not the working directory, so the scripts are
            // found wherever the program was started from.
            string sqlScriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts");
            if (!Directory.Exists(sqlScriptPath))
            {
                MessageBox.Show(MiteroRes.SqlCreateMiteroPath_NotFound + "\n" + sqlScriptPath, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(MiteroRes.SqlCreateMiteroPath_NotFound + " " + sqlScriptPath);
                return false;
            }

            // Only checks that the server answers; the MITERO database check in LoadContext comes
            // after the scripts.
            if (!ContextManager.CheckMySqlConnection(connectStringInfo).IsOk)
            {
                MessageBox.Show(MiteroRes.SqlServer_NotFound, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(MiteroRes.SqlServer_NotFound);
                return false;
            }

            WorkDoneNoData workDone;
            // The wait cursor covers only the script run, and the using block puts back the
            // previous cursor even if ExecAllScript throws.
            using (new OverrideCursor(Cursors.Wait))
            {
                workDone = ContextManager.ExecAllScript(connectStringInfo, sqlScriptPath);
            }
            if (!workDone.IsOk)
            {
                MessageBox.Show(MiteroRes.MiteroBaseInit_Failed + "\n" + workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
                return false;
            }

            // Version.ToString() gives the four-part major.minor.build.revision form of the
            // executing assembly's version.
            workDone = ContextManager.UpdateDataBaseVersion(connectStringInfo, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            if (!workDone.IsOk)
            {
                MessageBox.Show(MiteroRes.MiteroBaseUpdate_Failed + "\n" + workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                App.Logger.Error(workDone.ErrorMessage);
                return false;
            }

            // Reached only when the scripts and the version update have both succeeded.
            MessageBox.Show(MiteroRes.MiteroBaseUpdate_Success, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
            return true;
        }

        private void ShowConnectStringInputWindow(ConnectStringInfo connectStringInfo)
        {
            ConnectStringInputWindow connectStringInputWindow = new ConnectStringInputWindow();
            connectStringInputWindow.Load(connectStringInfo);
            connectStringInputWindow.Owner = this;
            // ShowDialog blocks until the window closes, which is what lets LoadContext test
            // App.CloseWithoutConfirmation right after this call. Setting Owner keeps the dialog
            // above the main window.
            connectStringInputWindow.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation unless the application is told to close without it, then lets
        /// each open document refuse (its OnClosing may ask to save); once all agree, the user tabs
        /// are saved for the next start.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // With the flag set, there is no prompt, no document is asked and the tabs are not
            // saved.
            if (App.CloseWithoutConfirmation)
                return;

            if (MessageBox.Show(string.Format("{0} {1} ?", MiteroRes.Close, MiteroRes.ApplicationName), MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // ToList enumerates a copy, so the loop is unaffected if an OnClosing changes the
            // pane's items. The first refusal cancels the close, and later documents are not
            // asked.
            foreach (DocumentContent docContent in MyDocPanel.Items.OfType<DocumentContent>().ToList())
            {
                if (!(docContent.Content as IDocument).OnClosing())
                {
                    e.Cancel = true;
                    return;
                }
            }

            // A failed save is only logged, and the window still closes.
            WorkDoneNoData workDone = ParameterService.SaveUserTabs(MyDocPanel.UserTabs);
            if (!workDone.IsOk)
                App.Logger.Error(workDone.ErrorMessage);
        }

        #endregion

        #region Contextual tabs

        private object ActiveDocument
        {
            // Null when nothing is selected or the selected item is not a DocumentContent.
            get { return (MyDocPanel.SelectedItem as DocumentContent)?.Content; }
        }

        private GestiondivisionControl ActiveGestiondivision
        {
            get { return ActiveDocument as GestiondivisionControl; }
        }

        /// <summary>
        /// The current view of the selected tableau workspace, if it is a T.
        /// </summary>
        private T ActiveView<T>() where T : class
        {
            // Null when no tableau workspace is selected or its view is of another type, which
            // makes every ActiveView handler below a no-op.
            return ActiveGestiondivision?.CurrentContent as T;
        }

        private void MyDocPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selectors inside the documents (grids, combos) bubble their own SelectionChanged here.
            if (e.OriginalSource != MyDocPanel)
                return;

            // Also runs after BtnShowdivisionControl_Click, since switching views does not change
            // the pane's selection.
            ManageContextualGroups();
        }

        private void ManageContextualGroups()
        {
            GestiondivisionControl gestiondivision = ActiveGestiondivision;

            // Each group follows the type of the selected document on its own; a document that is
            // neither shows no contextual group.
            ContextualGroupdivision.Visibility = gestiondivision != null ? Visibility.Visible : Visibility.Collapsed;
            ContextualGrouppot.Visibility = ActiveDocument is FichepotForm ? Visibility.Visible : Visibility.Collapsed;

            // With no workspace the view groups keep their last state, but their parent group is
            // collapsed above.
            if (gestiondivision != null)
            {
                // Saisieorg and PartieSeule have no group here, so all five collapse for those
                // views. For example, CurrentIndex 3 shows only ContextGroupot.
                ContextGroupI.Visibility = ViewVisibility(gestiondivision, FicheMenuTypeOfDivision.Inscription);
                ContextGroupP.Visibility = ViewVisibility(gestiondivision, FicheMenuTypeOfDivision.Poule);
                ContextGroupR.Visibility = ViewVisibility(gestiondivision, FicheMenuTypeOfDivision.Resultat);
                ContextGroupot.Visibility = ViewVisibility(gestiondivision, FicheMenuTypeOfDivision.Organigramme);
                ContextGroupC.Visibility = ViewVisibility(gestiondivision, FicheMenuTypeOfDivision.Classement);
            }
        }

        private static Visibility ViewVisibility(GestiondivisionControl gestiondivision, FicheMenuTypeOfDivision view)
        {
            // Compares the workspace's view index with the enum value, so the enum's numbers must
            // match the order of the workspace's views.
            return gestiondivision.CurrentIndex == (int)view ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ClassementManuelTimer_Tick(object sender, EventArgs e)
        {
            // 1 is manual, 2 automatic; the flag is cleared once read.
            if (Global.UpdateMainWindowClassementManuel != 0)
            {
                CbContextclassementManuel.IsChecked = Global.UpdateMainWindowClassementManuel == 1;
                // Cleared after use so the next tick does not apply the same value again, which
                // would undo a click on the box made in between.
                Global.UpdateMainWindowClassementManuel = 0;
            }
        }

        #endregion

        #region Licencies, clubs, divisions

        private void BtnSearchlicencie_Click(object sender, RoutedEventArgs e)
        {
            // The search and fiche buttons below differ only in the FormType they pass to the
            // pane.
            MyDocPanel.OpenOrShowDocument(FormType.licencie_SEARCH);
        }

        private void BtnAddlicencie_Click(object sender, RoutedEventArgs e)
        {
            MyDocPanel.OpenOrShowDocument(FormType.licencie_FICHE);
        }

        private void BtnSearchclub_Click(object sender, RoutedEventArgs e)
        {
            MyDocPanel.OpenOrShowDocument(FormType.club_SEARCH);
        }

        private void BtnAddclub_Click(object sender, RoutedEventArgs e)
        {
            MyDocPanel.OpenOrShowDocument(FormType.club_FICHE);
        }

        private void BtnSearchdivision_Click(object sender, RoutedEventArgs e)
        {
            MyDocPanel.OpenOrShowDocument(FormType.division_SEARCH);
        }

        /// <summary>
        /// A new division; its épreuve is created from the fiche (Ficheepreuve needs it as parent).
        /// </summary>
        private void BtnAdddivision_Click(object sender, RoutedEventArgs e)
        {
            // Modal, unlike the search and fiche screens, which open as documents in the pane.
            FichedivisionForm fichedivisionForm = new FichedivisionForm();
            fichedivisionForm.Opened(null);
            fichedivisionForm.Owner = this;
            fichedivisionForm.ShowDialog();
        }

        private void BtnPrintdivision_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks inside the using block, so the context is disposed only once the
            // popup has closed.
            using (miteroEntities dbContext = ContextManager.GetDbContext())
            {
                PopupPrintdivision popupPrintdivision = new PopupPrintdivision(dbContext);
                popupPrintdivision.Opened();
                popupPrintdivision.Owner = this;
                popupPrintdivision.ShowDialog();
            }
        }

        #endregion

        #region Pots, user tabs

        private void BtnSearchpot_Click(object sender, RoutedEventArgs e)
        {
            MyDocPanel.OpenOrShowDocument(FormType.pot_SEARCH);
        }

        private void BtnAddpot_Click(object sender, RoutedEventArgs e)
        {
            MyDocPanel.OpenOrShowDocument(FormType.pot_FICHE);
        }

        /// <summary>
        /// The selected pot document, if any, is preselected.
        /// </summary>
        private void BtnPrintpotHoraire_Click(object sender, RoutedEventArgs e)
        {
            using (miteroEntities dbContext = ContextManager.GetDbContext())
            {
                // The ?. gives a null pot id when the selected document is not a FichepotForm.
                PopupPrintpotHoraire popupPrintpotHoraire = new PopupPrintpotHoraire(dbContext, (ActiveDocument as FichepotForm)?.CurrentPotId);
                popupPrintpotHoraire.Owner = this;
                popupPrintpotHoraire.ShowDialog();
            }
        }

        private void BtnUserTab_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the user_tab that its gallery item was bound to from
            // UserTabs.
            user_tab userTab = (sender as FrameworkElement).DataContext as user_tab;
            MyDocPanel.AddUserTabItem(userTab.TAB_ID.Value, userTab.TAB_ALIAS);
        }

        #endregion

        #region Utilitaires

        private void BtnParametre_Click(object sender, RoutedEventArgs e)
        {
            Popupparametre popupparametre = new Popupparametre();
            popupparametre.Opened();
            popupparametre.Owner = this;
            popupparametre.ShowDialog();
        }

        private void BtnDatabaseConnection_Click(object sender, RoutedEventArgs e)
        {
            // Parses the saved setting again rather than reusing the connection in use.
            ShowConnectStringInputWindow(ConnectStringInfo.Parse(Settings.Default.ConnectString));
        }

        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            // Like the other utility popups: Opened before showing, owned by this window, modal.
            PopupImport popupImport = new PopupImport();
            popupImport.Opened();
            popupImport.Owner = this;
            popupImport.ShowDialog();
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            PopupExportCentral popupExportCentral = new PopupExportCentral();
            popupExportCentral.Opened();
            popupExportCentral.Owner = this;
            popupExportCentral.ShowDialog();
        }

        private void BtnAbout_Click(object sender, RoutedEventArgs e)
        {
            About about = new About();
            about.Owner = this;
            about.ShowDialog();
        }

        #endregion

        #region Tableau workspace

        private void BtnShowdivisionControl_Click(object sender, RoutedEventArgs e)
        {
            // Refused when the current view keeps the focus (its OnClosing); the groups then stay.
            ActiveGestiondivision?.SwitchdivisionControl((int)(FicheMenuTypeOfDivision)(sender as FrameworkElement).Tag);
            ManageContextualGroups();
        }

        private void BtnPrintdivisionControl_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no tableau workspace is selected.
            ActiveGestiondivision?.Print();
        }

        private void BtnEnclosedivisionControl_Click(object sender, RoutedEventArgs e)
        {
            GestiondivisionControl gestiondivision = ActiveGestiondivision;
            if (gestiondivision == null)
                return;

            // Only a failure is reported; success is silent.
            WorkDoneNoData workDone = gestiondivision.Enclose();
            if (!workDone.IsOk)
                MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void BtnContextInscritsAdd_Click(object sender, RoutedEventArgs e)
        {
            // Each inscription handler passes straight to the current inscription view, and the
            // button does nothing in any other view.
            ActiveView<inscriptionForm>()?.AddinscriptionPopup();
        }

        private void BtnContextInscritDouble_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<inscriptionForm>()?.GestionDouble();
        }

        private void BtnContextInscritImport_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<inscriptionForm>()?.Importinscription();
        }

        private void BtnContextInscritRecalcul_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<inscriptionForm>()?.Recalculate();
        }

        private void BtnContextInscritEmpty_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<inscriptionForm>()?.EmptyListInscription();
        }

        private void CbContextInscritDossard_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so == true treats the indeterminate state as
            // unchecked.
            ActiveView<inscriptionForm>()?.SetDefaultDossard(CbContextInscritDossard.IsChecked == true);
        }

        private void CbContextInscritTeteSerie_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<inscriptionForm>()?.IsAllTeteSerie(CbContextInscritTeteSerie.IsChecked == true);
        }

        private void BtnContextpouleFill_Click(object sender, RoutedEventArgs e)
        {
            // The poule handlers act only while the poule view is current.
            ActiveView<pouleForm>()?.Fillpoule();
        }

        private void BtnContextpouleEmpty_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<pouleForm>()?.Emptypoule();
        }

        private void BtnContextpouleParam_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<pouleForm>()?.Parampoule();
        }

        private void BtnContextpouleAdd_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<pouleForm>()?.Ajouterpoule();
        }

        private void BtnContextpouleDelete_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<pouleForm>()?.Supprimerpoule();
        }

        private void CbContextclassementManuel_Click(object sender, RoutedEventArgs e)
        {
            // A click passes the box's state to the results view. The timer also sets the box when
            // that view changes it.
            ActiveView<ResultatForm>()?.SetIsclassementManuel(CbContextclassementManuel.IsChecked == true);
        }

        private void BtnContextotGenList_Click(object sender, RoutedEventArgs e)
        {
            // The tableau-organisation handlers act only when OrgatableauForm is the current view.
            ActiveView<OrgatableauForm>()?.GenerateList();
        }

        private void BtnContextotGenTab_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<OrgatableauForm>()?.Generatetableau();
        }

        private void BtnContextotParam_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<OrgatableauForm>()?.Paramtableau();
        }

        private void BtnContextotGroup_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<OrgatableauForm>()?.GroupByMatch();
        }

        private void BtnContextottirageSort_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<OrgatableauForm>()?.tirageAuSort();
        }

        private void BtnContextotReset_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<OrgatableauForm>()?.Resettableau();
        }

        private void BtnContextclassementRemplir_Click(object sender, RoutedEventArgs e)
        {
            // Classement handlers, active only in the classement view.
            ActiveView<classementForm>()?.RemplirPoint();
        }

        private void BtnContextclassementRetrier_Click(object sender, RoutedEventArgs e)
        {
            ActiveView<classementForm>()?.TrierSurRang();
        }

        #endregion

        #region Pot document

        /// <summary>
        /// The pot handlers act on the selected pot document and do nothing otherwise.
        /// </summary>
        private void BtnContextpotGenerate_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.Generatepot(false);
        }

        private void BtnContextpotTableaux_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.ShowPopuppottableau();
        }

        private void BtnContextpotPrint_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.Print();
        }

        private void BtnContextpotLier_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.LierPotDataGridpot();
        }

        /// <summary>
        /// The timetable grid handlers below also forward to the selected pot document.
        /// </summary>
        private void BtnContextpotAddHoraire_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.AddDataGridpot();
        }

        private void BtnContextpotRemoveHoraire_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.RemoveDataGridpot();
        }

        private void BtnContextpotUpdateHoraire_Click(object sender, RoutedEventArgs e)
        {
            (ActiveDocument as FichepotForm)?.HoraireDepuisDataGridpot();
        }

        #endregion
    }
}
