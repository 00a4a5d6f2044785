/*
 * Lays out printable match score sheets with iText, a fixed number per page for the chosen page
 * format. Sheets come either as a dictionary of groups, each with its matches, that share one
 * tableau and one number of games, or as a ready-ordered list in which each sheet carries its own
 * tableau, label and game count. CreateBody turns either input into one list, can reorder it for
 * cutting, and copies each sheet's tableau, tour and game count into fields before calling
 * AddCellPartie, which reads those fields to build one sheet. When automatic referees are
 * requested, GetNomPrenomArbitre finds the refereeing player through a plan read from a JSON file
 * by the constructor, and GetScoreValue turns each stored game score into the two numbers printed
 * on the sheet.
 */
using iText.Kernel.Colors;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Kernel.Pdf;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using QuadaVan.Models;
using System;
using QuadaVan.Properties;
using iText.Layout.Borders;
using iText.Kernel.Font;
using iText.IO.Font.Constants;
using QuadaVan.Commons;
using System.Reflection;
using System.IO;
using Newtonsoft.Json;

namespace QuadaVan.Exchange.Export.PDF2
{
    /// <summary>
    /// Score-sheet export whose base data is a dictionary from a group or level label to the
    /// matches printed under that label.
    /// </summary>
    public class PDFFichePartie : PDFGenericNew<Dictionary<string, IEnumerable<QuadaVan.Models.Bean.tableaupartieBean>>>
    {
        // Info gestion arbitrage
        private tour tour;
        /// <summary>
        /// The tableau, its tour and _nbManchesPartie describe the sheet being drawn; CreateBody
        /// overwrites all three for each sheet, so AddCellPartie must only run after they have been
        /// set.
        /// </summary>
        private tableau tableau;
        /// <summary>
        /// Number of games shown as open columns on the sheet; columns past this value, up to 7,
        /// are greyed.
        /// </summary>
        private int _nbManchesPartie;
        /// <summary>
        /// When true, AddCellPartie writes the referee name found by GetNomPrenomArbitre into the
        /// referee box; otherwise the box stays blank.
        /// </summary>
        private bool _bSetAutoArbitre = false;
        /// <summary>
        /// Referee plan: key is the grid code of a poule's encounters (GRIL_LB_RENC), value maps a
        /// match label to the poule rank of the player who referees it. Starts empty, so every
        /// lookup misses when no plan file exists.
        /// </summary>
        private Dictionary<string, pouleArbitrage> planArbitrage;
        /// <summary>
        /// Sheets of the print by time slot, in print order; null for the dictionary form.
        /// </summary>
        private List<FicheOrdonnee> fichesOrdonnees;

        /// <summary>
        /// Cutting order: the sheets are laid out so that, once the printed pages are stacked and
        /// cut, each pile of sheets is in order (page p holds sheets p, p + n, p + 2n... for n
        /// pages). When false, the pages are filled in reading order.
        /// </summary>
        public bool OrdreDecoupe { get; set; }

        /// <summary>
        /// Dictionary form: every match in pDicData uses ptableau, its tour and nbManchesPartie.
        /// The referee plan is loaded here, once per export.
        /// </summary>
        public PDFFichePartie(miteroEntities pDbContext, Dictionary<string, IEnumerable<QuadaVan.Models.Bean.tableaupartieBean>> pDicData, tableau ptableau, int nbManchesPartie, bool bSetAutoArbitre = false) : base(pDbContext, Resources.PDF_Fiche_parties, pDicData)
        {
            // Saoivegarde generique
            this.tableau = ptableau;
            this.tour = ptableau?.tour;
            this._bSetAutoArbitre = bSetAutoArbitre;
            this._nbManchesPartie = nbManchesPartie;
            this.planArbitrage = new Dictionary<string, pouleArbitrage>();

            // Recuperation des informations de plan d'arbitrag dans un fichier json
            var directory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The plan file is looked for next to the running assembly, not in the working
            // directory.
            var path = System.IO.Path.Combine(directory, "plan_arbitrage.json");
            var fileExists = File.Exists(path);

            // Without the file the empty dictionary set above is kept and no referee name is ever
            // printed.
            if (fileExists)
            {
                var content = File.ReadAllText(path);
                // The whole file must be a JSON object whose keys are grid codes and whose values
                // have a Data object of match label to rank.
                planArbitrage = JsonConvert.DeserializeObject<Dictionary<string, pouleArbitrage>>(content);
            }
        }

        /// <summary>
        /// Print by time slot: each sheet carries its own tableau, label and number of games.
        /// </summary>
        public PDFFichePartie(miteroEntities pDbContext, List<FicheOrdonnee> pFiches, bool bSetAutoArbitre) : this(pDbContext, new Dictionary<string, IEnumerable<QuadaVan.Models.Bean.tableaupartieBean>>(), null, 0, bSetAutoArbitre)
        {
            // CreateBody checks this list first, so the empty dictionary, null tableau and zero
            // game count passed to the other constructor are never used for drawing.
            this.fichesOrdonnees = pFiches;
        }

        /// <summary>
        /// One sheet to print: the match, its tableau (with its tour, division and epreuve loaded),
        /// the group or level label shown on the sheet and the number of games to play.
        /// </summary>
        public class FicheOrdonnee
        {
            public tableau Tableau { get; set; }
            public string Libelle { get; set; }
            public int NbManches { get; set; }
            public QuadaVan.Models.Bean.tableaupartieBean Partie { get; set; }
        }

        /// <summary>
        /// Returns null: no header cell is produced for these sheets.
        /// </summary>
        protected override Cell GetHeader()
        {
            Cell header = null;

            return header;
        }

        /// <summary>
        /// Returns null: no footer cell is produced either, so each page holds only the sheet grid.
        /// </summary>
        protected override Cell GetFooter(PdfDocument pdfDocument, PdfPage pdfPage)
        {
            Cell footer = null;
            return footer;
        }

