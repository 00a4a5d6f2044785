/*
 * Lists the given poules with checkboxes, lets the user pick one of six editions, a copy count
 * and, for match sheets only, a page format and an auto-referee option, then builds the matching
 * PDF export and hands it to UITools.ExportAndShow. The checkable list and the poules to print are
 * linked by POUL_ID, so only checked poules reach the export. Window_Loaded fills both combos and
 * preselects match sheets, ComboSelectEdition_SelectionChanged keeps the output combo and
 * ChkAutoArbitre in step with the chosen edition, and BtnApercu_Click validates the inputs before
 * building the export.
 */
namespace Mitero.Gestiondivision.Edition
{
    using System;
    using System.Windows;
    using Mitero.Properties;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using QuadaVan.Models;
    using QuadaVan.Exchange.Export.PDF2;
    using QuadaVan.Exchange.Export;
    using System.Windows.Controls;
    using QuadaVan.Commons;
    using Mitero.UI;
    using QuadaVan.Services;
    using QuadaVan.Models.Bean;


    /// <summary>
    /// Logique d'interaction pour PopupPrintpouleResults.xaml
    /// </summary>
    public partial class PopupPrintpouleResults : Window
    {
        /// <summary>
        /// One pouleBean per poule passed to the constructor, all checked at first; it is the
        /// grid's source, and its IsChecked flags decide which poules are printed.
        /// </summary>
        private ObservableCollection<pouleBean> listpouleCheck;
        private IEnumerable<poule> listpouleToPrint;
        private miteroEntities dbContext;
        /// <summary>
        /// Last value ChkAutoArbitre held while it was enabled, so the user's choice comes back
        /// when match sheets are selected again; it starts true.
        /// </summary>
        private bool autoArbitreChoix = true;

        public PopupPrintpouleResults(IEnumerable<poule> listpoule, miteroEntities pDbContext)
        {
            this.InitializeComponent();
            this.dbContext = pDbContext;
            this.listpouleToPrint = listpoule;
            // Default copy count; BtnApercu_Click rejects any text that is not a positive integer.
            this.TxbNbCopie.Text = "1";
            this.listpouleCheck = new ObservableCollection<pouleBean>();
            foreach (poule item in listpoule)
            {
                pouleBean itembean = new pouleBean { IsChecked = true, pouleId = item.POUL_ID, pouleLib = item.POUL_LB };
                this.listpouleCheck.Add(itembean);
            }

            this.DataGridpoule.ItemsSource = this.listpouleCheck;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBoxItem comboFichesParties;
            List<ComboBoxItem> items = new List<ComboBoxItem>();
            items.Add(new ComboBoxItem { Tag = EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_1PARFEUILLE, Content = MiteroRes.Edition_ED322_Resultat_poule_1 });
            items.Add(new ComboBoxItem { Tag = EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_2PARFEUILLE, Content = MiteroRes.Edition_ED322_Resultat_poule_2 });
            items.Add(new ComboBoxItem { Tag = EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_3PARFEUILLE, Content = MiteroRes.Edition_ED322_Resultat_poule_3 });
            // The match-sheet item is kept in a variable so it can be preselected below.
            items.Add(comboFichesParties = new ComboBoxItem { Tag = EnumEditionpouleResults.EDITION_ED313_FICHES_partieS, Content = MiteroRes.Edition_ED313_Fiches_parties });
            items.Add(new ComboBoxItem { Tag = EnumEditionpouleResults.EDITION_FICHES_CHAMBRE_APPEL, Content = MiteroRes.Edition_ED313_Fiches_parties_chambre_appel });
            items.Add(new ComboBoxItem { Tag = EnumEditionpouleResults.EDITION_ED304BIS_classement_pouleS, Content = MiteroRes.Edition_ED304BIS_classement_poules });
            this.ComboSelectEdition.ItemsSource = items;
            this.ComboSelectEdition.SelectedItem = comboFichesParties;

            List<ComboBoxItem> itemsOutput = new List<ComboBoxItem>();
            // The same variable is reused for the A4 item, which makes A4 the default output
            // format.
            itemsOutput.Add(comboFichesParties = new ComboBoxItem { Tag = EnumPageFormat.A4, Content = "A4: 4 parties/page" });
            itemsOutput.Add(new ComboBoxItem { Tag = EnumPageFormat.A5H, Content = "A5H: 2 parties/page" });
            itemsOutput.Add(new ComboBoxItem { Tag = EnumPageFormat.A6, Content = "A6: 1 partie/page" });
            this.ComboSelectOutput.ItemsSource = itemsOutput;
            this.ComboSelectOutput.SelectedItem = comboFichesParties;
            // Match sheets are preselected, so the auto-referee box starts checked to match the
            // initial value of autoArbitreChoix.
            this.ChkAutoArbitre.IsChecked = true;
        }

