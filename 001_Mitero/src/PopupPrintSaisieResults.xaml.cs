/*
 * Pop-up window that produces one of three editions of a level's game results: two PDF editions of
 * game sheets built from the current level's games, and an Excel export of every level's games
 * into a chosen template. SetData must be called first to supply the level, its games, the table
 * and the list of levels. Opened then fills the combo boxes and hides the optional controls, and
 * picking an edition in CbSelectEdition shows the controls that edition needs. For the PDF
 * editions, games pass from GetPartiesFiltrees (absent and unplayed filter) through
 * RefreshPartiesProposees (checkable rows in the grid) to GetPartiesAImprimer, whose result
 * BtnApercu_Click hands to the exporter.
 */
using Microsoft.Win32;
using log4net;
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
using System.Windows;
using Mitero.Properties;
using Mitero.UI;
using System.Windows.Controls;
using System.Reflection;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintSaisieResults.xaml
    /// </summary>
    public partial class PopupPrintSaisieResults : System.Windows.Window
    {
        /// <summary>
        /// Context received from the caller and passed on to the PDF exporters and to the service
        /// that loads every level's games for the Excel export.
        /// </summary>
        private miteroEntities dbContext;

        /// <summary>
        /// Each value is stored as the Tag of an edition combo item, and the selection handler and
        /// BtnApercu_Click cast the Tag back to decide what to show or build.
        /// </summary>
        internal enum EnumEditionSaisiesResults
        {
            EDITION_ED314_FICHES_partie_niveau,
            EDITION_FICHES_CHAMBRE_APPEL,
            EDITION_ED308_tableau_FINAL_EXPORT
        }

        /// <summary>
        /// These five fields are set only by SetData, so the handlers that read them expect it to
        /// have run.
        /// </summary>
        private niveauBean currentniveau;
        private IEnumerable<tableaupartieBean> tableaupartieBeanList;
        private IEnumerable<niveauBean> ListniveauBean;
        private tour tour;
        private tableau tableau;

        /// <summary>
        /// Partie proposee a l'impression, avec etat coche/decoche
        /// modifiable par l'utilisateur.
        /// </summary>
        private class PartieAImprimer : System.ComponentModel.INotifyPropertyChanged
        {
            public tableaupartieBean Partie { get; set; }

            /// <summary>
            /// Prefers the game label and falls back to its number; this gives null when the label
            /// is blank and the number is null.
            /// </summary>
            public string Numero => !string.IsNullOrWhiteSpace(Partie.Lbpartie) ? Partie.Lbpartie : Partie.Numpartie?.ToString();
            public string Joueur1 => Partie.inscription1?.NomComplet;
            public string Joueur2 => Partie.inscription2?.NomComplet;

            /// <summary>
            /// Starts true so that a game that has just appeared in the grid is selected for
            /// printing by default.
            /// </summary>
            private bool _isChecked = true;
            public bool IsChecked
            {
                get => _isChecked;
                set
                {
                    // The event is raised only on a real change, which is enough for the grid
                    // check boxes to follow the select-all and deselect-all links.
                    if (_isChecked != value)
                    {
                        _isChecked = value;
                        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(IsChecked)));
                    }
                }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Rows bound to DataGridParties; RefreshPartiesProposees replaces the whole list rather
        /// than editing it.
        /// </summary>
        private List<PartieAImprimer> partiesProposees = new List<PartieAImprimer>();

        /// <summary>
        /// Parties du niveau courant. Si la case "ne pas imprimer les absents"
        /// est cochee, les parties avec un absent et les parties non jouees
        /// (BlPartieNJ) sont exclues.
        /// </summary>
        private IEnumerable<tableaupartieBean> GetPartiesFiltrees()
        {
            if (tableaupartieBeanList == null)
                return Enumerable.Empty<tableaupartieBean>();

            // Filtering applies only when the box is checked; with it unchecked, every game
            // supplied to SetData is returned as is.
            if (ChkNoPrintAbsent.IsChecked == true)
                return tableaupartieBeanList.Where(tp =>
                     tp.inscription1.ID != Constant.INSC_ABSENT_ID
                     && tp.inscription2.ID != Constant.INSC_ABSENT_ID
                     && !tp.BlPartieNJ).ToList();

            return tableaupartieBeanList;
        }

        /// <summary>
        /// Parties a imprimer au final : celles cochees dans la selection
        /// si la case "Selectionner les parties" est cochee, sinon
        /// toutes les parties filtrees.
        /// </summary>
        private List<tableaupartieBean> GetPartiesAImprimer()
        {
            // In selection mode only checked rows count; those rows already respect the absent
            // filter, because the list is rebuilt from GetPartiesFiltrees whenever a filter box
            // changes.
            if (ChkSelectParties.IsChecked == true)
                return partiesProposees.Where(p => p.IsChecked).Select(p => p.Partie).ToList();

            return GetPartiesFiltrees().ToList();
        }

        /// <summary>
        /// Reconstruit la liste proposee a partir des filtres actuels,
        /// en conservant l'etat coche/decoche deja choisi par l'utilisateur
        /// pour les memes parties.
        /// </summary>
        private void RefreshPartiesProposees()
        {
            // Guards calls made before the grid field is assigned, such as a check box event fired
            // while the window is still being built.
            if (DataGridParties == null)
                return;

            // Snapshot of the current ticks, keyed by the game objects themselves; ToDictionary
            // throws if the same game object appears twice in the list.
            Dictionary<tableaupartieBean, bool> choixPrecedents = partiesProposees.ToDictionary(
                p => p.Partie,
                p => p.IsChecked);

            partiesProposees = GetPartiesFiltrees()
                .Select(tp => new PartieAImprimer
                {
                    Partie = tp,
                    IsChecked = !choixPrecedents.TryGetValue(tp, out bool choix) || choix
                })
                .ToList();

            // A new list instance is assigned, so the grid rebinds and shows the rebuilt rows.
            DataGridParties.ItemsSource = partiesProposees;
        }

        private void ChkPartiesFilter_CheckChanged(object sender, RoutedEventArgs e)
        {
            // The panel can still be null when a check box event fires during window construction.
            if (PanelSelectParties == null)
                return;

            // The rows are rebuilt before the panel is shown, so an unchanged absent filter does
            // not reset the user's ticks.
            RefreshPartiesProposees();

            // The panel is shown only while the selection box is both checked and visible, so
            // hiding that box also hides the panel.
            PanelSelectParties.Visibility = ChkSelectParties.IsChecked == true && ChkSelectParties.Visibility == Visibility.Visible
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        // quand l'edition changee, la case "Selectionner les parties" peut etre masquee
        // sans declencher Checked/Unchecked : il faut alors masquer le
        // panel ici aussi sinon il resterait affiche.
        private void ChkSelectParties_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The event argument is passed as null; the shared handler never reads it.
            ChkPartiesFilter_CheckChanged(sender, null);
        }

        private void HlSelectParties_Click(object sender, RoutedEventArgs e)
        {
            // Setting each row raises PropertyChanged, which updates its check box in the grid
            // without rebinding.
            partiesProposees.ForEach(p => p.IsChecked = true);
        }

        private void HlDeselectParties_Click(object sender, RoutedEventArgs e)
        {
            partiesProposees.ForEach(p => p.IsChecked = false);
        }

        public PopupPrintSaisieResults(miteroEntities pDbContext)
        {
            InitializeComponent();
            dbContext = pDbContext;
        }

        public void SetData(niveauBean pniveauBean, IEnumerable<tableaupartieBean> ptableaupartieBeanList, tableau ptableau, IEnumerable<niveauBean> pListniveauBean)
        {
            currentniveau = pniveauBean;
            tableaupartieBeanList = ptableaupartieBeanList;
            tour = ptableau.tour;
            tableau = ptableau;
            ListniveauBean = pListniveauBean;

            // In automatic mode the template path is filled in as soon as the table is known.
            if (ChkChoixAuto.IsChecked.HasValue)
            {
                if (ChkChoixAuto.IsChecked.Value)
                    SetModelInAutoMode();
            }

            // The absent filter starts checked only when the current level is the first one in the
            // list; First throws if that list is empty.
            this.ChkNoPrintAbsent.IsChecked = currentniveau.ID == ListniveauBean.First().ID;

            // The rows must be built here, because the game list did not exist when the window was
            // created.
            RefreshPartiesProposees();
        }

        /// <summary>
        /// FillComponent must run before ManageContent; the edition combo gets no selection, so the
        /// optional controls stay hidden until the user picks an edition.
        /// </summary>
        public void Opened()
        {
            FillComponent();
            ManageContent();
        }

        public void ManageContent()
        {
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
            // One copy by default; BtnApercu_Click rejects any text that is not a positive
            // integer.
            this.TxbNbCopie.Text = "1";
            this.TxbNbCopie.Visibility = Visibility.Collapsed;
            this.LblNbCopies.Visibility = Visibility.Collapsed;
            List<ComboBoxItem> listCbEdition = new List<ComboBoxItem>();
            // The Excel edition is listed first, but nothing is preselected, so the user must
            // choose an edition.
            listCbEdition.Add(new ComboBoxItem { Tag = EnumEditionSaisiesResults.EDITION_ED308_tableau_FINAL_EXPORT, Content = Mitero.Properties.MiteroRes.Edition_ED308_tableau_Final });
            listCbEdition.Add(new ComboBoxItem { Tag = EnumEditionSaisiesResults.EDITION_ED314_FICHES_partie_niveau, Content = Mitero.Properties.MiteroRes.Edition_ED314_Fiches_parties_niveau });
            listCbEdition.Add(new ComboBoxItem { Tag = EnumEditionSaisiesResults.EDITION_FICHES_CHAMBRE_APPEL, Content = Mitero.Properties.MiteroRes.Edition_ED313_Fiches_parties_chambre_appel });
            CbSelectEdition.ItemsSource = listCbEdition;

            // A4 is kept in a variable so that it can be selected as the default page format.
            ComboBoxItem cbiA4 = new ComboBoxItem { Tag = EnumPageFormat.A4, Content = "A4: 4 parties/page" };
            List<ComboBoxItem> listFormat = new List<ComboBoxItem>();
            listFormat.Add(cbiA4);
            listFormat.Add(new ComboBoxItem { Tag = EnumPageFormat.A5H, Content = "A5H: 2 parties/page" });
            listFormat.Add(new ComboBoxItem { Tag = EnumPageFormat.A6, Content = "A6: 1 partie/page" });
            ComboSelectOutput.ItemsSource = listFormat;
            ComboSelectOutput.SelectedItem = cbiA4;
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            // validation du nr de copies saisi par l'utilisateur
            if (int.TryParse(TxbNbCopie.Text, out int nbCopies) is false || nbCopies <= 0)
            {
                // Invalid copy counts, such as 0, -2 or empty text, stop here before any export
                // object is built.
                MessageBox.Show(MiteroRes.PDF_Nb_Copie_Invalide, MiteroRes.Export_Label, System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (CbSelectEdition.SelectedItem == null)
            {
                MessageBox.Show(MiteroRes.niveau_Result_Aucune_Selection_Edition, MiteroRes.Export_Label, System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The Tag holds one of the enum values set in FillComponent.
            EnumEditionSaisiesResults edition = (EnumEditionSaisiesResults)(CbSelectEdition.SelectedItem as ComboBoxItem).Tag;
            // selection des parties a imprimer : toutes par defaut, chacune
            // pouvant etre decochee dans le panel de selection.
            List<tableaupartieBean> partiesAImprimer = GetPartiesAImprimer();
            // Reached when every selected game is unticked, or when the absent filter leaves no
            // game at all.
            if (partiesAImprimer.Count == 0)
            {
                MessageBox.Show("Aucune fiche de partie à imprimer : cochez au moins une partie.", MiteroRes.Export_Label, System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // initialisé à null pour le cas des éditions hors partie (ED308)
            IFileExport iSaveFile = null;
            // The preview button is shown only for the two PDF editions, so the Excel edition has
            // no case here.
            switch (edition)
            {
                case EnumEditionSaisiesResults.EDITION_ED314_FICHES_partie_niveau:
                    // One entry keyed by the level label, holding exactly the games chosen for
                    // printing.
                    Dictionary<string, IEnumerable<tableaupartieBean>> dictionary = new Dictionary<string, IEnumerable<tableaupartieBean>>();
                    dictionary.Add(currentniveau.Lbniveau, partiesAImprimer);

                    // The number of rounds per table comes from the division of the table's round.
                    iSaveFile = new PDFFichePartie(dbContext, dictionary, tableau, tour.division.DIV_NB_MANCHE_TAB, false)
                    {
                        NbCopies = nbCopies,
                        OrdreDecoupe = UITools.IsOrdreFichesDecoupe,
                        // format de page (A4, A5H ou A6) choisi dans la liste
                        PdfPageSize = (EnumPageFormat)(ComboSelectOutput.SelectedValue as ComboBoxItem).Tag
                    };
                    // Page size and cut order apply only to this edition; the chamber-of-appeal
                    // edition below gets neither.
                    break;
                case EnumEditionSaisiesResults.EDITION_FICHES_CHAMBRE_APPEL:
                    Dictionary<string, IEnumerable<tableaupartieBean>> dictionaryChAp = new Dictionary<string, IEnumerable<tableaupartieBean>>();
                    dictionaryChAp.Add(currentniveau.Lbniveau, partiesAImprimer);

                    // Its format combo is hidden, so the exporter receives only the games, the
                    // table and the copy count.
                    iSaveFile = new PDFFichePartieChambreAppel(dbContext, dictionaryChAp, tableau)
                    {
                        NbCopies = nbCopies
                    };
                    break;
            }
            // One call both generates the file and shows it for whichever exporter the switch
            // built.
            UITools.ExportAndShow(iSaveFile);

        }

        /// <summary>
        /// Recherche dans le repertoire des modeles le premier fichier Excel
        /// dont le nom contient le libelle du tableau de reference.
        /// </summary>
        private void SetModelInAutoMode()
        {
            if (tableau != null)
            {
                // The table's reference label is matched as an ordinal, case-sensitive substring
                // of each full file path.
                string modelPartFacoritative = tableau.tableau_ref.TABREF_LB;
                // The Modèles folder is looked up next to the running assembly and only .xlsx
                // files are listed; GetFiles throws if the folder does not exist.
                string[] arrayModelFile = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ".\\Modèles"), "*.xlsx");
                string modelNameFound = arrayModelFile.FirstOrDefault(m => m.Contains(modelPartFacoritative));
                // With no match, the path box keeps whatever text it already had.
                if (modelNameFound != null)
                    TxtBoxParcourir.Text = modelNameFound;
            }
        }

        private void CbSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch ((EnumEditionSaisiesResults)(CbSelectEdition.SelectedItem as ComboBoxItem).Tag)
            {
                // choix du modèle
                case EnumEditionSaisiesResults.EDITION_ED308_tableau_FINAL_EXPORT:
                    // Excel edition: the user picks a template, by hand or automatically, and
                    // exports with BtnExporter instead of previewing.
                    TbkMessage.Text = MiteroRes.Choisir_Template;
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
                // Sheets by level: copies, page format and the absent filter are offered, and
                // output goes through the preview button.
                case EnumEditionSaisiesResults.EDITION_ED314_FICHES_partie_niveau:
                    TbkMessage.Text = MiteroRes.Impression_Par_niveau + currentniveau.Lbniveau;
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
                // Same as the level sheets, except that the page format is hidden because this
                // exporter takes no page size.
                case EnumEditionSaisiesResults.EDITION_FICHES_CHAMBRE_APPEL:
                    TbkMessage.Text = MiteroRes.Impression_Par_niveau + currentniveau.Lbniveau;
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
                // Every enum value has a case, so this branch does nothing.
                default:
                    break;
            }
        }

        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling the dialog leaves the name empty, which clears any path chosen before.
            string filename = "";
            OpenFileDialog dlg = new OpenFileDialog();
            // The dialog also accepts .xlsm, whereas the automatic search lists only .xlsx files.
            dlg.Filter = "Tous les fichiers Excel (*.xlsx;*.xlsm) |*.xlsx;*.xlsm";
            dlg.AddExtension = true;

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                filename = dlg.FileName;
            }
            TxtBoxParcourir.Text = filename;
        }

        private void BtnExporter_Click(object sender, RoutedEventArgs e)
        {
            // A blank path stops the export before any database work.
            if (string.IsNullOrWhiteSpace(TxtBoxParcourir.Text))
            {
                MessageBox.Show(MiteroRes.error_file_path, MiteroRes.MessageBox_Title, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Loads the games of every level again from the database, so the absent filter and the
            // game selection play no part in this export.
            WorkDone<IEnumerable<tableaupartieBean>> result = divisionService.GetAlltableaupartieBeanOfAllniveauBean(dbContext, ListniveauBean);

            // The corporate flag is converted to a boolean here and passed to the Excel export.
            bool blCorpo = Convert.ToBoolean(tour.division.DIV_BL_CORPO);
            // If loading fails, nothing is exported and no message is shown.
            if (result.IsOk)
                UITools.ExportExcel2(result.Data, TxtBoxParcourir.Text, tour, Global.ed308, false, blCorpo);
        }

        private void ChkChoixAuto_CheckChanged(object sender, RoutedEventArgs e)
        {
            // In automatic mode the path comes from the search, so browsing is disabled;
            // unchecking clears the path and re-enables browsing.
            if (ChkChoixAuto.IsChecked == true)
            {
                SetModelInAutoMode();
                // The browse button may not exist yet if this fires while the window is being
                // built.
                if (BtnParcourir != null)
                    BtnParcourir.IsEnabled = false;
            }
            else
            {
                TxtBoxParcourir.Text = "";
                if (BtnParcourir != null)
                    BtnParcourir.IsEnabled = true;
            }
        }
    }
}
