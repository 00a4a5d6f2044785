using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.Pdf;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Exchange.Export.Xls;
using log4net;
using Mitero.UI;
using QuadaVan.Commons;
using Mitero.Properties;
using Label = System.Windows.Controls.Label;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Mitero.Gestiondivision.Edition
{
    public partial class PopupPrintclassementtableauFinal : Window
    {
        bool isCriterium;
        private miteroEntities dbContext;
        private IFileExport fileExport;
        private IEnumerable<inscriptionBean> inscriptionclassement;
        private tableau tableau;

        public PopupPrintclassementtableauFinal(miteroEntities pDbContext, tableau ptableau, IEnumerable<inscriptionBean> pListItemsSource, bool pIsCriterium)
        {
            InitializeComponent();
            this.dbContext = pDbContext;
            inscriptionclassement = pListItemsSource;
            this.isCriterium = pIsCriterium;
            tableau = ptableau;
        }

        /// <summary>
        /// Methode appelée par la fenêtre popup pour insérer les information d'entête et d'exporter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pFileExport"></param>
        public void SetExportFile<T>(PDFGenericNew<T> pFileExport)
        {
            // Every export starts at one copy. The same object becomes the DataContext and the
            // exporter used by the Aperçu button.
            pFileExport.NbCopies = 1;
            this.DataContext = pFileExport;
            this.fileExport = pFileExport;
        }

        /// <summary>
        /// Appel la méthode qui initialise le contenu des composants et la méthode qui vas gérer l'affichage
        /// de la fenêtre
        /// </summary>
        public void Opened()
        {
            this.FillComponent();
            this.ManageContent();
        }


        /// <summary>
        /// Méthode qui initialise le comportement des components par défaut
        /// </summary>
        public void ManageContent()
        {
            // Every option control starts hidden until a radio button is checked, so neither
            // Aperçu nor Exporter can be clicked before a format is chosen.
            this.LblNbCopies.Visibility = Visibility.Hidden;
            this.TxbNbCopie.Visibility = Visibility.Hidden;
            this.BtnApercu.Visibility = Visibility.Hidden;

            this.BtnExporter.Visibility = Visibility.Hidden;
            this.BtnParcourir.Visibility = Visibility.Hidden;
            this.txtParcourir.Visibility = Visibility.Hidden;
            this.LblParcourir.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Méthode qui initialise le contenu par défaut de tous les commposants de la fenêtre
        /// </summary>
        public void FillComponent()
        {
            // Matches NbCopies = 1 set in SetExportFile. Neither radio button is checked, so the
            // user has to pick a format.
            this.TxbNbCopie.Text = "1";
            this.radioXLS.IsChecked = false;
            this.radioPDF.IsChecked = false;
        }

        /// <summary>
        /// Permet de faire appel à la méthode générique d'exportation en Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void BtnExporter_Click(object sender, RoutedEventArgs e)
        {

            // An empty ranking exports nothing and gives no message.
            if (inscriptionclassement.Count() == 0)
                return;
            
            
            // DIV_BL_CORPO of the tableau's division is converted to a bool and passed to both the
            // XLS exporter and ExportExcel2.
            bool csort = Convert.ToBoolean(this.tableau.tour.division.DIV_BL_CORPO);
            if ( txtParcourir.Text != null && txtParcourir.Text != "")
            {
                IFileExport fileEx = null;

                // Entries with no classement sort last because a null rank becomes int.MaxValue.
                // For example, ranks 2, null, 1 give the order 1, 2, null.
                ExportXlsclassementtableauFinal exportXlsclassementtableauFinal = new ExportXlsclassementtableauFinal(inscriptionclassement.OrderBy(insc => (insc.classementtableau != null ? insc.classementtableau : int.MaxValue)).AsEnumerable(), this.isCriterium, csort);
                fileEx = exportXlsclassementtableauFinal;
                if (fileEx != null)
                {
                    // The file is written by UITools.ExportExcel2 from the unsorted inscription
                    // list. The export object built above only has to be non-null for this call to
                    // run.
                    UITools.ExportExcel2(this.inscriptionclassement, txtParcourir.Text, this.tableau.tour, "ed300", this.isCriterium,csort);
                }
            }
            else 

            {

                System.Windows.MessageBox.Show("Fichier vide", "Veuillez choisir un fichier Excel pour l'export", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

            }
        }

        /// <summary>
        /// Méthode qui permet d'appeler la méthode générique d'exportation en PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            int lNbCopie;
            // The copy count must be an integer of at least 1. Text like "0", "-3" or "abc" shows
            // an error and does not export.
            if (!int.TryParse(this.TxbNbCopie.Text, out lNbCopie) || lNbCopie <= 0)
            {
                MessageBox.Show(MiteroRes.PDF_Nb_Copie_Invalide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                UITools.ExportAndShow(this.fileExport);
            }
        }

        #region Méthode génériques du composant "Radio Button"

        /// <summary>
        /// Méthode génériques du label
        /// On associe le Label à la méthode générique d'événement du Radio Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LblradioPDF_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.radioPDF.IsChecked = true;
        }

        /// <summary>
        /// Méthode génériques du label
        /// On associe le Label à la méthode générique d'événement du Radio Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LblradioXLS_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.radioXLS.IsChecked = true;
        }

        /// <summary>
        /// Méthode déclenchée lorsque l'on coche un radio button PDF
        /// Affiche : Nombre de Copies, Aperçu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioPDF_Checked(object sender, RoutedEventArgs e)
        {
            // Unchecks the other format by hand, so the PDF controls and the Excel controls are
            // never shown together.
            this.radioXLS.IsChecked = false;

            this.LblNbCopies.Visibility = Visibility.Visible;
            this.TxbNbCopie.Visibility = Visibility.Visible;
            this.BtnApercu.Visibility = Visibility.Visible;

            this.BtnExporter.Visibility = Visibility.Hidden;
            this.BtnParcourir.Visibility = Visibility.Hidden;
            this.txtParcourir.Visibility = Visibility.Hidden;
            this.LblParcourir.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Méthode déclenchée lorsque l'on coche un radio button XLS
        /// Affiche :  Parcourir, Exporter en XLS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioXLS_Checked(object sender, RoutedEventArgs e)
        {
            this.radioPDF.IsChecked = false;

            this.LblNbCopies.Visibility = Visibility.Hidden;
            this.TxbNbCopie.Visibility = Visibility.Hidden;
            this.BtnApercu.Visibility = Visibility.Hidden;

            this.BtnExporter.Visibility = Visibility.Visible;
            this.BtnParcourir.Visibility = Visibility.Visible;
            this.txtParcourir.Visibility = Visibility.Visible;
            this.LblParcourir.Visibility = Visibility.Visible;
        }


        #endregion

        private void FormPopupPrintclassementtableauFinal_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {


            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            // Only .xlsx files can be picked. The chosen path goes into the read-only text box
            // that Exporter checks before exporting.
            openFileDialog1.Filter = "Tous les fichiers Excel (*.xlsx) |*.xlsx";
            openFileDialog1.AddExtension = true;
            DialogResult result = openFileDialog1.ShowDialog();


            // Comparing the name of the DialogResult value has the same effect as testing
            // DialogResult.OK.
            if (result.ToString().Equals("OK"))
            {
                txtParcourir.Text = openFileDialog1.FileName;

            }
        }

        /// <summary>
        /// Définit les constantes pour le type d'export.
        /// Est égale à EDITION_ED300_PDF quand on choisit d'exporter en PDF.
        /// Est égale à EDITION_ED300_EXPORTER_VERS_EXCEL quand on choisit d'exporter en Excel.
        /// </summary>
        internal enum EnumEditionclassementtableauFinal
        {
            EDITION_ED300_PDF, EDITION_ED300_EXPORTER_VERS_EXCEL
        }
    }
}