        /// <summary>
        /// Builds the whole document: one outer table per page whose cells are sheets, with a page
        /// break each time the per-page count is used up.
        /// </summary>
        protected override void CreateBody()
        {
            var lastTableHeightExtended = 0f;
            // Two columns side by side by default; the A6 case below keeps only one.
            var rowWidths = new float[] { (float)mmToPoint(105.0f), (float)mmToPoint(105.0f) };
            int nbItemByPageInit = 0;
            // Adaptation de la page au format souhait
            switch (this.PdfPageSize)
            {
                // A5H: two sheets per page, one per column, and each spacer band above and below a
                // sheet is 1 point shorter.
                case EnumPageFormat.A5H:
                    nbItemByPageInit = 2;
                    lastTableHeightExtended = 1f;   // Hauteur du Header receptacle text en plus
                    break;
                // A6: a single sheet per page in one column, with the same 1 point shorter spacer
                // bands.
                case EnumPageFormat.A6:
                    nbItemByPageInit = 1;
                    rowWidths = new float[] { (float)mmToPoint(105.0f) };
                    lastTableHeightExtended = 1f;   // Hauteur du Header receptacle text en plus
                    break;
                // A4 and any other format: four sheets per page, which the two-column table lays
                // out as two rows of two.
                case EnumPageFormat.A4:
                default:
                    nbItemByPageInit = 4;
                    break;
            }

            // Places still free on the current page; it is reset to nbItemByPageInit at every page
            // break.
            var nbItemByPage = nbItemByPageInit;
            int nbItemDisplayed = 0;

            // Zero margins on every side so the sheet grid can use the full page width.
            CurrentDocument.SetFontSize(10f);
            CurrentDocument.SetMargins(mmToPoint(0f), mmToPoint(0f), mmToPoint(0f), mmToPoint(0f));

            // Current page's grid; sheets are added to it in order and it fills left to right,
            // then top to bottom.
            var tableFormulaire = new Table(rowWidths)
                .SetMargin(0f)
                .SetPadding(0f);

            // The dictionary form gives the sheets group by group; empty groups add none.
            var fiches = fichesOrdonnees ?? Data.SelectMany(kv => kv.Value.Select(partie => new FicheOrdonnee { Tableau = tableau, Libelle = kv.Key, NbManches = _nbManchesPartie, Partie = partie })).ToList();
            // Cutting order is only applied when there is at least one sheet; with an empty list
            // nothing is reordered and a single empty grid is added at the end.
            if (OrdreDecoupe && fiches.Count > 0)
            {
                // Place s of page p holds sheet s * nbPages + p, so that each pile of cut places
                // reads in order. Places past the last sheet stay empty (null), at the end of
                // their page.
                int nbPages = (fiches.Count + nbItemByPageInit - 1) / nbItemByPageInit;
                // Example with 5 sheets and 4 places per page: nbPages is (5 + 3) / 4 = 2, places
                // 0 to 7 map to indexes 0, 2, 4, 6, 1, 3, 5, 7, and indexes 5 to 7 are past the
                // end, so page 1 holds sheets 0, 2, 4 and one empty place, and page 2 holds sheets
                // 1, 3 and two empty places.
                fiches = Enumerable.Range(0, nbPages * nbItemByPageInit)
                    .Select(place => (place % nbItemByPageInit) * nbPages + place / nbItemByPageInit)
                    .Select(index => index < fiches.Count ? fiches[index] : null).ToList();
            }

            // Parcour de chaque fiche pour afficher la liste des parties a jouer
            foreach (var fiche in fiches)
            {
                // An empty place of the cutting order only uses up its place on the page.
                if (fiche == null)
                {
                    // Counting the empty place keeps the page count in step with the reordered
                    // list, so the next real sheet falls on the page the mapping above chose for
                    // it; trailing empty places add nothing to the document.
                    nbItemByPage--;
                    continue;
                }
                // The fields are set from the sheet before it is drawn because AddCellPartie reads
                // tableau, tour and _nbManchesPartie rather than taking them as arguments.
                var item = fiche.Partie;
                this.tableau = fiche.Tableau;
                this.tour = fiche.Tableau.tour;
                this._nbManchesPartie = fiche.NbManches;

                // For a criterium epreuve the title is prefixed with the group word and the
                // tableau's group number, e.g. a label "A" on group 3 gives the group word, then
                // "3 - A"; other epreuves print the label alone.
                var titreEntity = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM ? $"{Properties.Resources.Groupe} {tableau.TAB_NB_GROUPE} - {fiche.Libelle}" : fiche.Libelle;

                {
                    // The previous page is only flushed when a new sheet needs room, so no blank
                    // page is ever added after the last sheet.
                    if (nbItemByPage <= 0)
                    {
                        CurrentDocument.Add(tableFormulaire);
                        CurrentDocument.Add(new AreaBreak(AreaBreakType.NEXT_PAGE));
                        tableFormulaire = new Table(rowWidths)
                            .SetMargin(0f)
                            .SetPadding(0f);
                        nbItemByPage = nbItemByPageInit;
                    }

                    // Each sheet is framed by a three-column table: a spacer column, the sheet
                    // itself, a spacer column, with spacer bands above and below shortened by
                    // lastTableHeightExtended.
                    nbItemDisplayed++;
                    nbItemByPage--;

                    // Definition du cadre d'une partie
                    var tablePartie = new Table(new float[] { (float)mmToPoint(8.0f), (float)mmToPoint(89.0f), (float)mmToPoint(8.0f) });          // Tableau unique dans la page

                    // Baseline display
                    tablePartie.AddCell(new Cell(1, 3).SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight((float)mmToPoint(8.0f) - lastTableHeightExtended));

                    // Spiddle header and index
                    tablePartie.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight((float)mmToPoint(132f)));

                    // Table display for one line of score sheet
                    tablePartie.AddCell(AddCellPartie(item, titreEntity));

                    // Spiddle footer and index
                    tablePartie.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight((float)mmToPoint(132f)));

                    // Baseline display
                    tablePartie.AddCell(new Cell(1, 3).SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight((float)mmToPoint(8.0f) - lastTableHeightExtended));

                    // Ajout du cadre de partie dans la page
                    tableFormulaire.AddCell(new Cell().Add(tablePartie).SetPadding(0f).SetBorder(new SolidBorder(ColorConstants.LIGHT_GRAY, 0.5f)));
                }
            }

