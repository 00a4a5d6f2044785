/*
 * Lets the user pick an Excel template and export pot lines into it. The constructor ticks the
 * auto checkbox. When ticked, the path box gets the first template found in the application's
 * Modèles folder and the browse button is locked; when unticked, the user browses for a file
 * instead. SetData must supply the lines before the export button passes the path, the lines and
 * the pot to the exporter.
 */
using QuadaVan.Commons;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using Mitero.Properties;
using Mitero.UI;
using Mitero.UI.Custom;
using Mitero.UI.Interface;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Mitero.Gestionpot
{
    public partial class PopupPrintpot : GenericPopup, IDocument
    {
        /// <summary>Nom de base des fichiers modèles (sans extension)</summary>
        private const string NomModelePot = "Edition 311 - POT";

        /// <summary>
        /// Lines to export. This stays null until SetData is called, and the export button passes
        /// it on as is.
        /// </summary>
        private IEnumerable<potLigneBean> DataGridpotItemsSource { get; set; }

        private pot pt;

        public PopupPrintpot(pot pt)
        {
            InitializeComponent();
            this.pt = pt;

            ChkChoixAuto.IsChecked = true;
        }

        /// <summary>
        /// Looks in the Modèles folder beside the executable for the base name with .xlsm, then
        /// .xls, then .xlsx, and returns the first path that exists. It returns null when none
        /// exists, so a macro-enabled template wins when several are present.
        /// </summary>
        private static string FindModelePot()
        {
            string dirModels = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Modèles");

            return new[] { ".xlsm", ".xls", ".xlsx" }
                   .Select(extension => Path.Combine(dirModels, NomModelePot + extension))
                   .FirstOrDefault(File.Exists);
        }

        private void ChkChoixAuto_CheckChanged(object sender, RoutedEventArgs e)
        {
            bool b = ChkChoixAuto.IsChecked.GetValueOrDefault();

            // A template is searched for only when the box is checked; unchecked always empties
            // the path so the user starts from a blank box.
            string auto = b ? FindModelePot() : null;
            TxtBoxParcourir.Text = auto ?? "";

            BtnParcourir.IsEnabled = !b;

            // Forcer "Paramètre personnalisé" si aucun fichier modèle trouvé
            if (b && auto == null)
                ChkChoixAuto.IsChecked = false;
        }

        public string GetTitle()
        {
            return MiteroRes.ed311_pot;
        }

        public void Opened(BeanKey beanKey = null)
        {
        }

        public void Shown()
        {
        }

        public bool OnClosing()
        {
            return true;
        }

        public bool HasPendingChanges()
        {
            return false;
        }

        public WorkDoneNoData IsValid()
        {
            return WorkDoneNoData.OK;
        }

        public void FillComponents()
        {
        }

        public void ManageContent()
        {
        }

        public void Print()
        {
        }

        public void SetData(IEnumerable<potLigneBean> pDataGridpotItemsSource)
        {
            this.DataGridpotItemsSource = pDataGridpotItemsSource;
        }

        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled dialog leaves path empty, so the box is cleared rather than keeping the
            // previous choice.
            string path = string.Empty;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = MiteroRes.Excel_Filter;
            ofd.AddExtension = true;
            bool? result = ofd.ShowDialog();
            if (result == true)
            {
                path = ofd.FileName;
            }
            TxtBoxParcourir.Text = path;
        }

        private void BtnExporter_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace counts as no path. Any other text lets the export run, and the file's
            // existence is not checked here.
            if (string.IsNullOrWhiteSpace(TxtBoxParcourir.Text))
            {
                MessageBox.Show(MiteroRes.error_file_path, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            UITools.ExportAndShow(new ExportXlspot(TxtBoxParcourir.Text, DataGridpotItemsSource, pt));
        }
    }
}
