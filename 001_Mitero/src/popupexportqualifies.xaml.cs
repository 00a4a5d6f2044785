/*
 * Lets the user choose an Excel workbook path and hands it back to the caller through
 * SelectedTemplate and DialogResult. The caller should read SelectedTemplate only after ShowDialog
 * returns true; closing with the close button returns false.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Mitero
{
    /// <summary>
    /// Interaction logic for popupexportqualifies.xaml
    /// </summary>
    public partial class PopupExportQualifies : Window
    {
        public string SelectedTemplate { get; set; }

        public PopupExportQualifies()
        {
            InitializeComponent();

        }

        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            // Both extensions share one filter entry, so xlsx and xlsm files appear together.
            op.Filter = "Fichiers Excel (*.xlsx;*.xlsm) |*.xlsx;*.xlsm";
            op.AddExtension = true;

            if (op.ShowDialog() == true)
            {
                TxtFileUpload.Text = op.FileName;
            }
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            // Whatever the text box holds at this point, browsed, typed or empty, becomes
            // SelectedTemplate.
            SelectedTemplate = TxtFileUpload.Text;
            DialogResult = true;
            this.Close();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }
    }
}
