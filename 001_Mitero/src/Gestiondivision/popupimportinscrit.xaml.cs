/*
 * Imports registrations for one tableau from an Excel file and shows a result row per imported
 * player, filterable by status. Opened resets ListInscrits and the three counters and is expected
 * before use. Browse fills the path box. Import asks for confirmation, then runs Importinscription
 * with DbContext, Idtableau and a new ListInscrits, and stores the grid rows in ListBean. The
 * filter buttons and the close button all read ListBean.
 */
using QuadaVan.Commons;
using QuadaVan.Exchange.Import.Xls;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using Mitero.Properties;
using Mitero.UI;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System;

namespace Mitero.Gestiondivision
{
    public partial class PopupImportInscrit : Window
    {
        #region Private properties ---------------------------------------------
        /// <summary>
        /// Liste des joueurs importés
        /// </summary>
        private List<ExchangeResultInscrit> ListBean;
        #endregion Private properties -----------------------------------------

        #region Properties -----------------------------------------------------
        /// <summary>
        /// Liste des inscriptions
        /// </summary>
        public List<inscriptionBean> ListInscrits { get; set; }

        /// <summary>
        /// Contexte de la base de données.
        /// </summary>
        public miteroEntities DbContext { get; set; }

        /// <summary>
        /// Id tableau
        /// </summary>
        public long Idtableau { get; set; }

        #endregion Properties --------------------------------------------------

        #region Constructor ----------------------------------------------------
        public PopupImportInscrit()
        {
            this.InitializeComponent();
        }
        #endregion Constructor -------------------------------------------------

        /// <summary>
        /// The popup is opened
        /// </summary>
        public void Opened()
        {
            this.ListInscrits = new List<inscriptionBean>();

            this.TbkImportOk.Text = "0";
            this.TbkImportWarn.Text = "0";
            this.TbkImportError.Text = "0";
        }

        /// <summary>
        /// Control : BtnBrowse
        /// </summary>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new OpenFileDialog();
            // Lets the dialog offer both .xls and .xlsx files under one filter entry.
            fileDialog.Filter = "Tous les fichiers Excel |*.xls;*.xlsx";
            fileDialog.AddExtension = true;

            if (fileDialog.ShowDialog() == true)
            {
                this.TxtFileUpload.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Control : BtnImport
        /// </summary>
        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set before the confirmation question and reset at the end
            // whatever the answer.
            Mouse.OverrideCursor = Cursors.Wait;

            // The import runs only after Yes to the MiteroRes.Delete_Inscrit question. No leaves
            // the grid, the counters and ListBean unchanged.
            if (System.Windows.MessageBox.Show(MiteroRes.Delete_Inscrit,
                            MiteroRes.MessageBox_Title,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // A new list for each import, passed to the importer, so entries from an earlier
                // run are not kept in ListInscrits.
                this.ListInscrits = new List<inscriptionBean>();
                var importInscription = new Importinscription(this.DbContext, this.Idtableau, this.ListInscrits);

                var wdInsc = importInscription.ExecuteImport(this.TxtFileUpload.Text);
                if (wdInsc.IsOk)
                {
                    // The rows returned by FillDataGrid become ListBean, which is what the
                    // counters and the filter buttons work from.
                    var wd = UITools.FillDataGrid<ExchangeResultInscrit>(this.DataGridImport, wdInsc.Data, false);
                    if (wd.IsOk)
                    {
                        this.ListBean = wd.Data;
                        this.DataGridImport.ItemsSource = this.ListBean;
                        this.DataGridImport.Items.Refresh();
                        // With 10 rows of which 7 are OK, 2 WARNING and 1 ERROR, the counters read
                        // "7", "2" and "1". Rows with any other status are not counted.
                        this.TbkImportOk.Text = ListBean.Where(import => import.Status == EnumImportStatus.OK).Count().ToString();
                        this.TbkImportWarn.Text = ListBean.Where(import => import.Status == EnumImportStatus.WARNING).Count().ToString();
                        this.TbkImportError.Text = ListBean.Where(import => import.Status == EnumImportStatus.ERROR).Count().ToString();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(wd.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                        App.Logger.Error(wd.ErrorMessage);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(wdInsc.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    App.Logger.Error(wdInsc.ErrorMessage);
                }
            }

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Control : BtnClose
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set to true only when at least one result row exists. With no
            // import, or no rows, the window closes without setting it.
            if (ListBean != null && ListBean.Count() > 0)
            {
                this.DialogResult = true;
            }

            this.Close();
        }

        /// <summary>
        /// Control : BtnImportOk_Click
        /// </summary>
        private void BtnImportOk_Click(object sender, RoutedEventArgs e)
        {
            if (ListBean != null)
            {
                // Replaces the grid source with a lazy filtered view of ListBean. Before any
                // import the grid is left as it is.
                this.DataGridImport.ItemsSource = ListBean.Where(obj => obj.Status == EnumImportStatus.OK);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Control : BtnImportWarn_Click
        /// </summary>
        private void BtnImportWarn_Click(object sender, RoutedEventArgs e)
        {
            if (ListBean != null)
            {
                this.DataGridImport.ItemsSource = ListBean.Where(obj => obj.Status == EnumImportStatus.WARNING);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Control : BtnImportError_Click
        /// </summary>
        private void BtnImportError_Click(object sender, RoutedEventArgs e)
        {
            if (ListBean != null)
            {
                this.DataGridImport.ItemsSource = ListBean.Where(obj => obj.Status == EnumImportStatus.ERROR);
            }

            e.Handled = true;
        }
    }
}
