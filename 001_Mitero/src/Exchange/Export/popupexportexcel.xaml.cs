/*
 * Popup that lets the user browse for an Excel file and puts the chosen path into the upload text
 * box; its close button closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Mitero.Exchange.Export
{
    /// <summary>
    /// Logique d'interaction pour PopupExportExcel.xaml
    /// </summary>
    public partial class PopupExportExcel
    {
        public PopupExportExcel()
        {
            this.InitializeComponent();
        }

        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = Mitero.Properties.MiteroRes.Excel_Filter;
            dlg.AddExtension = true;

            // Only a confirmed choice replaces the text box content; cancelling keeps what was
            // there.
            if (dlg.ShowDialog() == true)
            {
                this.TxtFileUpload.Text = dlg.FileName;
            }
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {

        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
