namespace Mitero.Gestiondivision
{
    using Microsoft.Win32;
    using Mitero.UI;
    using QuadaVan.Commons;
    using QuadaVan.Exchange.Import.Xls;
    using QuadaVan.Exchange.Models;
    using QuadaVan.Models;
    using QuadaVan.Models.Bean;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MiteroRes = Mitero.Properties.MiteroRes;

    /// <summary>
    /// popup d'import de joueurs
    /// </summary>
    public partial class PopupImportInscrit : Window
    {
        /// <summary>
        /// liste des résultats de l'opération
        /// </summary>
        private List<ExchangeResultInscrit> ListBean;

        /// <summary>
        /// Initializes a new instance of the PopupImportInscrit class.
        /// </summary>
        public PopupImportInscrit()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets la liste des joueurs
        /// </summary>
        public List<inscriptionBean> ListInscrits { get; set; }

        /// <summary>
        /// Gets or sets the current EF Context
        /// </summary>
        public miteroEntities DbContext { get; set; }

        /// <summary>
        /// Gets or sets the id of tableau
        /// </summary>
        public long Idtableau { get; set; }

        /// <summary>
        /// On screen opening
        /// </summary>
        public void Opened()
        {
            // Opened must be called before the window is shown, so the counters start at 0 and
            // ListInscrits is not null.
            this.ListInscrits = new List<inscriptionBean>();
            this.TbkImportOk.Text = 0.ToString();
            this.TbkImportWarn.Text = 0.ToString();
            this.TbkImportError.Text = 0.ToString();
        }
        
        /// <summary>
        /// Evenement lors du click du bouton browse du fichier
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The RoutedEventArgs</param>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Tous les fichiers Excel |*.xls;*.xlsx";
            fileDialog.AddExtension = true;

            bool? uploadResultWin = fileDialog.ShowDialog();

            if (uploadResultWin.HasValue && uploadResultWin.Value)
            {
                this.TxtFileUpload.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Evenement lors du click du bouton import du fichier
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The RoutedEventArgs</param>
        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            // OverrideCursor applies to the whole application. The wait cursor is already active
            // while the question is shown and is restored below whatever the answer.
            Mouse.OverrideCursor = Cursors.Wait;

            // Only Yes starts the import; No leaves the grid, counters and ListBean as they were.
            if (MessageBox.Show(MiteroRes.Delete_Inscrit, MiteroRes.MessageBox_Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.ListInscrits = new List<inscriptionBean>();
                // Each import hands a new list to the importer, so ListInscrits never carries
                // entries from a previous run.
                Importinscription importObject = new Importinscription(this.DbContext, this.Idtableau, this.ListInscrits);

                // Import file
                WorkDone<IEnumerable<ExchangeResultInscrit>> workDone = importObject.ExecuteImport(this.TxtFileUpload.Text);

                if (workDone.IsOk)
                {
                    WorkDone<List<ExchangeResultInscrit>> workDonedatagrid = UITools.FillDataGrid(this.DataGridImport, workDone.Data, false);

                    if (workDonedatagrid.IsOk)
                    {
                        // ListBean is kept for the three filter buttons and for the result
                        // returned on close.
                        this.ListBean = workDonedatagrid.Data;

                        this.DataGridImport.ItemsSource = this.ListBean;
                        this.DataGridImport.Items.Refresh();

                        // On maj les op result
                        this.TbkImportOk.Text = this.ListBean.Count(import => import.Status == EnumImportStatus.Ok).ToString();
                        this.TbkImportWarn.Text = this.ListBean.Count(import => import.Status == EnumImportStatus.Warn).ToString();
                        this.TbkImportError.Text = this.ListBean.Count(import => import.Status == EnumImportStatus.Error).ToString();
                    }
                    else
                    {
                        MessageBox.Show(workDonedatagrid.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        // The same message is shown and also written to the application log.
                        App.Logger.Error(workDonedatagrid.ErrorMessage);
                    }
                }
                else
                {
                    MessageBox.Show(workDone.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(workDone.ErrorMessage);
                }
            }

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Evenement lors du click du bouton close
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The RoutedEventArgs</param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Si less résultats sont importés (au moins OK) on return OK pour refresh l'interface
            if (this.ListBean != null && this.ListBean.Count() > 0)
            {
                // Any result row counts, even when every row is an error. DialogResult can only be
                // set on a window opened with ShowDialog.
                this.DialogResult = true;
            }

            this.Close();
        }

        /// <summary>
        /// Evenement lors du click du bouton import ok
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The RoutedEventArgs</param>
        private void BtnImportOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.ListBean != null)
            {
                // Before any import ListBean is null and the button does nothing. The Where is
                // lazy and is evaluated over ListBean when the grid enumerates it.
                this.DataGridImport.ItemsSource = this.ListBean.Where(obj => obj.Status == EnumImportStatus.Ok);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Evenement lors du click du bouton import warn
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The RoutedEventArgs</param>
        private void BtnImportWarn_Click(object sender, RoutedEventArgs e)
        {
            if (this.ListBean != null)
            {
                this.DataGridImport.ItemsSource = this.ListBean.Where(obj => obj.Status == EnumImportStatus.Warn);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Evenement lors du click du bouton import error
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The RoutedEventArgs</param>
        private void BtnImportError_Click(object sender, RoutedEventArgs e)
        {
            if (this.ListBean != null)
            {
                this.DataGridImport.ItemsSource = this.ListBean.Where(obj => obj.Status == EnumImportStatus.Error);
            }

            e.Handled = true;
        }
    }
}
