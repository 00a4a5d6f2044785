/*
 * Shows a dialog where the user picks which of the poules passed in should be printed and which
 * printed edition to produce, then builds the matching PDF export and passes it to
 * UITools.ExportAndShow. The constructor wraps each poule in a checkable pouleBean bound to the
 * grid, and Window_Loaded fills the edition and page-format combos. The preview button checks the
 * copy count, the selection and the edition, then maps the checked bean ids back to the original
 * poule entities. The database context given to the constructor is passed on to every exporter and
 * service call. Changing the edition shows or hides the page-format choice, because only the
 * parties sheets read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Mitero.Properties;
using QuadaVan.Commons;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Mitero.UI;
using System.Collections.ObjectModel;

namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintpouleResults.xaml
    /// </summary>
    public partial class PopupPrintpouleResults : Window
    {
        /// <summary>
        /// Checkable copy of the poules shown in DataGridpoule; its IsChecked flags decide what
        /// gets printed.
        /// </summary>
        private ObservableCollection<pouleBean> listpouleCheck;
        /// <summary>
        /// The entities received by the constructor; checked ids are matched against this sequence
        /// at print time, so it must contain every poule that has a bean.
        /// </summary>
        private IEnumerable<poule> listpouleToPrint;
        private miteroEntities dbContext;

        public PopupPrintpouleResults(IEnumerable<poule> listpoule, miteroEntities pDbContext)
        {
            this.InitializeComponent();
            this.dbContext = pDbContext;
            this.listpouleToPrint = listpoule;
            // Default of one copy; BtnApercu_Click rejects any text that is not a positive
            // integer.
            this.TxbNbCopie.Text = "1";
            this.listpouleCheck = new ObservableCollection<pouleBean>();
            foreach (poule po in listpoule)
            {
                // Every poule starts checked, so printing without touching the grid prints them
                // all.
                pouleBean bean = new pouleBean { IsChecked = true, pouleId = po.POUL_ID, pouleLib = po.POUL_LB };
                this.listpouleCheck.Add(bean);
            }
            this.DataGridpoule.ItemsSource = listpouleCheck;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            List<ComboBoxItem> sourceCombo = new List<ComboBoxItem>()
            {
                new ComboBoxItem(){Tag=EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_1PARFEUILLE,Content=MiteroRes.Edition_ED322_Resultat_poule_1},
                new ComboBoxItem(){Tag=EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_2PARFEUILLE,Content=MiteroRes.Edition_ED322_Resultat_poule_2},
                new ComboBoxItem(){Tag=EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_3PARFEUILLE,Content=MiteroRes.Edition_ED322_Resultat_poule_3},
                new ComboBoxItem(){Tag=EnumEditionpouleResults.EDITION_ED313_FICHES_partieS,Content=MiteroRes.Edition_ED313_Fiches_parties},
                new ComboBoxItem(){Tag=EnumEditionpouleResults.EDITION_FICHES_CHAMBRE_APPEL,Content=MiteroRes.Edition_ED313_Fiches_parties_chambre_appel},
                new ComboBoxItem(){Tag=EnumEditionpouleResults.EDITION_ED304BIS_classement_pouleS,Content=MiteroRes.Edition_ED304BIS_classement_poules},
            };
            this.ComboSelectEdition.ItemsSource = sourceCombo;
            // Setting the selection here raises ComboSelectEdition_SelectionChanged, which makes
            // the page-format combo visible because the parties sheets are the default edition.
            ComboBoxItem item = sourceCombo.First(x => ((EnumEditionpouleResults)x.Tag) == EnumEditionpouleResults.EDITION_ED313_FICHES_partieS);
            this.ComboSelectEdition.SelectedItem = item;

            List<ComboBoxItem> sourceComboFormat = new List<ComboBoxItem>()
            {
                new ComboBoxItem(){Tag=EnumPageFormat.A4,Content="A4: 4 parties/page"},
                new ComboBoxItem(){Tag=EnumPageFormat.A5H,Content="A5H: 2 parties/page"},
                new ComboBoxItem(){Tag=EnumPageFormat.A6,Content="A6: 1 partie/page"}
            };
            this.ComboSelectOutput.ItemsSource = sourceComboFormat;
            // A4 (four parties per page) is the default format.
            this.ComboSelectOutput.SelectedItem = sourceComboFormat.First();

            this.ChkAutoArbitre.IsChecked = true;
        }
        private void HlSelect_Click(object sender, RoutedEventArgs e)
        {
            // Only the flags change; the bound collection stays the same instance.
            foreach (pouleBean bean in this.listpouleCheck)
            {
                bean.IsChecked = true;
            }
        }
        private void HlDeselect_Click(object sender, RoutedEventArgs e)
        {
            foreach (pouleBean bean in this.listpouleCheck)
            {
                bean.IsChecked = false;
            }
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            Int32 nbCopie;
            // For example "3" passes, while "0", "-2" or "abc" shows the message and stops.
            if (!Int32.TryParse(this.TxbNbCopie.Text, out nbCopie) || nbCopie <= 0)
            {
                MessageBox.Show(MiteroRes.PDF_Nb_Copie_Invalide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Each check returns before any export is built, so an exporter is only created with
            // at least one checked poule and a chosen edition.
            if (this.listpouleCheck.Where(pch => pch.IsChecked).Count() < 1)
            {
                MessageBox.Show(MiteroRes.PDF_poule_Aucune_Selection, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (this.ComboSelectEdition.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.poule_Result_Aucune_Selection_Edition, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Both queries are deferred LINQ, so they are evaluated each time poulesToPrint is
            // enumerated and read the IsChecked flags at that moment.
            IEnumerable<long> poulIdsChecked = this.listpouleCheck.Where(pch => pch.IsChecked).Select(pch => pch.pouleId);
            IEnumerable<poule> poulesToPrint = this.listpouleToPrint.Where(item => poulIdsChecked.Contains(item.POUL_ID));

            // Tag holds the enum value stored on each item in Window_Loaded.
            EnumEditionpouleResults edition = (EnumEditionpouleResults)(this.ComboSelectEdition.SelectedItem as ComboBoxItem).Tag;
            IFileExport export = null;
            switch (edition)
            {
                // The three ED322 editions differ only in how many poules are laid out per sheet:
                // 1, 2 or 3.
                case EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_1PARFEUILLE:
                    export = new PDFDetailPoule(this.dbContext, poulesToPrint) { NbCopies = nbCopie, NbpoulesParFeuille = 1 };
                    break;
                case EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_2PARFEUILLE:
                    export = new PDFDetailPoule(this.dbContext, poulesToPrint) { NbCopies = nbCopie, NbpoulesParFeuille = 2 };
                    break;
                case EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_3PARFEUILLE:
                    export = new PDFDetailPoule(this.dbContext, poulesToPrint) { NbCopies = nbCopie, NbpoulesParFeuille = 3 };
                    break;
                case EnumEditionpouleResults.EDITION_ED313_FICHES_partieS:
                    // on veut un dictionnaire de liste de partie par poule
                    Dictionary<string, IEnumerable<tableaupartieBean>> partiesParpoule = new Dictionary<string, IEnumerable<tableaupartieBean>>();
                    WorkDone<IEnumerable<tableaupartieBean>> wd = null;
                    foreach (poule po in poulesToPrint)
                    {
                        // A poule whose parties cannot be fetched (IsOk false) is left out of the
                        // dictionary without any message, so the sheets cover only the others.
                        wd = divisionService.GettableaupartieBeanOfpoule(this.dbContext, po);
                        if (wd.IsOk)
                        {
                            // Keys are poule labels; Dictionary.Add throws ArgumentException if
                            // two selected poules share the same POUL_LB.
                            partiesParpoule.Add(po.POUL_LB, wd.Data);
                        }
                    }
                    // The tableau and the number of rounds come from the first selected poule, so
                    // all selected poules are printed under it. With no SelectedValuePath,
                    // SelectedValue is the ComboBoxItem itself; choosing "A5H: 2 parties/page"
                    // passes EnumPageFormat.A5H.
                    export = new PDFFichePartie(this.dbContext, partiesParpoule, poulesToPrint.First().tableau
                        , poulesToPrint.First().division.DIV_NB_MANCHE_POULE, this.ChkAutoArbitre.IsChecked.Value) { NbCopies = nbCopie, PdfPageSize = (EnumPageFormat)(this.ComboSelectOutput.SelectedValue as ComboBoxItem).Tag };
                    break;
                case EnumEditionpouleResults.EDITION_FICHES_CHAMBRE_APPEL:
                    // This is the same per-poule collection as for the parties sheets, but the
                    // appeals-chamber export gets no round count, page format or auto-referee
                    // flag.
                    Dictionary<string, IEnumerable<tableaupartieBean>> partiesParpoule2 = new Dictionary<string, IEnumerable<tableaupartieBean>>();
                    WorkDone<IEnumerable<tableaupartieBean>> wd2 = null;
                    foreach (poule po in poulesToPrint)
                    {
                        wd2 = divisionService.GettableaupartieBeanOfpoule(this.dbContext, po);
                        if (wd2.IsOk)
                        {
                            partiesParpoule2.Add(po.POUL_LB, wd2.Data);
                        }
                    }
                    export = new PDFFichePartieChambreAppel(this.dbContext, partiesParpoule2, poulesToPrint.First().tableau) { NbCopies = nbCopie };
                    break;
                case EnumEditionpouleResults.EDITION_ED304BIS_classement_pouleS:
                    // The ranking export takes the poule entities directly, with no service
                    // lookup.
                    export = new PDFClassementPoule(this.dbContext, poulesToPrint) { NbCopies = nbCopie };
                    break;
            }

            // Each of the six tags offered in the combo has a case above, so export is set for
            // every selectable edition.
            UITools.ExportAndShow(export);
        }

        private void ComboSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the parties sheets use the page format, so its label and combo are hidden for
            // every other edition; Hidden keeps their space in the layout.
            EnumEditionpouleResults edition = (EnumEditionpouleResults)(this.ComboSelectEdition.SelectedItem as ComboBoxItem).Tag;
            if (edition == EnumEditionpouleResults.EDITION_ED313_FICHES_partieS)
            {
                this.ComboSelectOutput.Visibility = Visibility.Visible;
                this.LabelSelectOutput.Visibility = Visibility.Visible;
            }
            else
            {
                this.ComboSelectOutput.Visibility = Visibility.Hidden;
                this.LabelSelectOutput.Visibility = Visibility.Hidden;
            }
        }
    }
}