        private void HlSelect_Click(object sender, RoutedEventArgs e)
        {
            foreach (pouleBean poule in this.listpouleCheck)
            {
                poule.IsChecked = true;
            }
        }

        private void HlDeselect_Click(object sender, RoutedEventArgs e)
        {
            foreach (pouleBean poule in this.listpouleCheck)
            {
                poule.IsChecked = false;
            }
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            //Test si nombre de copie est correct
            int nbCopie;
            bool isOk = int.TryParse(this.TxbNbCopie.Text, out nbCopie);
            // For example "abc" fails to parse, "0" parses but fails the positive test, and "3"
            // passes.
            if (isOk == false || nbCopie <= 0)
            {
                MessageBox.Show(MiteroRes.PDF_Nb_Copie_Invalide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            //Test si une poule est sélectionnée
            if (this.listpouleCheck.Where(pch => pch.IsChecked).Count() < 1)
            {
                MessageBox.Show(MiteroRes.PDF_poule_Aucune_Selection, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            //Test si Edition selectionnée
            if (this.ComboSelectEdition.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.poule_Result_Aucune_Selection_Edition, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Both queries are lazy, so the checked state is read when the export enumerates them;
            // the earlier check guarantees at least one id.
            IEnumerable<long> poulIdsChecked = this.listpouleCheck.Where(pch => pch.IsChecked).Select(pch => pch.pouleId);
            IEnumerable<poule> poulesToprint = this.listpouleToPrint.Where(item => poulIdsChecked.Contains(item.POUL_ID));

            // The Tag set in Window_Loaded holds the edition enum, so the cast relies on the combo
            // items built there.
            EnumEditionpouleResults edition = (EnumEditionpouleResults)(this.ComboSelectEdition.SelectedItem as ComboBoxItem).Tag;
            IFileExport export = null;

            switch (edition)
            {
                case EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_1PARFEUILLE:
                    // The three ED322 cases differ only in NbpoulesParFeuille: one, two or three
                    // poules per sheet.
                    export = new PDFDetailPoule(this.dbContext, poulesToprint)
                    {
                        NbCopies = nbCopie,
                        NbpoulesParFeuille = 1
                    };
                    break;
                case EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_2PARFEUILLE:
                    export = new PDFDetailPoule(this.dbContext, poulesToprint)
                    {
                        NbCopies = nbCopie,
                        NbpoulesParFeuille = 2
                    };
                    break;
                case EnumEditionpouleResults.EDITION_ED322_RESULTAT_poule_3PARFEUILLE:
                    export = new PDFDetailPoule(this.dbContext, poulesToprint)
                    {
                        NbCopies = nbCopie,
                        NbpoulesParFeuille = 3
                    };
                    break;
                case EnumEditionpouleResults.EDITION_ED313_FICHES_partieS:
                    // Match data is grouped per poule under its label; a poule whose service call
                    // fails is left out of the dictionary without a message.
                    Dictionary<string, IEnumerable<tableaupartieBean>> tabpoulepartie = new Dictionary<string, IEnumerable<tableaupartieBean>>();
                    WorkDone<IEnumerable<tableaupartieBean>> tabwork = null;

                    foreach (poule poul in poulesToprint)
                    {
                        tabwork = divisionService.GettableaupartieBeanOfpoule(this.dbContext, poul);

                        if (tabwork.IsOk)
                            tabpoulepartie.Add(poul.POUL_LB, tabwork.Data);
                    }

                    // The tableau and the number of rounds come from the first checked poule,
                    // which must exist. Without SelectedValuePath, SelectedValue is the
                    // ComboBoxItem itself, so its Tag gives the page format.
                    export = new PDFFichePartie(this.dbContext, tabpoulepartie, poulesToprint.First().tableau, poulesToprint.First().division.DIV_NB_MANCHE_POULE, ChkAutoArbitre.IsChecked.Value)
                    {
                        NbCopies = nbCopie,
                        OrdreDecoupe = UITools.IsOrdreFichesDecoupe,
                        PdfPageSize = (EnumPageFormat)(this.ComboSelectOutput.SelectedValue as ComboBoxItem).Tag,
                    };
                    break;
                case EnumEditionpouleResults.EDITION_FICHES_CHAMBRE_APPEL:
                    //Récupération du tableau des parties par poule
                    Dictionary<string, IEnumerable<tableaupartieBean>> tabFicheChambreAppel = new Dictionary<string, IEnumerable<tableaupartieBean>>();
                    WorkDone<IEnumerable<tableaupartieBean>> tabWorkFicheChambreAppel = null;

                    foreach (poule poul in poulesToprint)
                    {
                        tabWorkFicheChambreAppel = divisionService.GettableaupartieBeanOfpoule(this.dbContext, poul);

                        if (tabWorkFicheChambreAppel.IsOk)
                            tabFicheChambreAppel.Add(poul.POUL_LB, tabWorkFicheChambreAppel.Data);
                    }

                    export = new PDFFichePartieChambreAppel(this.dbContext, tabFicheChambreAppel, poulesToprint.First().tableau)
                    {
                        NbCopies = nbCopie,
                    };
                    break;
                case EnumEditionpouleResults.EDITION_ED304BIS_classement_pouleS:
                    // The ranking edition receives the checked poules directly, with no per-poule
                    // match data.
                    export = new PDFClassementPoule(this.dbContext, poulesToprint)
                    {
                        NbCopies = nbCopie,
                    };
                    break;
                default:
                    break;
            }
            UITools.ExportAndShow(export);
        }

        /// <summary>
        /// When the box is enabled, its current value is saved before the box is turned on or off,
        /// and it shows checked only for match sheets with a saved choice of true. Example: the
        /// user unchecks it on match sheets and switches to ED322, so false is saved and the box is
        /// disabled; on returning to match sheets it is enabled but stays unchecked.
        /// </summary>
        private void UpdateAutoArbitre(bool isFichesParties)
        {
            if (ChkAutoArbitre.IsEnabled)
            {
                // Save user choice
                autoArbitreChoix = ChkAutoArbitre.IsChecked.GetValueOrDefault();
            }
            ChkAutoArbitre.IsEnabled = isFichesParties;
            ChkAutoArbitre.IsChecked = isFichesParties && autoArbitreChoix;
        }

        private void ComboSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnumEditionpouleResults item = (EnumEditionpouleResults)(this.ComboSelectEdition.SelectedItem as ComboBoxItem).Tag;

            // The page format applies only to match sheets; Hidden rather than Collapsed keeps the
            // layout from shifting.
            if (item == EnumEditionpouleResults.EDITION_ED313_FICHES_partieS)
            {
                this.ComboSelectOutput.Visibility = Visibility.Visible;
                this.LabelSelectOutput.Visibility = Visibility.Visible;
            }
            else
            {
                this.ComboSelectOutput.Visibility = Visibility.Hidden;
                this.LabelSelectOutput.Visibility = Visibility.Hidden;
            }

            this.UpdateAutoArbitre(item == EnumEditionpouleResults.EDITION_ED313_FICHES_partieS);
        }
    }
}
