/*
 * Popup window that offers three results editions for one level of a table: two PDF sheet sets
 * built from that level's parties, and an Excel export of every level filled from a chosen or
 * auto-found template. The caller constructs it with the data context, calls SetData with the
 * level, its parties, the table and the full level list, and then calls Opened, which fills the
 * combos and hides every optional control. Choosing an edition reveals the controls that edition
 * uses. The preview button builds the matching PDF exporter and passes it to ExportAndShow, while
 * the export button sends every level's parties to the Excel export. SetData must run before an
 * edition is picked, because the selection handler reads the current level.
 */
using Mitero.ViewModel;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintSaisieResults.xaml
    /// </summary>
    public partial class PopupPrintSaisieResults : System.Windows.Window
    {
        /// <summary>
        /// Context passed to the PDF exporters and to the service that loads every level's parties.
        /// </summary>
        private miteroEntities dbContext;
        private niveauBean currentniveau;
        private IEnumerable<tableaupartieBean> tableaupartieBeanList;
        /// <summary>
        /// All levels of the table; the first one sets the absent-filter default, and all of them
        /// feed the Excel export.
        /// </summary>
        private IEnumerable<niveauBean> ListniveauBean;
        private tour tour;
        private tableau tableau;

        /// <summary>
        /// The value travels in each edition item's Tag, so the order of items in the combo does
        /// not depend on these numbers.
        /// </summary>
        internal enum EnumEditionSaisiesResults
        {
            EDITION_ED314_FICHES_partie_niveau = 0,
            EDITION_FICHES_CHAMBRE_APPEL = 1,
            EDITION_ED308_tableau_FINAL_EXPORT = 2
        }

        public PopupPrintSaisieResults(miteroEntities pDbContext)
        {
            InitializeComponent();
            this.dbContext = pDbContext;

        }

        public void SetData(niveauBean pniveauBean, IEnumerable<tableaupartieBean> ptableaupartieBeanList, tableau ptableau, IEnumerable<niveauBean> pListniveauBean)
        {
            this.currentniveau = pniveauBean;
            this.tableaupartieBeanList = ptableaupartieBeanList;
            // The round comes from the table and later supplies the division's per-table count and
            // handicap flag.
            this.tour = ptableau.tour;
            this.tableau = ptableau;
            this.ListniveauBean = pListniveauBean;
            // Auto mode may fill the template path here; before SetData the table is null, so
            // earlier calls of the same method do nothing.
            if (ChkChoixAuto.IsChecked.HasValue && ChkChoixAuto.IsChecked.Value)
            {
                SetModelInAutoMode();
            }
            // Absents are filtered by default only on the first level of the list; First throws if
            // that list is empty.
            ChkNoPrintAbsent.IsChecked = this.currentniveau.ID == ListniveauBean.First().ID;

        }

        public void Opened()
        {
            FillComponent();
            ManageContent();
        }

        public void ManageContent()
        {
            // Every optional control starts hidden; CbSelectEdition_SelectionChanged shows the
            // subset each edition uses.
            LblNbCopies.Visibility = Visibility.Collapsed;
            TxbNbCopie.Visibility = Visibility.Collapsed;
            LabelSelectOutput.Visibility = Visibility.Collapsed;
            ComboSelectOutput.Visibility = Visibility.Collapsed;
            TbkMessage.Visibility = Visibility.Collapsed;
            TxtBoxParcourir.Visibility = Visibility.Collapsed;
            ChkChoixAuto.Visibility = Visibility.Collapsed;
            ChkNoPrintAbsent.Visibility = Visibility.Collapsed;
            BtnParcourir.Visibility = Visibility.Collapsed;
            BtnApercu.Visibility = Visibility.Collapsed;
            BtnExporter.Visibility = Visibility.Collapsed;


        }

        public void FillComponent()
        {
            //Nombre de copie de saisie.
            TxbNbCopie.Text = "1";
            // The copy count defaults to 1 and stays hidden until a PDF edition is chosen.
            TxbNbCopie.Visibility = Visibility.Collapsed;
            LblNbCopies.Visibility = Visibility.Collapsed;

            List<ComboBoxItem> items = new List<ComboBoxItem>();

            // The final-table export is listed first, although its enum value is 2.
            items.Add(new ComboBoxItem
            {
                Tag = EnumEditionSaisiesResults.EDITION_ED308_tableau_FINAL_EXPORT,
                Content = Mitero.Properties.MiteroRes.Edition_ED308_tableau_Final
            });
            items.Add(new ComboBoxItem
            {
                Tag = EnumEditionSaisiesResults.EDITION_ED314_FICHES_partie_niveau,
                Content = Mitero.Properties.MiteroRes.Edition_ED314_Fiches_parties_niveau
            });
            items.Add(new ComboBoxItem
            {
                Tag = EnumEditionSaisiesResults.EDITION_FICHES_CHAMBRE_APPEL,
                Content = Mitero.Properties.MiteroRes.Edition_ED313_Fiches_parties_chambre_appel,
            });
            CbSelectEdition.ItemsSource = items;

            List<ComboBoxItem> items2 = new List<ComboBoxItem>();

            // Page layouts apply only to the level sheets; the first item, four parties per A4
            // page, is preselected.
            items2.Add(new ComboBoxItem
            {
                Tag = EnumPageFormat.A4_4_PPage,
                Content = "A4: 4 parties/page",
            });

            items2.Add(new ComboBoxItem
            {
                Tag = EnumPageFormat.A5_2_PPage,
                Content = "A5H: 2 parties/page",
            });
            items2.Add(new ComboBoxItem
            {
                Tag = EnumPageFormat.A6_1_PPage,
                Content = "A6: 1 partie/page",
            });
            ComboSelectOutput.ItemsSource = items2;
            ComboSelectOutput.SelectedItem = items2[0];
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not a whole number is rejected, and so is any count of zero or less:
            // "abc" or "0" stops here, while "3" prints three copies.
            if (!int.TryParse(TxbNbCopie.Text, out int nbCopies) || nbCopies <= 0)
            {
                MessageBox.Show(Mitero.Properties.MiteroRes.PDF_Nb_Copie_Invalide, Mitero.Properties.MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            if (this.CbSelectEdition.SelectedItem == null)
            {
                MessageBox.Show(Mitero.Properties.MiteroRes.niveau_Result_Aucune_Selection_Edition, Mitero.Properties.MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Only the two PDF editions are handled below; the preview button is hidden for the
            // final-table edition.
            var selectedPdfId = (EnumEditionSaisiesResults)((ComboBoxItem)(CbSelectEdition.SelectedItem)).Tag;
            IFileExport fileExport = null;
            switch (selectedPdfId)
            {
                case EnumEditionSaisiesResults.EDITION_ED314_FICHES_partie_niveau:
                    //On crée un DICO
                    var tableaupartieBeanLinqList = new Dictionary<string, IEnumerable<tableaupartieBean>>();

                    // Works on the full list unless the checkbox asks for absents to be dropped.
                    var ListTpBeanWork = tableaupartieBeanList;
                    if (this.ChkNoPrintAbsent.IsChecked.Value)
                    {
                        // A partie is left out when either of its two registrations is the absent
                        // placeholder, so a pairing against an absent entry disappears from the
                        // sheets.
                        ListTpBeanWork = tableaupartieBeanList.Where(tp => tp.inscription1.ID != Constant.INSC_ABSENT_ID && tp.inscription2.ID != Constant.INSC_ABSENT_ID).ToList();
                    }
                    // The exporter takes parties grouped by level label; here it gets a single
                    // entry for the current level.
                    tableaupartieBeanLinqList.Add(currentniveau.Lbniveau, ListTpBeanWork);

                    // The count passed after the table comes from the round's division, and the
                    // page size set next comes from the output combo.
                    var doSaisieResult = new PDFFichePartie(dbContext, tableaupartieBeanLinqList, tableau, tour.division.DIV_NB_MANCHE_TAB, false);
                    //Paramêtre du PDF.
                    doSaisieResult.NbCopies = nbCopies;
                    doSaisieResult.PdfPageSize = (EnumPageFormat)((ComboBoxItem)this.ComboSelectOutput.SelectedValue).Tag;
                    fileExport = doSaisieResult;
                    break;
                case EnumEditionSaisiesResults.EDITION_FICHES_CHAMBRE_APPEL:
                    var tableaupartieBeanLinqDico = new Dictionary<string, IEnumerable<tableaupartieBean>>();

                    var ListTpBeanWorkCA = tableaupartieBeanList;
                    if (this.ChkNoPrintAbsent.IsChecked.Value)
                    {
                        ListTpBeanWorkCA = tableaupartieBeanList.Where(tp => tp.inscription1.ID != Constant.INSC_ABSENT_ID && tp.inscription2.ID != Constant.INSC_ABSENT_ID).ToList();
                    }
                    tableaupartieBeanLinqDico.Add(currentniveau.Lbniveau, ListTpBeanWorkCA);

                    // These sheets take no page format, which matches the output combo being
                    // hidden for this edition.
                    var filePdfChambreAppel = new PDFFichePartieChambreAppel(dbContext, tableaupartieBeanLinqDico, tableau);
                    filePdfChambreAppel.NbCopies = nbCopies;
                    fileExport = filePdfChambreAppel;

                    break;
            }
            UI.UITools.ExportAndShow(fileExport);

        }
        private void SetModelInAutoMode()
        {
            if (tableau == null)
            {
                //cas normal pas de modele selectionné:
                return;
            }

            //Recherche auto de modele au démarrage -> dans le dossier Modèles de l'executable
            var tabRefLabel = tableau.tableau_ref.TABREF_LB;
            // Looks in a Modèles folder beside the running assembly, not in the working directory.
            string directory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ".\\Modèles");
            var filesPath = System.IO.Directory.GetFiles(directory, "*.xlsx");
            // Takes the first .xlsx whose full path contains the table reference label, so label
            // T16 matches ...\Modèles\Tableau_T16.xlsx; with no match the path box keeps its text.
            var namefile = filesPath.FirstOrDefault(m => m.Contains(tabRefLabel));
            if (namefile != null)
            {
                TxtBoxParcourir.Text = namefile;
            }
        }

        private void CbSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the edition from the item Tag and switches the form between the template-based
            // Excel layout and the two PDF layouts.
            var selectedPdfId = (EnumEditionSaisiesResults)((ComboBoxItem)CbSelectEdition.SelectedItem).Tag;
            switch (selectedPdfId)
            {
                // Excel export: the template path, auto choice and browse controls are shown, and
                // preview gives way to the export button.
                case EnumEditionSaisiesResults.EDITION_ED308_tableau_FINAL_EXPORT:
                    TbkMessage.Text = Mitero.Properties.MiteroRes.Choisir_Template;
                    LblNbCopies.Visibility = Visibility.Collapsed;
                    TxbNbCopie.Visibility = Visibility.Collapsed;
                    LabelSelectOutput.Visibility = Visibility.Collapsed;
                    ComboSelectOutput.Visibility = Visibility.Collapsed;
                    ChkNoPrintAbsent.Visibility = Visibility.Collapsed;
                    TbkMessage.Visibility = Visibility.Visible;
                    TxtBoxParcourir.Visibility = Visibility.Visible;
                    ChkChoixAuto.Visibility = Visibility.Visible;
                    BtnParcourir.Visibility = Visibility.Visible;
                    BtnApercu.Visibility = Visibility.Collapsed;
                    BtnExporter.Visibility = Visibility.Visible;
                    break;
                case EnumEditionSaisiesResults.EDITION_ED314_FICHES_partie_niveau:
                    TbkMessage.Text = Mitero.Properties.MiteroRes.Impression_Par_niveau + currentniveau.Lbniveau;
                    LblNbCopies.Visibility = Visibility.Visible;
                    TxbNbCopie.Visibility = Visibility.Visible;
                    LabelSelectOutput.Visibility = Visibility.Visible;
                    ComboSelectOutput.Visibility = Visibility.Visible;
                    TbkMessage.Visibility = Visibility.Visible;
                    ChkNoPrintAbsent.Visibility = Visibility.Visible;
                    TxtBoxParcourir.Visibility = Visibility.Collapsed;
                    ChkChoixAuto.Visibility = Visibility.Collapsed;
                    BtnParcourir.Visibility = Visibility.Collapsed;
                    BtnApercu.Visibility = Visibility.Visible;
                    BtnExporter.Visibility = Visibility.Collapsed;
                    break;

                case EnumEditionSaisiesResults.EDITION_FICHES_CHAMBRE_APPEL:
                    // Same layout as the level sheets, except that the page-format selector stays
                    // hidden because this exporter takes no format.
                    TbkMessage.Text = Mitero.Properties.MiteroRes.Impression_Par_niveau + currentniveau.Lbniveau;
                    LblNbCopies.Visibility = Visibility.Visible;
                    TxbNbCopie.Visibility = Visibility.Visible;
                    LabelSelectOutput.Visibility = Visibility.Collapsed;
                    ComboSelectOutput.Visibility = Visibility.Collapsed;
                    TbkMessage.Visibility = Visibility.Visible;
                    ChkNoPrintAbsent.Visibility = Visibility.Visible;
                    TxtBoxParcourir.Visibility = Visibility.Collapsed;
                    ChkChoixAuto.Visibility = Visibility.Collapsed;
                    BtnParcourir.Visibility = Visibility.Collapsed;
                    BtnApercu.Visibility = Visibility.Visible;
                    BtnExporter.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {
            // Starts empty, so a cancelled dialog clears any path already in the box.
            var filePath = "";

            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Tous les fichiers Excel (*.xlsx;*.xlsm) |*.xlsx;*.xlsm";
            dialog.AddExtension = true;

            if (dialog.ShowDialog() == true)
            {
                filePath = dialog.FileName;
            }

            TxtBoxParcourir.Text = filePath;
        }

        private void BtnExporter_Click(object sender, RoutedEventArgs e)
        {
            #region testExport308Final

            // A template path is required; the export uses whatever text is in the box.
            if (string.IsNullOrWhiteSpace(this.TxtBoxParcourir.Text))
            {
                MessageBox.Show(Mitero.Properties.MiteroRes.error_file_path, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Loads parties for every level in the list, not just the current one.
            var TotalListeTableauxParties = divisionService.GetAlltableaupartieBeanOfAllniveauBean(dbContext, ListniveauBean);
            // The division flag is converted into the handicap switch passed to the export.
            var withHandicap = Convert.ToBoolean(this.tour.division.DIV_BL_CORPO);

            // When loading fails, nothing is exported and no message is shown.
            if (TotalListeTableauxParties.IsOk)
            {
                UI.UITools.ExportExcel2(TotalListeTableauxParties.Data, TxtBoxParcourir.Text, this.tour, Global.ed308, false, withHandicap);
            }

            #endregion

        }

        private void ChkChoixAuto_CheckChanged(object sender, RoutedEventArgs e)
        {
            // When checked, the path is filled from the Modèles folder and browsing is locked;
            // when unchecked, the path is cleared and browsing is allowed again.
            if (ChkChoixAuto.IsChecked.HasValue && ChkChoixAuto.IsChecked.Value)
            {
                SetModelInAutoMode();
                // The button may not exist yet if the checkbox state changes while the XAML is
                // loading.
                if (BtnParcourir != null)
                {
                    BtnParcourir.IsEnabled = false;
                }
            }
            else
            {
                this.TxtBoxParcourir.Text = "";
                if (BtnParcourir != null)
                {
                    BtnParcourir.IsEnabled = true;
                }
            }
        }
    }
}
