/*
 * Lets the user pick either a PDF preview or an Excel export of a final tableau ranking. The
 * constructor stores the ranking rows, the criterium flag and the tableau, and SetExportFile
 * supplies the PDF export object. Opened resets the inputs and hides every format-specific
 * control, so nothing can be run until a format radio is checked. Each radio's Checked handler
 * shows its own group and hides the other. The Excel button writes the rows to the path chosen
 * with the browse button, and the preview button hands the typed copy count to the export object
 * before showing it.
 */
using Mitero.Properties;
using Mitero.UI;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Forms = System.Windows.Forms;

namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Popup de paramétrage de l'export PDF/XLS de l'ed300
    /// Classement final tableau
    /// </summary>
    public partial class PopupPrintclassementtableauFinal : Window
    {
        /// <summary>
        /// Passed unchanged to the Excel export; the PDF path does not read it.
        /// </summary>
        private bool isCriterium;
        private miteroEntities dbContext;
        /// <summary>
        /// Set only by SetExportFile and read only by the preview button.
        /// </summary>
        private QuadaVan.Exchange.Export.IFileExport fileExport;
        /// <summary>
        /// Wraps the generic export's NbCopies setter, so the preview handler can set the count
        /// without knowing the export's type argument.
        /// </summary>
        private Action<int> setNbCopies;
        /// <summary>
        /// The rows written by the Excel export; an empty sequence makes that export return without
        /// any message.
        /// </summary>
        private IEnumerable<QuadaVan.Models.Bean.inscriptionBean> inscriptionclassement;
        internal enum EnumEditionclassementtableauFinal
        {
            EDITION_ED300_PDF,
            EDITION_ED300_EXPORTER_VERS_EXCEL
        }

        /// <summary>
        /// Its tour is passed to the Excel export, and the division flag on that tour is read for
        /// the same call.
        /// </summary>
        private tableau tableau;

        public PopupPrintclassementtableauFinal(miteroEntities pDbContext, tableau ptableau,IEnumerable<QuadaVan.Models.Bean.inscriptionBean> pListItemsSource, bool pIsCriterium)
        {
            InitializeComponent();
            dbContext = pDbContext;
            inscriptionclassement = pListItemsSource;
            isCriterium = pIsCriterium;
            tableau = ptableau;
        }

        /// <summary>
        /// The copy count is reset to 1, matching the "1" written by FillComponent, and the export
        /// object becomes the binding source. The preview needs this call first, since fileExport
        /// and setNbCopies, through which it hands the typed copy count over, are otherwise null.
        /// </summary>
        public void SetExportFile<T>(PDFGenericNew<T> pFileExport)
        {
            pFileExport.NbCopies = 1;
            setNbCopies = nbCopies => pFileExport.NbCopies = nbCopies;
            this.DataContext = pFileExport;
            this.fileExport = pFileExport;
        }


        #region Open/Show and manage dynamic contents
        // fonction appelée juste avant l'affichage de la fenêtre, les données peuvent donc être initialisées ici
        public void Opened()
        {
            // FillComponent unchecks both radios before ManageContent hides the controls, so the
            // dialog opens with no format chosen.
            FillComponent();
            ManageContent();
        }

        public void ManageContent()
        {
            // All seven format-specific controls start hidden; radioPDF_Checked or
            // radioXLS_Checked makes one group visible.
            LblNbCopies.Visibility = Visibility.Hidden;
            TxbNbCopie.Visibility = Visibility.Hidden;
            BtnApercu.Visibility = Visibility.Hidden;
            BtnExporter.Visibility = Visibility.Hidden;
            BtnParcourir.Visibility = Visibility.Hidden;
            txtParcourir.Visibility = Visibility.Hidden;
            LblParcourir.Visibility = Visibility.Hidden;
        }

        public void FillComponent()
        {
            TxbNbCopie.Text = "1";
            this.radioXLS.IsChecked = false;
            this.radioPDF.IsChecked = false;
        }

        #endregion

        #region Button Create or Cancel

        private void BtnExporter_Click(object sender, RoutedEventArgs e)
        {
            // Count() enumerates the whole sequence; with zero rows nothing is exported and no
            // warning is shown.
            if (inscriptionclassement.Count() == 0)
            {
                return;
            }
            // DIV_BL_CORPO is turned into a bool, which is passed to the Excel export as the last
            // flag before the null argument.
            bool isCorpoTable = Convert.ToBoolean(this.tableau.tour.division.DIV_BL_CORPO);
            // Export excel
            if (this.txtParcourir.Text != null && this.txtParcourir.Text != "")
            {
                    UITools.ExportExcel2(inscriptionclassement, txtParcourir.Text, this.tableau.tour, "ed300", isCriterium, isCorpoTable, null);
            }
            else
            {
                System.Windows.MessageBox.Show("Fichier vide", "Veuillez choisir un fichier Excel pour l'export", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            int nbCopies;
            // Text that is not a number, or is 0 or below, is rejected: "abc", "0" and "-2" each
            // show the message and stop, while "3" sets NbCopies to 3 before the export is shown.
            if (!int.TryParse(TxbNbCopie.Text, out nbCopies) || nbCopies <= 0)
            {
                MessageBox.Show(MiteroRes.PDF_Nb_Copie_Invalide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            setNbCopies(nbCopies);
            UITools.ExportAndShow(this.fileExport);
        }

        #endregion

        /// <summary>
        /// Clicking the label checks the radio, which raises its Checked handler in the same way as
        /// clicking the radio itself.
        /// </summary>
        private void LblradioPDF_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            radioPDF.IsChecked = true;
        }

        private void LblradioXLS_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            radioXLS.IsChecked = true;
        }

        private void radioPDF_Checked(object sender, RoutedEventArgs e)
        {
            // Unchecking the other radio keeps only one format selected; setting IsChecked to
            // false raises Unchecked, not this handler.
            radioXLS.IsChecked = false;
            LblNbCopies.Visibility = Visibility.Visible;
            TxbNbCopie.Visibility = Visibility.Visible;
            BtnApercu.Visibility = Visibility.Visible;
            BtnExporter.Visibility = Visibility.Hidden;
            BtnParcourir.Visibility = Visibility.Hidden;
            txtParcourir.Visibility = Visibility.Hidden;
            LblParcourir.Visibility = Visibility.Hidden;
        }

        private void radioXLS_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors radioPDF_Checked: the copy count and preview are hidden, and the file picker
            // and export button are shown.
            radioPDF.IsChecked = false;
            LblNbCopies.Visibility = Visibility.Hidden;
            TxbNbCopie.Visibility = Visibility.Hidden;
            BtnApercu.Visibility = Visibility.Hidden;
            BtnExporter.Visibility = Visibility.Visible;
            BtnParcourir.Visibility = Visibility.Visible;
            txtParcourir.Visibility = Visibility.Visible;
            LblParcourir.Visibility = Visibility.Visible;
        }

        private void FormPopupPrintclassementtableauFinal_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {
            //show dialog box and make it an excel format.
            var saveDlg = new Forms.OpenFileDialog();
            // Only .xlsx files are listed in the dialog.
            saveDlg.Filter = "Tous les fichiers Excel (*.xlsx) |*.xlsx";
            saveDlg.AddExtension = true;
            // The DialogResult is compared through its name, so a cancel or close leaves the path
            // already in the box unchanged.
            if (saveDlg.ShowDialog().ToString().Equals("OK"))
            {
                txtParcourir.Text = saveDlg.FileName;
            }
        }
    }
}
