/*
 * A WPF popup that imports a text file of one of four kinds and shows each imported row with its
 * status and OK, warning and error counts. Opened builds a fresh ImportParameter, fills the type
 * combo and the empty result grid, hides the progress controls and makes the parameter the
 * DataContext. BtnImport_Click checks the type and path, then starts the BackgroundWorker.
 * bw_DoWork picks the importer for the chosen type and runs it, passing the worker so it can
 * report progress. bw_RunWorkerCompleted copies the returned rows into the grid's collection and
 * reads the counts from that same importer instance. Opened must run before an import, because
 * IParameter is null until then.
 */
using QuadaVan;
using QuadaVan.Commons;
using QuadaVan.Exchange.Import.Txt;
using QuadaVan.Exchange.Models;
using Mitero.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Mitero.Exchange.Import
{
    /// <summary>
    /// Logique d'interaction pour PopupImport.xaml
    /// </summary>
    public partial class PopupImport : Window
    {
        #region Properties
        /// <summary>
        /// Import Params
        /// </summary>
        internal class ImportParameter
        {
            /// <summary>
            /// Type Import
            /// </summary>
            public EnumTypeImport? Type { get; set; }

            /// <summary>
            /// Path import file
            /// </summary>
            public string Path { get; set; }

            public int ImportOK { get; set; }

            public int ImportWarn { get; set; }

            public int ImportError { get; set; }
        }

        /// <summary>
        /// Import Types
        /// </summary>
        internal enum EnumTypeImport
        {
            /// <summary>
            /// Each value is the Tag of one combo item in FillComponent and is mapped to its
            /// importer in bw_DoWork. Its ToString text is stored in Global.typeImport, so renaming
            /// a member changes that string.
            /// </summary>
            REFERENTIEL = 0,
            LICENCIE_CLUB = 1,
            PACKAGE = 2,
            LISTE_INSCRIT = 3
        }

        /// <summary>
        /// Created anew in Opened and used as the DataContext. It stays null before Opened, so
        /// BtnImport_Click would throw if it ran first.
        /// </summary>
        private ImportParameter IParameter { get; set; }
        /// <summary>
        /// Set on the worker thread in bw_DoWork and read in bw_RunWorkerCompleted for the summary
        /// counts, so it always holds the importer of the latest run.
        /// </summary>
        private ImportTextFile<ExchangeResultDefault> fileImport;
        /// <summary>
        /// Holds the full result list. The filter buttons point the grid at filtered queries over
        /// it, and BtnImport_Click points the grid back at it.
        /// </summary>
        private ObservableCollection<ExchangeResultDefault> ListItemsSource { get; set; }
        private BackgroundWorker bw;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PopupImport()
        {
            InitializeComponent();

            // ProgressChanged and RunWorkerCompleted are raised on the thread that called
            // RunWorkerAsync, here the UI thread, so those handlers can touch controls directly;
            // DoWork runs on a pool thread.
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /* --------------------------
         *  Events
         * --------------------------
         */
        /// <summary>
        /// Opened event
        /// </summary>
        public void Opened()
        {
            // A new parameter on each open keeps a previous type or path from carrying over.
            IParameter = new ImportParameter();
            FillComponent();
            ManageComponent();
            this.DataContext = IParameter;
        }

        /* --------------------------
         *  Init
         * --------------------------
         */
        /// <summary>
        /// Init fill component
        /// </summary>
        public void FillComponent()
        {
            // A new collection is made on each call, and the grid is bound to it at once.
            this.ListItemsSource = new ObservableCollection<ExchangeResultDefault>();
            this.DataGridImport.ItemsSource = this.ListItemsSource;

            List<ComboBoxItem> ListComboItems = new List<ComboBoxItem>();
            // A blank first entry allows no type to be chosen; its Tag is an empty string, not an
            // enum value.
            ListComboItems.Add(new ComboBoxItem { Content = "", Tag = "" });
            ListComboItems.Add(new ComboBoxItem { Content = MiteroRes.Referentiel, Tag = EnumTypeImport.REFERENTIEL });
            ListComboItems.Add(new ComboBoxItem { Content = MiteroRes.licencie_club, Tag = EnumTypeImport.LICENCIE_CLUB });
            ListComboItems.Add(new ComboBoxItem { Content = MiteroRes.package, Tag = EnumTypeImport.PACKAGE });
            ListComboItems.Add(new ComboBoxItem { Content = MiteroRes.Liste_Inscrit, Tag = EnumTypeImport.LISTE_INSCRIT });

            ComboTypeImport.ItemsSource = ListComboItems;

            // The three counters start at zero until an import completes.
            TbkImportOk.Text = "0";
            TbkImportWarn.Text = "0";
            TbkImportError.Text = "0";
        }

        /// <summary>
        /// Init manage component
        /// </summary>
        public void ManageComponent()
        {
            // The progress controls stay hidden until BtnImport_Click shows them.
            progressBar1.Visibility = Visibility.Collapsed;
            lbBloc.Visibility = Visibility.Collapsed;
            spProgress.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Handle the closed event for the window.
        /// Flags the division list for refresh.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PopupImportWindow_Closed(object sender, EventArgs e)
        {
            // Set here as well as in BtnClose_Click, so closing from the title bar also raises the
            // refresh flag.
            Global.mustRefreshListDivisions = true;
        }
        /* --------------------------
         *  Import Textfile
         * --------------------------
         */
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is passed to ExecuteImport so the importer can report progress through
            // bw_ProgressChanged.
            var worker = sender as BackgroundWorker;
            // Cleared first so that an unknown type leaves no importer from a previous run.
            fileImport = null;
            // Source file
            if (IParameter.Type == EnumTypeImport.PACKAGE)
            {
                // Only the package importer is given the connection string from the application
                // settings.
                fileImport = new Importpackage();
                ((Importpackage)fileImport).ConnectionString = Mitero.Properties.Settings.Default.ConnectString;
            }
            else if (IParameter.Type == EnumTypeImport.LICENCIE_CLUB)
            {
                fileImport = new Importlicencieclub();
            }
            else if (IParameter.Type == EnumTypeImport.REFERENTIEL)
            {
                fileImport = new ImportReferentiel();
            }
            else if (IParameter.Type == EnumTypeImport.LISTE_INSCRIT)
            {
                fileImport = new ImportTxtinscription();
            }
            else
            {
                // BtnImport_Click already refuses a null Type before starting the worker. When
                // this branch returns, e.Result is left unset.
                MessageBox.Show(MiteroRes.Error_TypeImport_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // set type import for log message event
            Global.typeImport = IParameter.Type.ToString();

            // import file
            e.Result = fileImport.ExecuteImport(IParameter.Path, worker);
        }

        /// <summary>
        /// The wait cursor is put back first, so any message below appears with the normal cursor.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Arrow;

            // e.Result is the WorkDone returned by ExecuteImport. If DoWork threw, reading Result
            // rethrows that exception here.
            WorkDone<IEnumerable<ExchangeResultDefault>> result = (WorkDone<IEnumerable<ExchangeResultDefault>>)e.Result;
            if (result.IsOk)
            {
                // affichage des données importées
                this.ListItemsSource.Clear();
                // Rows are added one by one to the observable collection so the bound grid
                // updates.
                foreach (ExchangeResultDefault item in result.Data)
                {
                    this.ListItemsSource.Add(item);
                }

                if(IParameter.Type != null)
                {
                    // affichage du résumé    
                    TbkImportOk.Text = fileImport.ImportSucced.ToString();
                    TbkImportWarn.Text = fileImport.ImportWarned.ToString();
                    TbkImportError.Text = fileImport.ImportFailed.ToString();
                }
                else
                {
                    MessageBox.Show(MiteroRes.Error_TypeImport_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

            }
            else
            {
                // On failure only the importer's message is shown. The grid stays as
                // BtnImport_Click cleared it.
                MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage and the UserState object are whatever the importer passed when
            // reporting progress; the label shows UserState as its content.
            this.progressBar1.Value = e.ProgressPercentage;
            this.lbBloc.Content = e.UserState;
        }

        /* --------------------------
         *  Events 
         * --------------------------
         */
        /// <summary>
        /// Click : Event about start import
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            // validation parametre
            if (bw.IsBusy)
            {
                // A click during a running import is ignored, so only one import runs at a time.
                return;
            }
            else if (IParameter.Type == null)
            {
                MessageBox.Show(MiteroRes.Error_TypeImport_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else if (string.IsNullOrEmpty(IParameter.Path))
            {
                MessageBox.Show(MiteroRes.Error_ImportPath_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                this.spProgress.Visibility = Visibility.Visible;
                this.progressBar1.Visibility = Visibility.Visible;
                this.lbBloc.Visibility = Visibility.Visible;
                this.progressBar1.Value = 0;
                this.ListItemsSource.Clear();
                // Rebinding to the full collection undoes any status filter left from a previous
                // import.
                this.DataGridImport.ItemsSource = this.ListItemsSource;

                // The wait cursor stays until bw_RunWorkerCompleted restores the arrow.
                Mouse.OverrideCursor = Cursors.Wait;
                bw.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Click : Event Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Global.mustRefreshListDivisions = true;
            this.Close();
        }


        /// <summary>
        /// Click : Event Browse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Only files that match the resource's filter are listed in the dialog.
            dlg.Filter = MiteroRes.Txt_Filter;
            dlg.AddExtension = true;

            Nullable<bool> result = dlg.ShowDialog();

            if (result == true)
            {
                // The chosen path is written only when the user confirms; Cancel leaves the box
                // unchanged.
                TxtFileUpload.Text = dlg.FileName;
            }
        }

        private void BtnImportOk_Click(object sender, RoutedEventArgs e)
        {
            // The grid shows only rows with status OK, through a LINQ query over the full list.
            // e.Handled stops the click from bubbling further.
            this.DataGridImport.ItemsSource = this.ListItemsSource.Where(obj => obj.Status == EnumImportStatus.OK);
            e.Handled = true;
        }

        private void BtnImportWarn_Click(object sender, RoutedEventArgs e)
        {
            // Same as the OK filter, keeping only rows with status WARN.
            this.DataGridImport.ItemsSource = this.ListItemsSource.Where(obj => obj.Status == EnumImportStatus.WARN);
            e.Handled = true;
        }

        private void BtnImportError_Click(object sender, RoutedEventArgs e)
        {
            // Same as the OK filter, keeping only rows with status ERROR.
            this.DataGridImport.ItemsSource = this.ListItemsSource.Where(obj => obj.Status == EnumImportStatus.ERROR);
            e.Handled = true;
        }
    }
}
