/*
 * Lets the user pick an import type and a text file, runs that import on a BackgroundWorker, and
 * shows the resulting rows in a grid with OK, warning and error counts. Opened must run before any
 * import, because it creates the IParameter object that BtnImport_Click and bw_DoWork read.
 * BtnImport_Click checks the input and starts the worker. bw_DoWork builds the importer that
 * matches the type and runs it, and bw_RunWorkerCompleted fills ListItemsSource and the counters
 * from it. The fileImport field carries the importer from the worker into the completion handler,
 * and the filter buttons swap the grid's source between views of ListItemsSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mitero.Properties;
using QuadaVan.Commons;
using QuadaVan.Exchange.Import.Txt;
using QuadaVan.Exchange.Models;

namespace Mitero.Exchange.Import
{
    /// <summary>
    /// Logique d'interaction pour PopupImport.xaml
    /// </summary>
    public partial class PopupImport
    {
        /// <summary>
        /// Assigned on each run in bw_DoWork and read afterwards by bw_RunWorkerCompleted for the
        /// counts, so it always holds the importer of the latest run.
        /// </summary>
        private ImportTextFile<ExchangeResultDefault> fileImport;

        //Paramètres d'import
        internal class ImportParameter
        {
            /// <summary>
            /// Null until a type is chosen, and BtnImport_Click refuses to start an import while it
            /// is null.
            /// </summary>
            public EnumTypeImport? Type { get; set; }
            public string Path { get; set; }
            public int ImportOK { get; set; }
            public int ImportWarn { get; set; }
            public int ImportError { get; set; }
        }

        /// <summary>
        /// These are the Tag values of the combo items, and bw_DoWork picks the importer from them;
        /// the member name, such as "PACKAGE", is also copied into QuadaVan.Global.typeImport.
        /// </summary>
        internal enum EnumTypeImport
        {
            REFERENTIEL,
            LICENCIE_CLUB,
            PACKAGE,
            LISTE_INSCRIT
        }

        /// <summary>
        /// Each Opened call replaces this object and makes it the DataContext.
        /// </summary>
        private ImportParameter IParameter { get; set; }
        /// <summary>
        /// Holds every row of the latest import, and the three filter buttons build their views
        /// from this one collection.
        /// </summary>
        private ObservableCollection<ExchangeResultDefault> ListItemsSource { get; set; }

        /// <summary>
        /// The form has a single worker, so BtnImport_Click returns while IsBusy is true instead of
        /// starting a second run.
        /// </summary>
        private BackgroundWorker bw;

        public PopupImport()
        {
            this.InitializeComponent();

            bw = new BackgroundWorker();

            // this allows our worker to report progress during work
            bw.WorkerReportsProgress = true;

            // needed to allow cancellation 
            bw.WorkerSupportsCancellation = true;

            // DoWork runs on a thread-pool thread, while ProgressChanged and RunWorkerCompleted
            // are raised on the UI thread that called RunWorkerAsync, so only those two handlers
            // touch the controls.
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /// <summary>
        /// Resets the popup: a new parameter object, an empty grid, zeroed counters and hidden
        /// progress controls; the DataContext is set last, once the components are filled.
        /// </summary>
        public void Opened()
        {
            this.IParameter = new ImportParameter();
            this.FillComponent();
            this.ManageComponent();
            this.DataContext = this.IParameter;
            
        }

        public void FillComponent()
        {
            this.ListItemsSource = new ObservableCollection<ExchangeResultDefault>();
            DataGridImport.ItemsSource = this.ListItemsSource;


            // The first entry is blank and its Tag is an empty string, not an enum value.
            List<ComboBoxItem> typeImport = new List<ComboBoxItem>()
            {
                new ComboBoxItem(){ Content = "", Tag = ""},
                new ComboBoxItem(){ Content = MiteroRes.Referentiel, Tag = EnumTypeImport.REFERENTIEL},
                    new ComboBoxItem(){ Content = MiteroRes.licencie_club, Tag = EnumTypeImport.LICENCIE_CLUB},
                    new ComboBoxItem(){ Content = MiteroRes.package, Tag = EnumTypeImport.PACKAGE},
                     new ComboBoxItem(){ Content = MiteroRes.Liste_Inscrit, Tag = EnumTypeImport.LISTE_INSCRIT}
            };

            this.ComboTypeImport.ItemsSource = typeImport;

            this.TbkImportOk.Text = "0";
            this.TbkImportWarn.Text = "0";
            this.TbkImportError.Text = "0";
        }

        public void ManageComponent()
        {
            // The progress controls stay hidden until BtnImport_Click shows them for a run.
            progressBar1.Visibility = Visibility.Hidden;
            lbBloc.Visibility = Visibility.Hidden;
            spProgress.Visibility = Visibility.Hidden;
        }

        private void PopupImportWindow_Closed(object sender, EventArgs e)
        {
            // The same flag is also set by BtnClose_Click, so it is set however the window is
            // closed.
            Global.mustRefreshListDivisions = true;
        }
        #region Background event

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            //Worker
            BackgroundWorker worker = sender as BackgroundWorker;

            // Cleared first so that a run with an unmatched type never leaves the previous run's
            // importer in place.
            fileImport = null;

            if (this.IParameter.Type == EnumTypeImport.PACKAGE)
            {
                // Only the package importer is given the connection string from the settings.
                fileImport = new Importpackage();
                ((Importpackage)fileImport).ConnectionString = Settings.Default.ConnectString;
            }
            else if (this.IParameter.Type == EnumTypeImport.LICENCIE_CLUB)
            {
                fileImport = new Importlicencieclub();
            }
            else if (this.IParameter.Type == EnumTypeImport.REFERENTIEL)
            {
                fileImport = new ImportReferentiel();
            }
            else if (this.IParameter.Type == EnumTypeImport.LISTE_INSCRIT)
            {
                fileImport = new ImportTxtinscription();
            }
            else
            {
                MessageBox.Show(MiteroRes.Error_TypeImport_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Stored globally before ExecuteImport runs, as the enum name, for example
            // "LISTE_INSCRIT".
            QuadaVan.Global.typeImport = this.IParameter.Type.ToString();


            // The worker is passed in so the importer can report progress, which reaches
            // bw_ProgressChanged; the return value becomes e.Result for bw_RunWorkerCompleted.
            e.Result = fileImport.ExecuteImport(this.IParameter.Path, worker);
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Restores the Wait cursor set in BtnImport_Click, placed before every branch so it is
            // reset on success and on failure.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;

            // An exception thrown inside bw_DoWork surfaces here; it is logged and shown, and the
            // grid stays as BtnImport_Click cleared it.
            if (e.Error != null)
            {
                App.Logger.Error(e.Error);
                MessageBox.Show(e.Error.Message, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var result = (WorkDone<IEnumerable<ExchangeResultDefault>>)e.Result;

            if (result.IsOk)
            {
                // Clears and refills the same collection instance instead of replacing it, so the
                // grid bound to it updates through collection notifications.
                this.ListItemsSource.Clear();

                foreach (var item in result.Data)
                {
                    this.ListItemsSource.Add(item);
                }

                if (this.IParameter.Type != null)
                {
                    // The counts come from the importer's own counters, not from counting the rows
                    // in the grid.
                    TbkImportOk.Text = fileImport.ImportSucced.ToString();
                    TbkImportWarn.Text = fileImport.ImportWarned.ToString();
                    TbkImportError.Text = fileImport.ImportFailed.ToString();
                }
                else
                {
                    MessageBox.Show(MiteroRes.Error_TypeImport_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show(result.ErrorMessage, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage goes straight to the bar and UserState becomes the label text, for
            // example 40 and a block name.
            progressBar1.Value = e.ProgressPercentage;
            lbBloc.Content = e.UserState;
        }

        #endregion

        #region Events from FormControl


        /// <summary>
        /// The checks run in order: worker busy, type missing, path empty; only then are the
        /// progress controls shown and the worker started.
        /// </summary>
        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            if (bw.IsBusy)
            {
                return;
            }

            if (!this.IParameter.Type.HasValue)
            {
                MessageBox.Show(MiteroRes.Error_TypeImport_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (string.IsNullOrEmpty(this.IParameter.Path))
            {
                MessageBox.Show(MiteroRes.Error_ImportPath_Empty, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            spProgress.Visibility = Visibility.Visible;
            progressBar1.Visibility = Visibility.Visible;
            lbBloc.Visibility = Visibility.Visible;
            progressBar1.Value = 0;

            this.ListItemsSource.Clear();
            // Rebinding the full collection undoes any filter a status button applied after an
            // earlier run.
            this.DataGridImport.ItemsSource = this.ListItemsSource;

            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            bw.RunWorkerAsync();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Global.mustRefreshListDivisions = true;
            Close();
        }

        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = MiteroRes.Txt_Filter;
            ofd.AddExtension = true;

            var result = ofd.ShowDialog();

            // ShowDialog returns null or false when the dialog is cancelled, and then the text box
            // keeps its previous path.
            if (result.HasValue && result.Value)
            {
                this.TxtFileUpload.Text = ofd.FileName;
            }
        }

        private void BtnImportOk_Click(object sender, RoutedEventArgs e)
        {
            // Where yields a plain lazy sequence with no change notifications, so the grid shows
            // the OK rows as they are now; BtnImport_Click restores the full collection.
            this.DataGridImport.ItemsSource = this.ListItemsSource.Where(obj => obj.Status == EnumImportStatus.OK);
            e.Handled = true;
        }

        private void BtnImportWarn_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the OK filter, keeping only the rows with WARNING status.
            this.DataGridImport.ItemsSource = this.ListItemsSource.Where(obj => obj.Status == EnumImportStatus.WARNING);
            e.Handled = true;
        }

        private void BtnImportError_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern again, keeping only the rows with ERROR status.
            this.DataGridImport.ItemsSource = this.ListItemsSource.Where(obj => obj.Status == EnumImportStatus.ERROR);
            e.Handled = true;
        }
        #endregion
    }
}
