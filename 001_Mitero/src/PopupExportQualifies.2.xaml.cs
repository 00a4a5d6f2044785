using System.Data.Entity;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

using Mitero.Properties;

using QuadaVan.Models;
using QuadaVan.Commons;
using QuadaVan.Services;
using QuadaVan.Repositories;

namespace Mitero
{
    public partial class PopupExportQualifies : Window
    {
        /// <summary>
        ///  Gets or sets the file path of the selected Excel template.
        /// </summary>
        public string SelectedTemplate { get; set; }

        public PopupExportQualifies()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Browse button click event. Opens a file dialog to allow the user to select an Excel template file.
        /// </summary>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            // Only .xlsx and .xlsm files are offered; the text before the pipe is the label shown
            // in the dialog.
            openFileDlg.Filter = "Fichiers Excel (*.xlsx;*.xlsm) |*.xlsx;*.xlsm";
            openFileDlg.AddExtension = true;

            // Open document 
            bool? result = openFileDlg.ShowDialog();
            // ShowDialog returns a nullable bool and only true means a file was picked, so
            // cancelling keeps the current path.
            if (result == true)
            {
                TxtFileUpload.Text = openFileDlg.FileName;
            }
        }

        /// <summary>
        /// Handles the Export button click event. Sets the selected template file path and closes the popup.
        /// </summary>
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            // The box text is taken as is, so it may be empty or edited by hand.
            SelectedTemplate = TxtFileUpload.Text;
            // The caller reads this through ShowDialog; false on close means no export.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Handles the Close button click event. Cancels the operation and closes the popup.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
