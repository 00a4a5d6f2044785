/*
 * Lets the user choose one of two editions and an event, then the filters that edition needs, and
 * produces the result. Opened creates a fresh parameter object, fills the edition and event lists,
 * hides every dependent field and then makes the parameter the data context. The selection
 * handlers all read that shared parameter and cascade: the edition and event choices decide which
 * fields show, a division loads its rounds, and a round loads its groups. The preview button
 * checks the inputs and then either builds a PDFListePartiesJoueur export and shows it, or writes
 * the event's inscriptions to the .xlsx path picked with the browse button.
 */
using Mitero.Properties;
using Mitero.UI;
using QuadaVan.Commons;
using QuadaVan.Commons.Tools.Configuration;
using QuadaVan.Exchange;
using QuadaVan.Exchange.Export;
using QuadaVan.Exchange.Export.PDF2;
using QuadaVan.Exchange.Export.Xls;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constant = QuadaVan.Commons.Constant;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;


namespace Mitero.Gestiondivision.Edition
{
    /// <summary>
    /// Logique d'interaction pour PopupPrintdivision.xaml
    /// </summary>
    public partial class PopupPrintdivision : Window
    {
        /// <summary>
        /// The db context
        /// </summary>
        private miteroEntities dbContext;

        /// <summary>
        /// Classe paramètre de la page
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        private PopupPrintdivisionParameter Parameter { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupPrintdivision"/> class.
        /// </summary>
        public PopupPrintdivision(miteroEntities pDbContext)
        {
            InitializeComponent();
            // Every divisionService call in this dialog uses this context.
            this.dbContext = pDbContext;
        }

        /// <summary>
        /// Openeds this instance.
        /// </summary>
        public void Opened()
        {
            // A new object on each call, so reopening starts with no edition, event, division,
            // round, group or licence chosen; the selection handlers read Parameter, so Opened
            // must run before they fire.
            Parameter = new PopupPrintdivisionParameter();
            FillComponent();
            ManageContent();
            this.DataContext = Parameter;
        }

        /// <summary>
        /// Gerer les champs
        /// </summary>
        public void ManageContent()
        {
            // Resets the form so only the edition choice is usable: the event, division, round,
            // group and licence fields and their labels stay hidden until a selection shows them
            // again.
            this.CbSelectepreuve.Visibility = Visibility.Hidden;
            this.LblSelectepreuve.Visibility = Visibility.Hidden;
            this.CbSelectdivision.Visibility = Visibility.Hidden;
            this.LblSelectdivision.Visibility = Visibility.Hidden;
            this.CbSelecttour.Visibility = Visibility.Hidden;
            this.LblSelecttour.Visibility = Visibility.Hidden;
            this.CbSelectGroup.Visibility = Visibility.Hidden;
            this.LblSelectGroup.Visibility = Visibility.Hidden;
            this.TxbNmLicence.Visibility = Visibility.Hidden;
            this.LblNmLicence.Visibility = Visibility.Hidden;

            // The browse controls for the Excel target are shown again only by Changeepreuve, when
            // the edition is not ED_116.
            LblParcourir.Visibility = Visibility.Hidden;
            TxtParcourir.Visibility = Visibility.Hidden;
            BtnParcourir.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Remplirs les combobox
        /// </summary>
        public void FillComponent()
        {
            List<ComboBoxItem> listeED = new List<ComboBoxItem>();

            // Each item carries its edition as Tag and a resource string as text; ED_309 and
            // ED_116 are the two editions the preview button handles.
            listeED.Add(new ComboBoxItem { Tag = EnumPopupPrintdivision.ED_309_LISTES_DES_INSCRITS_D_UNE_epreuve, Content = global::Mitero.Properties.MiteroRes.Edition_ED_309_Listes_Des_Inscrits_D_Une_epreuve });
            listeED.Add(new ComboBoxItem { Tag = EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie, Content = global::Mitero.Properties.MiteroRes.Edition_ED_116_Listes_Des_parties_D_Un_Licencié });

            this.CbSelectEdition.ItemsSource = listeED;

            // On a failed result the event list gets no items, so no event can be chosen.
            var listeepreuve = divisionService.GetAllepreuveBean(dbContext);

            if (listeepreuve.IsOk)
            {
                List<ComboBoxItem> listeepreuveCbItem = new List<ComboBoxItem>();

                // The bean itself goes into Tag, so the selection keeps the whole event, including
                // the epreuveFlag read later.
                listeepreuveCbItem.AddRange(listeepreuve.Data.Select(eprv => new ComboBoxItem { Tag = eprv, Content = eprv.epreuveLibelle }));

                this.CbSelectepreuve.ItemsSource = listeepreuveCbItem;
            }
        }

        private void CbSelectEdition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Switching edition shows the event choice and hides every edition-dependent field, so
            // fields from the previous edition do not linger.
            CbSelectepreuve.Visibility = Visibility.Visible;
            LblSelectepreuve.Visibility = Visibility.Visible;
            this.CbSelectdivision.Visibility = Visibility.Hidden;
            this.LblSelectdivision.Visibility = Visibility.Hidden;
            this.CbSelecttour.Visibility = Visibility.Hidden;
            this.LblSelecttour.Visibility = Visibility.Hidden;
            this.CbSelectGroup.Visibility = Visibility.Hidden;
            this.LblSelectGroup.Visibility = Visibility.Hidden;
            this.TxbNmLicence.Visibility = Visibility.Hidden;
            this.LblNmLicence.Visibility = Visibility.Hidden;

            // With an event already chosen, Changeepreuve reapplies the fields for the new
            // edition; without one, they wait for the event selection.
            if (Parameter.epreuve != null)
            {
                Changeepreuve();
            }
        }

        /// <summary>
        /// Sets which filter fields show for the current edition and event and, for ED_116, reloads
        /// that event's divisions; both the edition and the event handlers call it.
        /// </summary>
        private void Changeepreuve()
        {
            if (Parameter.TypeEdition == EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie)
            {
                // Events flagged FG_epreuve_CRITERIUM are filtered by group, so round and group
                // are shown too; for other events the division is the filter and only division and
                // licence show.
                if (Parameter.epreuve.epreuveFlag == Constant.FG_epreuve_CRITERIUM)
                {
                    this.CbSelectdivision.Visibility = Visibility.Visible;
                    this.LblSelectdivision.Visibility = Visibility.Visible;
                    this.CbSelecttour.Visibility = Visibility.Visible;
                    this.LblSelecttour.Visibility = Visibility.Visible;
                    this.CbSelectGroup.Visibility = Visibility.Visible;
                    this.LblSelectGroup.Visibility = Visibility.Visible;
                    this.TxbNmLicence.Visibility = Visibility.Visible;
                    this.LblNmLicence.Visibility = Visibility.Visible;
                }
                else
                {
                    this.CbSelectdivision.Visibility = Visibility.Visible;
                    this.LblSelectdivision.Visibility = Visibility.Visible;
                    this.CbSelecttour.Visibility = Visibility.Hidden;
                    this.LblSelecttour.Visibility = Visibility.Hidden;
                    this.CbSelectGroup.Visibility = Visibility.Hidden;
                    this.LblSelectGroup.Visibility = Visibility.Hidden;
                    this.TxbNmLicence.Visibility = Visibility.Visible;
                    this.LblNmLicence.Visibility = Visibility.Visible;
                }

                // Rebuilt for the event each time; if the call fails, the previous division list
                // stays in place.
                var listedivision = divisionService.SearchdivisionBean(dbContext, Parameter.epreuve);

                if (listedivision.IsOk)
                {
                    List<ComboBoxItem> listedivisionCbItem = new List<ComboBoxItem>();

                    listedivisionCbItem.AddRange(listedivision.Data.Select(div => new ComboBoxItem { Tag = div, Content = div.divisionLibelle }));

                    CbSelectdivision.ItemsSource = listedivisionCbItem;
                }

                // ED_116 produces a PDF and needs no target file, so the browse controls are
                // hidden; any other edition, including none chosen, shows them.
                LblParcourir.Visibility = Visibility.Hidden;
                TxtParcourir.Visibility = Visibility.Hidden;
                BtnParcourir.Visibility = Visibility.Hidden;
            }
            else
            {
                LblParcourir.Visibility = Visibility.Visible;
                TxtParcourir.Visibility = Visibility.Visible;
                BtnParcourir.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the CbSelectepreuve control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void CbSelectepreuve_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Changeepreuve();
        }

        private void CbSelectdivision_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Starts empty and is assigned even when no division is set or the call fails, which
            // clears the rounds of a previously chosen division.
            List<ComboBoxItem> listTourCbItem = new List<ComboBoxItem>();

            if (Parameter.division != null)
            {
                var listDetails = divisionService.GettoursByIddivision(dbContext, Parameter.division.ID);

                if (listDetails.IsOk)
                {
                    // Tag holds the round ID rather than a bean; the group handler reads
                    // Parameter.tourId as a long.
                    listTourCbItem.AddRange(listDetails.Data.Select(tour => new ComboBoxItem { Tag = tour.Idtour, Content = tour.tour }));
                }
            }

            CbSelecttour.ItemsSource = listTourCbItem;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the CbSelecttour control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void CbSelecttour_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same pattern as the rounds: empty when no round is chosen or the call fails, so
            // stale groups are cleared.
            List<ComboBoxItem> listGroup = new List<ComboBoxItem>();

            if (Parameter.tourId != null)
            {
                var listDetails = divisionService.GetGroupesByIdtour(dbContext, Parameter.tourId.Value);

                if (listDetails.IsOk)
                {
                    // Groups are divisionBean objects; for criterium events the chosen group, not
                    // the division, is what the PDF receives.
                    listGroup.AddRange(listDetails.Data.Select(group => new ComboBoxItem { Tag = group, Content = group.LibGroupedivision }));
                }
            }

            CbSelectGroup.ItemsSource = listGroup;
        }

        private void BtnApercu_Click(object sender, RoutedEventArgs e)
        {
            IFileExport fichier = null;

            // With no target path and an edition other than ED_116, including no edition at all,
            // the click does nothing; ED_116 needs no path.
            if (string.IsNullOrEmpty(TxtParcourir.Text) && Parameter.TypeEdition != EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie)
            {
            }
            else
            {
                if (Parameter.TypeEdition == EnumPopupPrintdivision.ED_116_LISTES_DES_partieS_D_UN_licencie)
                {
                    // Checks run in order: licence number first, then, for criterium events only,
                    // a selected group; the first failure shows its message and nothing is
                    // produced.
                    if (string.IsNullOrEmpty(Parameter.NumLicence))
                    {
                        MessageBox.Show(Mitero.Properties.MiteroRes.Error_Nm_Licence_Empty, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                        if (CbSelectGroup.SelectedItem == null && Parameter.epreuve.epreuveFlag == Constant.FG_epreuve_CRITERIUM)
                    {
                        MessageBox.Show(Mitero.Properties.MiteroRes.Error_Group_Selected, Mitero.Properties.MiteroRes.MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // Example: a criterium event with group G chosen gives {G, licence}; any
                        // other event gives {chosen division, licence}.
                        var divisionparam = Parameter.epreuve.epreuveFlag == Constant.FG_epreuve_CRITERIUM ? Parameter.Group : Parameter.division;
                        // The export takes its inputs as an object array in this order, with the
                        // copy count fixed at one.
                        fichier = new PDFListePartiesJoueur(dbContext, new object[] { divisionparam, Parameter.NumLicence }) { NbCopies = 1 };

                        if (fichier != null)
                        {
                            UITools.ExportAndShow(fichier);
                        }
                    }
                }
                else if (Parameter.TypeEdition == EnumPopupPrintdivision.ED_309_LISTES_DES_INSCRITS_D_UNE_epreuve)
                {
                    var listInscriptions = divisionService.GetAllinscriptionOfepreuve(dbContext, Parameter.epreuve.ID);
                    Dictionary<long, bool> dicoIsCorpo = new Dictionary<long, bool>();

                    // Maps each inscription ID to its division's DIV_BL_CORPO flag for
                    // ExportExcel2; IDs must be distinct, since Dictionary.Add throws on a
                    // repeated key.
                    foreach (var item in listInscriptions.Data.ToList())
                    {
                        // The flag is reached through the inscription's round to its division,
                        // costing one extra service lookup per inscription.
                        var isCorpo = System.Convert.ToBoolean(divisionService.GetinscriptionById(this.dbContext, item.ID).Data.tour.division.DIV_BL_CORPO);

                        if (isCorpo)
                        {
                            dicoIsCorpo.Add(item.ID, true);
                        }
                        else
                        {
                            dicoIsCorpo.Add(item.ID, false);
                        }
                    }

                    // The flag given to the export object comes only from the first inscription's
                    // division; it is false when the event has no inscriptions.
                    var firstInscription = listInscriptions.Data.FirstOrDefault();
                    var firstIsCorpo = firstInscription != null && System.Convert.ToBoolean(divisionService.GetdivisionById(this.dbContext, firstInscription.divisionBean.ID).Data.DIV_BL_CORPO);

                    fichier = new ExportXlsListeInscritsepreuve(listInscriptions.Data, firstIsCorpo);

                    if (fichier != null && TxtParcourir.Text != "" && TxtParcourir.Text != null)
                    {
                        // The workbook goes to the path chosen with the browse button, with
                        // dicoIsCorpo supplying the flag for each inscription.
                        UITools.ExportExcel2(listInscriptions.Data, TxtParcourir.Text, null, "ed309", false, false, dicoIsCorpo);
                    }
                }
            }
        }

        #region parcourir

        /// <summary>
        /// Picks the .xlsx target used by the ED_309 export, using a WinForms dialog from inside
        /// this WPF window; with default settings it only accepts a file that already exists.
        /// </summary>
        private void BtnParcourir_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "Tous les fichiers Excel (*.xlsx) |*.xlsx";
            dialog.AddExtension = true;
            System.Windows.Forms.DialogResult resultat = dialog.ShowDialog();

            // DialogResult.OK turns into the string "OK"; on cancel the previous path in
            // TxtParcourir is kept.
            if (resultat.ToString().Equals("OK"))
            {
                TxtParcourir.Text = dialog.FileName;
            }
        }

        #endregion

        /// <summary>
        /// Classe paramètre de la page
        /// </summary>
        internal class PopupPrintdivisionParameter
        {
            /// <summary>
            /// Gets or sets the type edition.
            /// </summary>
            /// <value>
            /// The type edition.
            /// </value>
            public EnumPopupPrintdivision? TypeEdition { get; set; }

            /// <summary>
            /// Gets or sets the epreuve.
            /// </summary>
            /// <value>
            /// The épreuve.
            /// </value>
            public epreuveBean epreuve { get; set; }

            /// <summary>
            /// Gets or sets the div.
            /// </summary>
            /// <value>
            /// The division.
            /// </value>
            public divisionBean division { get; set; }

            /// <summary>
            /// Gets or sets the tour.
            /// </summary>
            /// <value>
            /// The tour.
            /// </value>
            public long? tourId { get; set; }

            /// <summary>
            /// Gets or sets the division group.
            /// </summary>
            /// <value>
            /// The division group.
            /// </value>
            public divisionBean Group { get; set; }

            /// <summary>
            /// Gets or sets the nm licence.
            /// </summary>
            /// <value>
            /// The nm licence.
            /// </value>
            public string NumLicence { get; set; }
        }
    }
}
