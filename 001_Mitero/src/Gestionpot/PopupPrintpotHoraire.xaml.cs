/*
 * A WPF dialog that turns a chosen POT's games into PDF sheets, filtered by the time slots the
 * user ticks. On load, it fills the edition, page-format and POT combos. Picking a POT reloads the
 * slot list from potService and hooks each slot so the "all slots" box follows the grid. Changing
 * the edition shows or hides the format combo and the automatic-referee box. The preview button
 * validates the inputs, fetches the ordered sheets with a count of skipped games, and hands them
 * to one of three PDF exporters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Mitero.Properties;
using Mitero.UI;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;

namespace Mitero.Gestionpot
{
    /// <summary>
    /// Impression des fiches de parties d'un POT, sélectionnées par tranches horaires,
    /// via un DataGrid avec cases à cocher.
    /// </summary>
    public partial class PopupPrintpotHoraire : Window
    {
        private readonly miteroEntities dbContext;
        private readonly long? potIdPreselection;
        /// <summary>
        /// This is the grid's ItemsSource from the constructor onward; it is only cleared and
        /// refilled in place, so the binding never has to be reset.
        /// </summary>
        private ObservableCollection<potTrancheBean> listTranches = new ObservableCollection<potTrancheBean>();
        /// <summary>
        /// Holds the user's automatic-referee choice while ChkAutoArbitre is disabled for the
        /// chamber edition, so it can be restored when another edition is picked.
        /// </summary>
        private bool autoArbitreChoix = true;

        /// <summary>
        /// Combo entry for a POT; Libelle appends the date as dd/MM/yyyy when the POT has one,
        /// otherwise it is just the label.
        /// </summary>
        private class PotItem
        {
            public long Id { get; set; }
            public string Libelle { get; set; }
        }

        /// <summary>
        /// Stored in each edition ComboBoxItem's Tag and read back both when the edition changes
        /// and when the preview is built.
        /// </summary>
        private enum EditionPot
        {
            FichesParties,
            FichesChambreAppel,
            DetailTour
        }

        /// <summary>
        /// A null pPotIdPreselection leaves the POT combo without a selection, because no PotItem
        /// Id can equal null.
        /// </summary>
        public PopupPrintpotHoraire(miteroEntities pDbContext, long? pPotIdPreselection)
        {
            InitializeComponent();
            this.dbContext = pDbContext;
            this.potIdPreselection = pPotIdPreselection;
            this.TxbNbCopie.Text = "1";
            this.DataGridTranches.ItemsSource = listTranches;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.ComboSelectEdition.ItemsSource = new List<ComboBoxItem>()
            {
                new ComboBoxItem() { Tag = EditionPot.FichesParties, Content = "Fiches de parties (par horaire)" },
                new ComboBoxItem() { Tag = EditionPot.FichesChambreAppel, Content = MiteroRes.Edition_ED313_Fiches_parties_chambre_appel + " (par horaire)" },
                new ComboBoxItem() { Tag = EditionPot.DetailTour, Content = "Détail d'un tour (par horaire)" }
            };
            // Setting the selection raises ComboSelectEdition_SelectionChanged, which sets the
            // format and referee controls for the first edition.
            this.ComboSelectEdition.SelectedItem = ((List<ComboBoxItem>)this.ComboSelectEdition.ItemsSource)[0];

            this.ComboSelectOutput.ItemsSource = new List<ComboBoxItem>()
            {
                new ComboBoxItem() { Tag = EnumPageFormat.A4, Content = "A4: 4 parties/page" },
                new ComboBoxItem() { Tag = EnumPageFormat.A5H, Content = "A5H: 2 parties/page" },
                new ComboBoxItem() { Tag = EnumPageFormat.A6, Content = "A6: 1 partie/page" }
            };
            this.ComboSelectOutput.SelectedItem = ((List<ComboBoxItem>)this.ComboSelectOutput.ItemsSource)[0];

            this.ChkAutoArbitre.IsChecked = true;

            // If the search fails, the combo stays empty and no error is shown.
            WorkDone<IEnumerable<potBean>> res = potService.Searchpot(dbContext, new potSearchCriterion());
            List<PotItem> items = res.IsOk ? res.Data.Select(p => new PotItem()
            {
                Id = p.ID,
                Libelle = p.potDT.HasValue ? $"{p.potLB} ({p.potDT.Value:dd/MM/yyyy})" : p.potLB
            }).ToList() : new List<PotItem>();
            this.ComboSelectPot.ItemsSource = items;
            // A matching selection raises ComboSelectPot_SelectionChanged, which loads that POT's
            // slots straight away.
            this.ComboSelectPot.SelectedItem = items.FirstOrDefault(p => p.Id == potIdPreselection);
        }

        private void ComboSelectPot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing first means that switching POT, or ending up with no POT, never leaves the
            // previous POT's slots in the grid.
            listTranches.Clear();

            PotItem pot = this.ComboSelectPot.SelectedItem as PotItem;
            if (pot != null)
            {
                WorkDone<List<potTrancheBean>> res = potService.GetTranchesHoraires(dbContext, pot.Id);
                if (res.IsOk)
                {
                    foreach (potTrancheBean tranche in res.Data)
                    {
                        // Any property change on a slot re-evaluates the global box, so ticking a
                        // row in the grid updates it.
                        tranche.PropertyChanged += (s, args) => this.ActualiserCaseToutes();
                        listTranches.Add(tranche);
                    }
                }
                else
                {
                    MessageBox.Show(res.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }

            // This also runs when no POT is selected or loading failed; with an empty list the
            // global box ends up unchecked.
            this.ActualiserCaseToutes();
        }

        /// <summary>
        /// Aligne la case « Toutes les tranches » sur l'état réel des cases individuelles :
        /// cochée si tout est coché, décochée si rien n'est coché, indéterminée sinon.
        /// </summary>
        private void ActualiserCaseToutes()
        {
            // Example: 0 of 5 ticked gives false, 3 of 5 gives null (indeterminate), and 5 of 5
            // gives true; an empty list gives false.
            int nbCochees = listTranches.Count(t => t.IsChecked);
            this.ChkToutesTranches.IsChecked = (nbCochees == 0) ? false : ((nbCochees == listTranches.Count) ? (bool?)true : null);
        }

        private void ChkToutesTranches_Click(object sender, RoutedEventArgs e)
        {
            // Un clic sur la case globale inverse l'état : coche tout si pas tout coché, sinon décoche tout.
            bool nouveauChoix = listTranches.Any(t => !t.IsChecked);
            // Example: with 2 of 4 ticked, some are unticked, so all four become ticked; with 4 of
            // 4 ticked, all four become unticked.
            foreach (potTrancheBean tranche in listTranches)
            {
                tranche.IsChecked = nouveauChoix;
            }
            this.ActualiserCaseToutes();
        }

        private void ComboSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early while these controls are not assigned yet, since the selection event
            // can arrive before they exist.
            if (this.LabelSelectOutput == null || this.ComboSelectOutput == null)
                return;

            // Le format de sortie ne concerne que les fiches de parties, pas l'édition « chambre d'appel » ni le détail d'un tour.
            bool formatsDisponibles = (this.ComboSelectEdition.SelectedItem as ComboBoxItem)?.Tag is EditionPot editionPot && editionPot == EditionPot.FichesParties;
            this.LabelSelectOutput.Visibility = formatsDisponibles ? Visibility.Visible : Visibility.Hidden;
            this.ComboSelectOutput.Visibility = formatsDisponibles ? Visibility.Visible : Visibility.Hidden;

            if (this.ChkAutoArbitre == null)
                return;

            // Le nom de l'arbitre n'existe pas sur la fiche « chambre d'appel », pas d'option d'affectation ici non plus.
            bool permetAffectation = ((this.ComboSelectEdition.SelectedItem as ComboBoxItem)?.Tag as EditionPot?) != EditionPot.FichesChambreAppel;
            // The value is saved only while the box is enabled, so the forced unchecked state
            // shown for the chamber edition never overwrites the user's choice.
            if (this.ChkAutoArbitre.IsEnabled)
            {
                this.autoArbitreChoix = this.ChkAutoArbitre.IsChecked == true;
            }
            this.ChkAutoArbitre.IsEnabled = permetAffectation;
            // Example: the user leaves the box checked and picks the chamber edition, so it shows
            // disabled and unchecked; picking the first edition again shows it checked.
            this.ChkAutoArbitre.IsChecked = permetAffectation && this.autoArbitreChoix;
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            PotItem pot = this.ComboSelectPot.SelectedItem as PotItem;
            if (pot == null)
            {
                MessageBox.Show("Sélectionnez d'abord le POT à imprimer.", MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Rejects non-numeric text as well as 0 and negative counts, such as "abc", "0" or
            // "-2".
            if (!int.TryParse(this.TxbNbCopie.Text, out int nbCopies) || nbCopies <= 0)
            {
                MessageBox.Show(MiteroRes.PDF_Nb_Copie_Invalide, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Only the IDs of the ticked slots are sent to the service.
            List<long> tranchesIds = listTranches.Where(t => t.IsChecked).Select(t => t.ID).ToList();
            if (tranchesIds.Count < 1)
            {
                MessageBox.Show("Sélectionnez au moins une tranche horaire.", MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // This is null when no edition is selected; a null type falls through to the standard
            // game-sheet export below.
            EditionPot? type = (this.ComboSelectEdition.SelectedItem as ComboBoxItem)?.Tag as EditionPot?;

            // The last argument is true only for the round-detail edition; nbOmises returns how
            // many games were skipped rather than put on a sheet.
            WorkDone<List<QuadaVan.Exchange.Export.PDF2.PDFFichePartie.FicheOrdonnee>> resFiches = potService.GetFichesPartiesParHoraire(dbContext, pot.Id, tranchesIds, out int nbOmises, type == EditionPot.DetailTour);
            if (!resFiches.IsOk)
            {
                MessageBox.Show(resFiches.ErrorMessage, MiteroRes.MessageBox_Title_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Cause commune à « rien à imprimer » et à l'avertissement.
            string causeOmise = "leurs deux joueurs ne sont pas encore connus, ou la partie a un absent ou n'est pas jouée.";

            // An empty result is explained one of two ways: some games were skipped, or the chosen
            // slots hold no games at all.
            if (resFiches.Data.Count == 0)
            {
                string message = (nbOmises > 0) ? $"Aucune fiche à imprimer : pour {nbOmises} partie(s), {causeOmise}" : "Aucune partie n'est placée sur les tranches horaires sélectionnées.";
                MessageBox.Show(message, MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Skipped games only trigger a warning here; the export still goes ahead with the
            // remaining sheets.
            if (nbOmises > 0)
            {
                MessageBox.Show($"{nbOmises} partie(s) ne seront pas imprimées : {causeOmise}", MiteroRes.Export_Label, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // The referee option is passed to the round-detail and standard exports only, never to
            // the chamber export, where the box is disabled anyway.
            if (type == EditionPot.DetailTour)
            {
                var export = new PDFDetailTour(dbContext, resFiches.Data, this.ChkAutoArbitre.IsChecked == true) { NbCopies = nbCopies };
                UITools.ExportAndShow(export);
                return;
            }

            if (type == EditionPot.FichesChambreAppel)
            {
                var export = new PDFFichePartieChambreAppel(dbContext, resFiches.Data) { NbCopies = nbCopies };
                UITools.ExportAndShow(export);
                return;
            }

            // The page format comes from ComboSelectOutput, which is shown only for this edition
            // but keeps its selection while hidden.
            var exportFiche = new PDFFichePartie(dbContext, resFiches.Data, this.ChkAutoArbitre.IsChecked == true)
            {
                NbCopies = nbCopies,
                OrdreDecoupe = UITools.IsOrdreFichesDecoupe,
                PdfPageSize = (EnumPageFormat)(this.ComboSelectOutput.SelectedItem as ComboBoxItem).Tag
            };
            UITools.ExportAndShow(exportFiche);
        }
    }
}
