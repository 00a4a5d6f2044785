/*
 * Popup that gathers a file path and exports line items, together with the pot passed to the
 * constructor, through an Excel export object. The lines arrive through SetData, the browse button
 * fills the path text box, and the export button reads that box to build the export. Most
 * document-interface members do nothing and report valid data with no pending changes.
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
using System.Windows;

namespace Mitero.Gestionpot
{
    public partial class PopupPrintpot : GenericPopup, IDocument
    {
        /// <summary>
        /// Stays null until SetData is called, and is handed unchanged to the export.
        /// </summary>
        private IEnumerable<potLigneBean> DataGridpotItemsSource { get; set; }
        private pot pt;

        public PopupPrintpot(pot pt)
        {
            InitializeComponent();
            this.pt = pt;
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
            // Nothing to do
        }

        public void ManageContent()
        {
            // Nothing to do
        }

        public void Print()
        {
        }

        public void SetData(IEnumerable<potLigneBean> pDataGridpotItemsSource)
        {
            DataGridpotItemsSource = pDataGridpotItemsSource;
        }

        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {
            string fileName = "";
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = MiteroRes.Excel_Filter;
            dlg.AddExtension = true;
            var resultdlg = dlg.ShowDialog();
            if (resultdlg == true)
            {
                fileName = dlg.FileName;
            }
            // Runs even when the dialog is cancelled, so cancelling replaces any earlier path with
            // an empty string.
            TxtBoxParcourir.Text = fileName;
        }

        private void BtnExporter_Click(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only path stops here with a message, so the export is only
            // built with a non-blank path.
            if (string.IsNullOrWhiteSpace(TxtBoxParcourir.Text))
            {
                MessageBox.Show(MiteroRes.error_file_path, MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            ExportXlspot export = new ExportXlspot(TxtBoxParcourir.Text, DataGridpotItemsSource, pt);
            UITools.ExportAndShow(export);
        }
    }
}