            // Adds the last, possibly partly filled, page grid; it is added even when there were
            // no sheets at all.
            CurrentDocument.Add(tableFormulaire);
        }

        /// <summary>
        /// Draws one sheet into a single cell: title block, referee/table/time header, players
        /// beside the game grid, then cards, signature and return notice. The label in libNiveau is
        /// shown as the third title line.
        /// </summary>
        private Cell AddCellPartie(QuadaVan.Models.Bean.tableaupartieBean tableaupartieBean, string libNiveau)
        {
            // Constitution des data d'une partie
            var CouleurPoule = tableau.pot_tableau.FirstOrDefault()?.POTTAB_CODE_COULEUR;
            // The group title band stays white unless the tableau's first pot has a colour code.
            var bgColor = ColorConstants.WHITE;     // couleur de fond du titre de poule
            if (CouleurPoule != null)
            {
                // The code is read as an HTML colour string, e.g. "#FF0000" gives pure red, then
                // converted to an iText RGB colour.
                var CouleurPouleNET = System.Drawing.ColorTranslator.FromHtml(CouleurPoule);
                var CouleurPouleiText = new DeviceRgb(CouleurPouleNET);
                bgColor = CouleurPouleiText;
            }

            // Empty text leaves the referee box blank; the plan lookup hits the database once per
            // sheet, so it only runs when automatic referees were asked for.
            var siAuto = "";
            if (_bSetAutoArbitre)
            {
                siAuto = GetNomPrenomArbitre(tableaupartieBean);
            }
            // Récup
            var nbManches = _nbManchesPartie;
            // Epreuve, division and tour labels all come through the tour field set by CreateBody
            // for this sheet.
            var epreuve = tour.division.epreuve.EPRV_LB;
            var divi = tour.division.DIV_LB;
            var phaseTou = tour.TOUR_LB;
            // Corporate divisions print the corporate club fields instead of the normal ones, for
            // both players and both partners.
            var isCorpo = Convert.ToBoolean(divisionService.GetdivisionById(DbContext, tour.DIV_ID).Data.DIV_BL_CORPO);

            // By default one player per side: bib number, full name and club straight from the
            // registration.
            var dossard = tableaupartieBean.inscription1.Dossard.ToString();
            var nom = tableaupartieBean.inscription1.NomComplet;
            var club = isCorpo ? tableaupartieBean.inscription1.clubCorpo : tableaupartieBean.inscription1.club;
            var dossardDouble = "";
            var nomDouble = "";
            var clubDouble = "";
            // In a doubles division the full name is expected as two parts around a single '/',
            // one per partner.
            if (tour.division.DIV_BL_DOUBLE == 1)
            {
                // With any other number of '/' parts the single-player values above are kept and
                // dossardDouble stays empty, which later selects the single layout.
                var d = nom.Split('/');
                if (d.Count() == 2)
                {
                    // The bib number is the text before the first '-' of each part; the name keeps
                    // the whole part. For "12 - X / 15 - Y" this gives bib "12", name "12 - X",
                    // partner bib "15", partner name "15 - Y".
                    var split = d[0].Split('-');
                    dossard = split[0].Trim();
                    nom = d[0].Trim();
                    split = d[1].Split('-');
                    dossardDouble = split[0].Trim();
                    nomDouble = d[1].Trim();
                    clubDouble = isCorpo ? tableaupartieBean.inscription1.clubDoubleCorpo : tableaupartieBean.inscription1.clubDouble;
                }
            }
            // F0 rounds the points to a whole number, e.g. 1234.6 prints as "1235 points" followed
            // by the ranking in brackets; this line only appears in the single layout.
            var inscriptionJoueur1 = $"{tableaupartieBean.inscription1.NbPoint:F0} points ({tableaupartieBean.inscription1.classement})";

            // Same derivation for the second side, read from inscription2.
            var dossard2 = tableaupartieBean.inscription2.Dossard.ToString();
            var nom2 = tableaupartieBean.inscription2.NomComplet;
            var club2 = isCorpo ? tableaupartieBean.inscription2.clubCorpo : tableaupartieBean.inscription2.club;
            var dossardDouble2 = "";
            var nomDouble2 = "";
            var clubDouble2 = "";
            // Same doubles split as above, applied to the second side's full name.
            if (tour.division.DIV_BL_DOUBLE == 1)
            {
                var d = nom2.Split('/');
                if (d.Count() == 2)
                {
                    var split = d[0].Split('-');
                    dossard2 = split[0].Trim();
                    nom2 = d[0].Trim();
                    split = d[1].Split('-');
                    dossardDouble2 = split[0].Trim();
                    nomDouble2 = d[1].Trim();
                    clubDouble2 = isCorpo ? tableaupartieBean.inscription2.clubDoubleCorpo : tableaupartieBean.inscription2.clubDouble;
                }
            }
            var inscriptionJoueur2 = $"{tableaupartieBean.inscription2.NbPoint:F0} points ({tableaupartieBean.inscription2.classement})";

            // Definition des styles elements
            var titleTitreFont = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_BOLD);
            // Bold is used for labels and bib numbers, oblique for the small service and "contre"
            // notes.
            var titleTitreFontItalic = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_OBLIQUE);

            var simpleBorderTitre = new SolidBorder(ColorConstants.GRAY, 1f);
            var simpleBorderContent = new SolidBorder(ColorConstants.GRAY, 0.5f);
            var bigRadious = new BorderRadius(2f);
            // The sheet cell is 89 wide, matching the middle column of the frame built in
            // CreateBody and the four-column and five-column tables below, whose widths also add
            // up to 89.
            Cell cellPartie = new Cell().SetWidth((float)mmToPoint(89.0f)).SetPadding(0f);

            // Definition des elements
            Table partie = new Table(1)
                .SetPadding(0f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetHorizontalAlignment(HorizontalAlignment.CENTER)
                .SetWidth(UnitValue.CreatePercentValue(100));

            // The epreuve title alone gets its font size from GetFontSizeTextFit for a width of
            // 80, with 10 as the last argument; the other two title lines use the document's 10
            // point size.
            var fontssize = GetFontSizeTextFit(epreuve, (float)mmToPoint(80), 10);
            Paragraph titreEpreuve = new Paragraph(epreuve)
                .SetFontSize(fontssize)
                .SetHeight((float)mmToPoint(5))
                .SetBorderBottom(simpleBorderTitre)
                .SetBorderLeft(simpleBorderContent)
                .SetBorderRight(simpleBorderTitre)
                .SetBorderTop(simpleBorderContent)
                .SetBorderRadius(bigRadious)
                .SetMarginBottom(1)
                .SetMarginTop(1);
            // Division and tour share one line, on the pot colour chosen above.
            Paragraph titreDivision = new Paragraph($"{divi} - {phaseTou}")
                .SetBackgroundColor(bgColor)
                .SetHeight((float)mmToPoint(5))
                .SetBorderBottom(simpleBorderTitre)
                .SetBorderLeft(simpleBorderContent)
                .SetBorderRight(simpleBorderTitre)
                .SetBorderTop(simpleBorderContent)
                .SetBorderRadius(bigRadious)
                .SetMarginBottom(1)
                .SetMarginTop(1);
            // Third title line: group or level label built by CreateBody.
            Paragraph titreNiveauPartie = new Paragraph(libNiveau)
                .SetHeight((float)mmToPoint(5))
                .SetBorderBottom(simpleBorderTitre)
                .SetBorderLeft(simpleBorderContent)
                .SetBorderRight(simpleBorderTitre)
                .SetBorderTop(simpleBorderContent)
                .SetBorderRadius(bigRadious)
                .SetMarginBottom(1)
                .SetMarginTop(1);

            // The three title lines are stacked in one padded cell of a one-column table that
            // spans the sheet width.
            partie.AddCell(new Cell()
                .SetPadding(2f)
                .Add(titreEpreuve)
                .Add(titreDivision)
                .Add(titreNiveauPartie)
                .SetTextAlignment(TextAlignment.CENTER)
            );

            // Header fiche
            Table HeaderFiche = new Table(new float[] { (float)mmToPoint(17), (float)mmToPoint(17), (float)mmToPoint(17), (float)mmToPoint(17), (float)mmToPoint(16) })
                .SetPadding(0f)
                .SetMarginTop(5)
                .SetMarginBottom(5);
            // Five columns in four rows: a thin spacer, referee label plus a three-column name box
            // plus a free cell, another spacer, then table label, table number, time label, time
            // and a short spacer cell.
            HeaderFiche.AddCell(new Cell(1, 5)
                .SetPadding(0f)
                .SetHeight((float)mmToPoint(1))
                .SetBorder(Border.NO_BORDER)
            );
            // Label cells drop their borders so only the boxes to fill in are outlined.
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetHeight((float)mmToPoint(4))
                .SetFont(titleTitreFont)
                .SetFontSize(8f)
                .SetBorder(Border.NO_BORDER)
                .Add(new Paragraph(Resources.PDF_Arbitre).SetPaddingRight(5))
            );
            // Referee box, filled with the automatic referee name or left empty for handwriting.
            HeaderFiche.AddCell(new Cell(1, 3)
                .SetPadding(0f)
                .SetHeight((float)mmToPoint(4))
                .SetWidth((float)mmToPoint(50))
                .SetFontSize(8f)
                .Add(new Paragraph(siAuto))
            );
            // Unbordered filler closes the referee row to five columns.
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetHeight((float)mmToPoint(4))
                .SetBorder(Border.NO_BORDER)
            );
            HeaderFiche.AddCell(new Cell(1, 5)
                .SetPadding(0f)
                .SetHeight((float)mmToPoint(1))
                .SetBorder(Border.NO_BORDER)
            );
            // Table row: label, then the table number, blank when the match has none.
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetHeight((float)mmToPoint(4))
                .SetFont(titleTitreFont)
                .SetFontSize(8f)
                .SetBorder(Border.NO_BORDER)
                .Add(new Paragraph(Resources.PDF_Table).SetPaddingRight(5))
            );
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetHeight((float)mmToPoint(4))
                .SetWidth((float)mmToPoint(17))
                .SetFontSize(8f)
                .Add(new Paragraph(tableaupartieBean.NbTable ?? ""))
            );
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetTextAlignment(TextAlignment.RIGHT)
                .SetHeight((float)mmToPoint(4))
                .SetFont(titleTitreFont)
                .SetFontSize(8f)
                .SetBorder(Border.NO_BORDER)
                .Add(new Paragraph(Resources.PDF_Heure).SetPaddingRight(5))
            );
            // Time in 24-hour form, e.g. 14:05; blank when the match has no time.
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetHeight((float)mmToPoint(4))
                .SetWidth((float)mmToPoint(17))
                .SetFontSize(8f)
                .Add(new Paragraph(tableaupartieBean.Heure.HasValue ? $"{tableaupartieBean.Heure:HH:mm}" : ""))
            );
            // Fifth cell of the last row, a short unbordered spacer.
            HeaderFiche.AddCell(new Cell()
                .SetPadding(0f)
                .SetHeight((float)mmToPoint(2))
                .SetBorder(Border.NO_BORDER)
            );

            // Style des cases

            Dictionary<int, Tuple<string, string>> dicDisplayScoreDB = new Dictionary<int, Tuple<string, string>>();

            // Scores for all seven games are computed even when fewer are played; columns past
            // nbManches never read them.
            for (int i = 1; i <= 7; i++)
            {
                dicDisplayScoreDB.Add(i, GetDetailedScore(tableaupartieBean, i));
            }

            // Eight columns: the first is an offset or the "T M" label, the next seven are games 1
            // to 7. Rows are title, game numbers, service note, first score row, first timeout
            // row, second score row, second timeout row.
            var TableManche = new Table(8).SetMargin(0f);

            // case vide pour décaler
            TableManche.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetWidth((float)mmToPoint(5.5f)));
            // Game title spans the seven game columns and sits after an unbordered offset cell.
            var titreManchePartie = new Paragraph(Resources.PDF_manche).SetFontSize(8f).SetHeight((float)mmToPoint(4))
                .SetBorderBottom(simpleBorderTitre)
                .SetBorderLeft(simpleBorderContent)
                .SetBorderRight(simpleBorderTitre)
                .SetBorderTop(simpleBorderContent)
                .SetBorderRadius(bigRadious);
            // Every row adds exactly 8 cells, so the table keeps its rows aligned.
            TableManche.AddCell(new Cell(1, 7)
                .SetWidth((float)mmToPoint(38.5f))
                .Add(titreManchePartie)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetFont(titleTitreFont)
                .SetPadding(0f)
                .SetBorder(Border.NO_BORDER)
            );
            TableManche.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetWidth((float)mmToPoint(5.5f)));
            // Game-number row: open columns show the game letter and number, later columns are
            // greyed, e.g. with 5 games columns 6 and 7 are grey.
            for (int i = 1; i <= 7; i++)
            {
                if (i <= nbManches)
                {
                    var isArbitrableManche = new Paragraph($"{Resources.PDF_M}{i}")
                            .SetFontSize(8f)
                            .SetHeight((float)mmToPoint(4))
                        ;
                    TableManche.AddCell(new Cell()
                        .Add(isArbitrableManche)
                        .SetTextAlignment(TextAlignment.CENTER)
                        .SetFont(titleTitreFont)
                    .SetPadding(0f));
                }
                else
                {
                    // Grey cells mark games that are not played in this match.
                    TableManche.AddCell(new Cell().SetPadding(0).SetBackgroundColor(ColorConstants.GRAY));
                }
            }
            // cas vide pour décaler
            TableManche.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetWidth((float)mmToPoint(5.5f)));
            // Service note row spans the seven game columns in small italic text.
            var premierService = new Paragraph(Resources.PDF_Premier_service_gauche_droite)
                .SetFontSize(5f)
                .SetFont(titleTitreFontItalic)
                .SetHeight((float)mmToPoint(3))
                .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                ;
            TableManche.AddCell(new Cell(1, 7)
                       .SetWidth((float)mmToPoint(38.5f))
                       .Add(premierService)
                       .SetTextAlignment(TextAlignment.CENTER)
                       .SetPadding(0f)
                   );
            TableManche.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetWidth((float)mmToPoint(5.5f)));
            // First score row, showing Item1 of each game's score pair; an unscored game leaves a
            // blank 14 high box to fill in by hand.
            for (int i = 1; i <= 7; i++)
            {
                if (i <= nbManches)
                {
                    // A null Item1 means GetScoreValue found no stored score for that game.
                    if (dicDisplayScoreDB[i].Item1 == null)
                    {
                        TableManche.AddCell(new Cell().SetPadding(0f).SetHeight((float)mmToPoint(14)));
                    }
                    else
                    {
                        TableManche.AddCell(new Cell().SetPadding(0f).Add(new Paragraph(dicDisplayScoreDB[i].Item1).SetHeight((float)mmToPoint(14)).SetTextAlignment(TextAlignment.CENTER).SetVerticalAlignment(VerticalAlignment.MIDDLE)));
                    }
                }
                else
                {
                    TableManche.AddCell(new Cell().SetPadding(0).SetBackgroundColor(ColorConstants.GRAY));
                }
            }

            // cas vide pour décaler
            TableManche.AddCell(new Cell()
                .SetBorder(Border.NO_BORDER)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetPadding(0)
                .SetWidth((float)mmToPoint(5.5f))
                .Add(new Paragraph("T\nM")
                    .SetFontSize(8f)
                    .SetFixedLeading(10f)
                    .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                )
               );
            // Light grey boxes under the first score row, labelled "T M" on the left; grey again
            // past nbManches.
            for (int i = 1; i <= 7; i++)
            {
                if (i <= nbManches)
                {
                    // Light grey, 6 high box for an open game.
                    TableManche.AddCell(new Cell().SetPadding(0f).SetHeight((float)mmToPoint(6)).SetBackgroundColor(ColorConstants.LIGHT_GRAY));
                }
                else
                {
                    TableManche.AddCell(new Cell().SetPadding(0f).SetBackgroundColor(ColorConstants.GRAY));
                }
            }

            // cas vide pour décaler
            TableManche.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetWidth((float)mmToPoint(5.5f)));
            // Second score row, showing Item2 of each pair with the same blank, score and grey
            // rules.
            for (int i = 1; i <= 7; i++)
            {
                if (i <= nbManches)
                {
                    if (dicDisplayScoreDB[i].Item2 == null)
                    {
                        TableManche.AddCell(new Cell().SetPadding(0f).SetHeight((float)mmToPoint(14)));
                    }
                    else
                    {
                        TableManche.AddCell(new Cell().SetPadding(0f).Add(new Paragraph(dicDisplayScoreDB[i].Item2).SetHeight((float)mmToPoint(14)).SetTextAlignment(TextAlignment.CENTER).SetVerticalAlignment(VerticalAlignment.MIDDLE)));
                    }
                }
                else
                {
                    TableManche.AddCell(new Cell().SetPadding(0).SetBackgroundColor(ColorConstants.GRAY));
                }
            }

            // cas vide pour décaler
            TableManche.AddCell(new Cell()
                .SetBorder(Border.NO_BORDER)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetPadding(0)
                .SetWidth((float)mmToPoint(5.5f))
                .Add(new Paragraph("T\nM")
                    .SetFontSize(8f)
                    .SetFixedLeading(10f)
                    .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                )
               );
            // Timeout row for the second side, built the same way as the first.
            for (int i = 1; i <= 7; i++)
            {
                if (i <= nbManches)
                {
                    TableManche.AddCell(new Cell().SetPadding(0f).SetHeight((float)mmToPoint(6)).SetBackgroundColor(ColorConstants.LIGHT_GRAY));
                }
                else
                {
                    TableManche.AddCell(new Cell().SetPadding(0f).SetBackgroundColor(ColorConstants.GRAY));
                }
            }


            // Tableau qui definition l'entête de la feuille
            Table ContentTable = new Table(new float[] { (float)mmToPoint(41) });
            // One column 41 wide: match label, first side, "contre" separator, second side.
            ContentTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetTextAlignment(TextAlignment.CENTER)
                .Add(new Paragraph($"{Resources.PDF_partie} {tableaupartieBean.Lbpartie}").SetFont(titleTitreFont).SetVerticalAlignment(VerticalAlignment.MIDDLE))
                .SetBorder(Border.NO_BORDER)
                );

            // Both player cells are fixed at 19 high whichever layout fills them.
            var cellFormatedName = new Cell()
                .SetHeight((float)mmToPoint(19))
                .SetPadding(0f)
                .SetBorder(Border.NO_BORDER);
            var cellFormatedName2 = new Cell()
                .SetHeight((float)mmToPoint(19))
                .SetPadding(0f)
                .SetBorder(Border.NO_BORDER);

            // Doubles layout only when the name split produced a partner bib; the points and
            // ranking line is dropped to make room for two names.
            if (tour.division.DIV_BL_DOUBLE == 1 && !string.IsNullOrWhiteSpace(dossardDouble))
            {
                // affichage 2 lignes par joueurs
                // traitement dossard
                var ParaDossardTotal = new Paragraph($"{dossard} / {dossardDouble}").SetFontSize(8f).SetFont(titleTitreFont).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(10f);
                // traitement nom/prénom
                var fontSize1 = GetFontSizeTextFit(nom, (float)mmToPoint(41f) - 2, 9);
                // Both partner names use the smaller of their two fitted sizes so the two lines
                // match.
                var fontSize2 = GetFontSizeTextFit(nomDouble, (float)mmToPoint(41f) - 2, 9);
                var ParaNomTotal = new Paragraph($"{nom}\n{nomDouble}").SetFontSize(Math.Min(fontSize1, fontSize2)).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(12f);
                // traitement club
                fontSize1 = GetFontSizeTextFit(club, (float)mmToPoint(41f) - 2, 7);
                fontSize2 = GetFontSizeTextFit(clubDouble, (float)mmToPoint(41f) - 2, 7);
                // Clubs follow the same rule, with 7 as the last argument instead of 9.
                var ParaClubTotal = new Paragraph($"{club}\n{clubDouble}").SetFontSize(Math.Min(fontSize1, fontSize2)).SetTextAlignment(TextAlignment.CENTER).SetFont(titleTitreFont).SetFixedLeading(10f);

                cellFormatedName
                    .Add(ParaDossardTotal)
                    .Add(ParaNomTotal)
                    .Add(ParaClubTotal)
                    ;
            }
            else
            {
                // Single layout: bib, name, points and ranking, then club, each on its own line.
                var ParaDossard = new Paragraph($"{dossard}").SetFontSize(8f).SetFont(titleTitreFont).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(10f);
                var fontSize = GetFontSizeTextFit(nom, (float)mmToPoint(41f) - 2, 10);
                var ParaNom = new Paragraph($"{nom}").SetFontSize(fontSize).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(12f);
                // Points and ranking use a fixed 6 point size and are not fitted.
                var ParaInfo = new Paragraph($"{inscriptionJoueur1}").SetFontSize(6f).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(10f);
                fontSize = GetFontSizeTextFit(club, (float)mmToPoint(41f) - 2, 8);
                var ParaClub = new Paragraph($"{club}").SetFontSize(fontSize).SetTextAlignment(TextAlignment.CENTER).SetFont(titleTitreFont).SetFixedLeading(10f);

                cellFormatedName
                .Add(ParaDossard)
                .Add(ParaNom)
                .Add(ParaInfo)
                .Add(ParaClub)
                ;
            }
            // Same choice for the second side, keyed on dossardDouble2.
            if (tour.division.DIV_BL_DOUBLE == 1 && !string.IsNullOrWhiteSpace(dossardDouble2))
            {
                // affichage 2 lignes par joueurs
                // traitement dossard
                var ParaDossard2Total = new Paragraph($"{dossard2} / {dossardDouble2}").SetFontSize(8f).SetFont(titleTitreFont).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(10f);
                // traitement nom/prénom
                var fontSize1 = GetFontSizeTextFit(nom2, (float)mmToPoint(41f) - 2, 9);
                var fontSize2 = GetFontSizeTextFit(nomDouble2, (float)mmToPoint(41f) - 2, 9);
                var ParaNom2Total = new Paragraph($"{nom2}\n{nomDouble2}").SetFontSize(Math.Min(fontSize1, fontSize2)).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(12f);
                // traitement club
                fontSize1 = GetFontSizeTextFit(club2, (float)mmToPoint(41f) - 2, 7);
                fontSize2 = GetFontSizeTextFit(clubDouble2, (float)mmToPoint(41f) - 2, 7);
                var ParaClub2Total = new Paragraph($"{club2}\n{clubDouble2}").SetFontSize(Math.Min(fontSize1, fontSize2)).SetTextAlignment(TextAlignment.CENTER).SetFont(titleTitreFont).SetFixedLeading(10f);

                cellFormatedName2
                    .Add(ParaDossard2Total)
                    .Add(ParaNom2Total)
                    .Add(ParaClub2Total)
                    ;
            }
            else
            {
                var ParaDossard2 = new Paragraph($"{dossard2}").SetFontSize(8f).SetFont(titleTitreFont).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(10f);
                var fontSize = GetFontSizeTextFit(nom2, (float)mmToPoint(41f) - 2, 10);
                var ParaNom2 = new Paragraph($"{nom2}").SetFontSize(fontSize).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(12f);
                var ParaInfo2 = new Paragraph($"{inscriptionJoueur2}").SetFontSize(6f).SetTextAlignment(TextAlignment.CENTER).SetFixedLeading(10f);
                fontSize = GetFontSizeTextFit(club2, (float)mmToPoint(41f) - 2, 8);
                var ParaClub2 = new Paragraph($"{club2}").SetFontSize(fontSize).SetTextAlignment(TextAlignment.CENTER).SetFont(titleTitreFont).SetFixedLeading(10f);

                cellFormatedName2
                    .Add(ParaDossard2)
                    .Add(ParaNom2)
                    .Add(ParaInfo2)
                    .Add(ParaClub2)
                    ;
            }

            // Sides appear in inscription1, inscription2 order, the same order as the two score
            // rows of the game grid.
            ContentTable.AddCell(cellFormatedName);
            // Small italic separator between the two sides.
            ContentTable.AddCell(new Cell().SetHeight((float)mmToPoint(2.5f)).Add(
                new Paragraph($"------ contre ------")
                .SetFontSize(5f)
                .SetFont(titleTitreFontItalic)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetFixedLeading(8)
                ).SetBorder(Border.NO_BORDER));
            ContentTable.AddCell(cellFormatedName2);

            // Players and game grid side by side: 2 margin, 41 players, 44 games, 2 margin, below
            // a 1 high spacer row.
            Table BasePartieTable = new Table(new float[] { (float)mmToPoint(2), (float)mmToPoint(41), (float)mmToPoint(44), (float)mmToPoint(2) })
                .SetPadding(0f)
                .SetMarginTop(5)
                .SetMarginBottom(5);
            // Spacer row spanning all four columns.
            BasePartieTable.AddCell(new Cell(1, 4).SetHeight((float)mmToPoint(1)).SetBorder(Border.NO_BORDER));
            BasePartieTable.AddCell(new Cell().SetWidth((float)mmToPoint(2)).SetHeight((float)mmToPoint(56)).SetPadding(0f).SetMargin(0f).SetBorder(Border.NO_BORDER));
            BasePartieTable.AddCell(new Cell().SetWidth((float)mmToPoint(41)).SetHeight((float)mmToPoint(56)).SetPadding(0f).SetMargin(0f).Add(ContentTable).SetBorder(Border.NO_BORDER));
            BasePartieTable.AddCell(new Cell().SetWidth((float)mmToPoint(44)).SetHeight((float)mmToPoint(56)).SetPadding(0f).SetMargin(0f).Add(TableManche).SetBorder(Border.NO_BORDER));
            BasePartieTable.AddCell(new Cell().SetWidth((float)mmToPoint(2)).SetHeight((float)mmToPoint(56)).SetPadding(0f).SetMargin(0f).SetBorder(Border.NO_BORDER));

            // Definition des positions
            Table FooterFicheTable = new Table(new float[] { (float)mmToPoint(26), (float)mmToPoint(8), (float)mmToPoint(8), (float)mmToPoint(8) }).SetPadding(0f).SetMargin(0f);
            // Cards grid: 26 wide name column then three 8 wide boxes labelled J, J+R1 and J+R2,
            // one row per side below the titles.
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(4.5f))
                .SetFont(titleTitreFont)
                .SetFontSize(8f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetPadding(0f)
                .Add(new Paragraph("CARTONS")
                    .SetFontSize(8f)
                    .SetHeight((float)mmToPoint(4))
                    .SetMargin(0f)
                    .SetBorderBottom(simpleBorderTitre)
                    .SetBorderLeft(simpleBorderContent)
                    .SetBorderRight(simpleBorderTitre)
                    .SetBorderTop(simpleBorderContent)
                    .SetBorderRadius(bigRadious)
                    )
                .SetBorder(Border.NO_BORDER));
            // Column titles for the three card boxes.
            FooterFicheTable.AddCell(new Cell()
                .SetFontSize(8f).SetFont(titleTitreFont)
                .SetHeight((float)mmToPoint(4.5f))
                .SetTextAlignment(TextAlignment.CENTER)
                .SetPadding(0)
                .Add(new Paragraph($"J").SetMargin(0)));
            FooterFicheTable.AddCell(new Cell()
                .SetFontSize(8f).SetFont(titleTitreFont)
                .SetHeight((float)mmToPoint(4.5f))
                .SetTextAlignment(TextAlignment.CENTER)
                .SetPadding(0)
                .Add(new Paragraph($"J+R1").SetMargin(0)));
            FooterFicheTable.AddCell(new Cell()
                .SetFontSize(8f).SetFont(titleTitreFont)
                .SetHeight((float)mmToPoint(4.5f))
                .SetTextAlignment(TextAlignment.CENTER)
                .SetPadding(0)
                .Add(new Paragraph($"J+R2").SetMargin(0)));

            // Font size for the first side's full name is fitted to the name column minus 4, with
            // 7 as the last argument; the raw full name is used here, even in doubles.
            var fontConsoArbitre = GetFontSizeTextFit(tableaupartieBean.inscription1.NomComplet, (float)mmToPoint(26) - 4, 7);
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(31))
                .SetPadding(0)
                .SetMargin(0)
                .Add(new Paragraph(tableaupartieBean.inscription1.NomComplet).SetFontSize(fontConsoArbitre).SetMargin(2))
                .SetPadding(0)
                .SetMargin(0)
                );
            // Three empty boxes per side for the cards to tick by hand.
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(8))
                .SetPadding(0)
                .SetMargin(0)
                );
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(8))
                .SetPadding(0)
                .SetMargin(0)
                );
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(8))
                .SetPadding(0)
                .SetMargin(0)
                );
            // Second side's full name gets its own fitted size.
            var fontConso2Arbitre = GetFontSizeTextFit(tableaupartieBean.inscription2.NomComplet, (float)mmToPoint(26) - 4, 7);
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(31))
                .SetPadding(0)
                .SetMargin(0)
                .Add(new Paragraph(tableaupartieBean.inscription2.NomComplet).SetFontSize(fontConso2Arbitre).SetMargin(2))
                );
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(8))
                .SetPadding(0)
                .SetMargin(0)
                );
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(8))
                .SetPadding(0)
                .SetMargin(0)
                );
            FooterFicheTable.AddCell(new Cell()
                .SetHeight((float)mmToPoint(10))
                .SetWidth((float)mmToPoint(8))
                .SetPadding(0)
                .SetMargin(0)
                );

            // Referee signature area: a bottom-aligned label above a 20 high empty box.
            var arbitreZone = new Table(new float[] { (float)mmToPoint(28) })
                .SetPadding(0f);
            arbitreZone.AddCell(new Cell()
                .SetHeight((float)mmToPoint(5))
                .SetPadding(0)
                .SetMargin(0)
                .SetVerticalAlignment(VerticalAlignment.BOTTOM)
                .SetTextAlignment(TextAlignment.CENTER)
                .Add(new Paragraph("Signature de l'arbitre :").SetFont(titleTitreFont).SetFontSize(6f))
                .SetBorder(Border.NO_BORDER)
            );
            arbitreZone.AddCell(new Cell()
                .SetHeight((float)mmToPoint(20))
                .SetWidth((float)mmToPoint(28))
            );

            // Cards and signature side by side: 2, 55, 2, 28, 2 wide, below a 1 high spacer.
            Table bonContreTable = new Table(new float[] { (float)mmToPoint(2), (float)mmToPoint(55), (float)mmToPoint(2), (float)mmToPoint(28), (float)mmToPoint(2) })
                .SetPadding(0f)
                .SetMarginTop(5)
                .SetMarginBottom(5)
                ;
            bonContreTable.AddCell(new Cell(1, 5).SetHeight((float)mmToPoint(1)).SetBorder(Border.NO_BORDER));
            bonContreTable.AddCell(new Cell().SetWidth((float)mmToPoint(2)).SetHeight((float)mmToPoint(25)).SetPadding(0f).SetMargin(0f).SetBorder(Border.NO_BORDER));
            bonContreTable.AddCell(new Cell().SetWidth((float)mmToPoint(55)).SetHeight((float)mmToPoint(25)).SetPadding(0f).SetMargin(0f).Add(FooterFicheTable).SetBorder(Border.NO_BORDER));
            bonContreTable.AddCell(new Cell().SetWidth((float)mmToPoint(2)).SetHeight((float)mmToPoint(25)).SetPadding(0f).SetMargin(0f).SetBorder(Border.NO_BORDER));
            bonContreTable.AddCell(new Cell().SetWidth((float)mmToPoint(28)).SetHeight((float)mmToPoint(25)).SetPadding(0f).SetMargin(0f).Add(arbitreZone).SetBorder(Border.NO_BORDER));
            bonContreTable.AddCell(new Cell().SetWidth((float)mmToPoint(2)).SetHeight((float)mmToPoint(25)).SetPadding(0f).SetMargin(0f).SetBorder(Border.NO_BORDER));
            // Last row spans all five columns with the instruction to return the sheet.
            bonContreTable.AddCell(new Cell(1, 5).SetHeight((float)mmToPoint(4))
                .SetPadding(0f)
                .SetMargin(0f)
                .Add(new Paragraph("Sitôt la partie terminée, rapporter cette fiche à la table du Juge-Arbitre").SetFontSize(5f).SetTextAlignment(TextAlignment.CENTER).SetVerticalAlignment(VerticalAlignment.MIDDLE))
                .SetBorder(Border.NO_BORDER)
                );

            // Order of the blocks top to bottom on the printed sheet.
            cellPartie.Add(partie);
            cellPartie.Add(HeaderFiche);
            cellPartie.Add(BasePartieTable);
            cellPartie.Add(bonContreTable);

            return cellPartie;
        }


        /// <summary>
        /// Finds the name of the player who referees this match from the plan; returns an empty
        /// string whenever any step misses.
        /// </summary>
        internal string GetNomPrenomArbitre(QuadaVan.Models.Bean.tableaupartieBean partieOfPoule)
        {
            // Recupération du code poule de la partie
            var partieOfPouleWD = divisionService.GettableaupartieById(DbContext, partieOfPoule.ID);
            // Empty result when the match reload fails, the match has no poule, the poule's grid
            // code or the match label is missing from the plan, or the rank is not positive.
            var data = "";
            if (partieOfPouleWD.IsOk)
            {
                if (partieOfPouleWD.Data.poule != null)
                {
                    // The plan is keyed by the poule's encounter grid code, so poules sharing a
                    // grid share one plan.
                    var codeRencontreOfPoule = partieOfPouleWD.Data.poule.grille_rencontre.GRIL_LB_RENC;

                    // Info arbitrage
                    if (this.planArbitrage.ContainsKey(codeRencontreOfPoule))
                    {
                        // Within that grid, the match label picks the rank of the referee.
                        if (this.planArbitrage[codeRencontreOfPoule].Data.ContainsKey(partieOfPoule.Lbpartie))
                        {
                            var numJoueurArbitre = this.planArbitrage[codeRencontreOfPoule].Data[partieOfPoule.Lbpartie];

                            // A rank of zero or less means the match has no player referee.
                            if (numJoueurArbitre > 0)
                            {
                                // The referee is the poule entrant with that rank; with several at
                                // the same rank the first one found is used.
                                var joueurArbitro = partieOfPouleWD.Data.poule.inscriptions.FirstOrDefault(i => i.INSC_NB_RANG_POULE == numJoueurArbitre);

                                if (joueurArbitro != null)
                                {
                                    var arbitro = joueurArbitro.joueur?.licencie;
                                    if (arbitro != null)
                                    {
                                        // Printed as family name, then first name; left empty when
                                        // the entrant has no player or licence record.
                                        data = $"{arbitro.PERS_LB_NOM} {arbitro.PERS_LB_PRENOM}";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Shape of one plan entry as read from the JSON file.
        /// </summary>
        public class pouleArbitrage
        {
            /// <summary>
            /// Match label to rank in the poule of the player who referees it.
            /// </summary>
            public Dictionary<string, int> Data { get; set; }
        }

        /// <summary>
        /// Picks game numManche's stored score and negative-zero flag and formats them; any number
        /// outside 1 to 7 gives two nulls.
        /// </summary>
        private Tuple<string, string> GetDetailedScore(tableaupartieBean tableaupartiebean, int numManche)
        {
            // Default pair of nulls, drawn as blank boxes.
            var ret = new Tuple<string, string>(null, null);
            switch (numManche)
            {
                case 1:
                    ret = GetScoreValue(tableaupartiebean.manche1, tableaupartiebean.IsManche1Negatif);
                    break;
                case 2:
                    ret = GetScoreValue(tableaupartiebean.manche2, tableaupartiebean.IsManche2Negatif);
                    break;
                case 3:
                    ret = GetScoreValue(tableaupartiebean.manche3, tableaupartiebean.IsManche3Negatif);
                    break;
                case 4:
                    ret = GetScoreValue(tableaupartiebean.manche4, tableaupartiebean.IsManche4Negatif);
                    break;
                case 5:
                    ret = GetScoreValue(tableaupartiebean.manche5, tableaupartiebean.IsManche5Negatif);
                    break;
                case 6:
                    ret = GetScoreValue(tableaupartiebean.manche6, tableaupartiebean.IsManche6Negatif);
                    break;
                case 7:
                    ret = GetScoreValue(tableaupartiebean.manche7, tableaupartiebean.IsManche7Negatif);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Turns one stored value into the two numbers printed for a game. Item1 goes on the first
        /// side's score row, Item2 on the second's.
        /// </summary>
        private Tuple<string, string> GetScoreValue(int? scoreLooser, bool isScoreZeroNegatif)
        {
            // No stored value: both boxes stay blank.
            if (!scoreLooser.HasValue)
            {
                return new Tuple<string, string>(null, null);
            }
            else
            {
                // Negative-zero flag: the first side scored 0 and the second 11, whatever the
                // stored value.
                if (isScoreZeroNegatif)
                {
                    return new Tuple<string, string>("0", "11");
                }
                else
                {
                    // Positive or zero means the second side lost with that many points; negative
                    // means the first side lost with its absolute value, and the pair is swapped.
                    // Examples: -9 gives "9" and "11", -12 gives "12" and "14".
                    if (scoreLooser >= 0)
                    {
                        // The winner has at least 11 and at least two more than the loser: 9 gives
                        // "11" and "9", 12 gives "14" and "12".
                        var win = Math.Max(scoreLooser.Value + 2, 11);
                        return new Tuple<string, string>(win.ToString(), scoreLooser.ToString());
                    }
                    else
                    {
                        // Inversement des valeurs
                        return new Tuple<string, string>((-scoreLooser).ToString(), Math.Max((-scoreLooser.Value) + 2, 11).ToString());
                    }
                }
            }

        }

    }
}
