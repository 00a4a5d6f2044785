/*
 * Lays out printable match sheets with iText, each sheet a block of nested tables, with two sheets
 * per page. Data arrives in one of two forms. The dictionary form maps a group or level label to
 * matches and shares the single tableau given to the constructor. The list form is a ready-ordered
 * list of FicheOrdonnee, each carrying its own tableau and label. CreateBody turns either form
 * into one list and then, for each sheet, reads the division through the sheet's tableau. It
 * builds a title row, a header row, two player columns around a set-score grid sized to the
 * match's set count, and a referee block, then nests them into one cell of a single-column body
 * table. The tableau and tour fields are overwritten per sheet, so after CreateBody they hold the
 * last sheet's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Kernel.Pdf;
using QuadaVan.Models;
using QuadaVan.Models.Bean;

namespace QuadaVan.Exchange.Export.PDF2
{
    public class PDFFichePartieChambreAppel : PDFGenericNew<Dictionary<String, IEnumerable<tableaupartieBean>>>
    {
        /// <summary>
        /// Round of the current tableau; set from the constructor's tableau, then reassigned for
        /// every sheet inside CreateBody.
        /// </summary>
        private tour tour;
        /// <summary>
        /// In the dictionary form this tableau is stamped on every sheet; in the list form it
        /// starts null and is replaced by each sheet's own tableau during CreateBody.
        /// </summary>
        private tableau tableau;
        /// <summary>
        /// Sheets of the print by time slot, in print order; null for the dictionary form.
        /// </summary>
        private List<PDFFichePartie.FicheOrdonnee> fichesOrdonnees;

        /// <summary>
        /// Passes the title resource and the dictionary to the base class; the null-conditional on
        /// tour lets the list-form constructor chain here with a null tableau.
        /// </summary>
        public PDFFichePartieChambreAppel(miteroEntities pDbContext, Dictionary<String, IEnumerable<tableaupartieBean>> pDicData, tableau ptableau) : base(pDbContext, Properties.Resources.PDF_Fiche_parties, pDicData)
        {
            // Kept here because CreateBody copies this tableau onto every sheet it builds from the
            // dictionary.
            tableau = ptableau;
            tour = tableau?.tour;
        }

        /// <summary>
        /// Print by time slot: each sheet carries its own tableau and group or level label.
        /// </summary>
        public PDFFichePartieChambreAppel(miteroEntities pDbContext, List<PDFFichePartie.FicheOrdonnee> pFiches) : this(pDbContext, new Dictionary<String, IEnumerable<tableaupartieBean>>(), null)
        {
            // A non-null list makes CreateBody use these sheets and ignore the empty dictionary
            // passed to the base.
            fichesOrdonnees = pFiches;
        }

        /// <summary>
        /// No page header cell is supplied; each sheet prints its own headings inside its block.
        /// </summary>
        protected override Cell GetHeader() { return null; }
        /// <summary>
        /// No page footer cell is supplied either.
        /// </summary>
        protected override Cell GetFooter(PdfDocument pdfDocument, PdfPage pdfPage) { return null; }

        /// <summary>
        /// Fills the document sheet by sheet, flushing the body table and breaking the page every
        /// two sheets, and adds whatever remains after the loop.
        /// </summary>
        protected override void CreateBody()
        {

            // Sheets per page.
            int limit = 2;
            // Slots left on the current page; it starts full so the first sheet opens the first
            // page without a break.
            int compte = limit;
            // Running count of sheets placed.
            int nbFiche = 0;

            // Document-wide defaults: 10 pt text and 8 mm margins on all four sides.
            CurrentDocument.SetFontSize(10);
            CurrentDocument.SetMargins(mmToPoint(8), mmToPoint(8), mmToPoint(8), mmToPoint(8));
            // One-column, borderless, full-width table; each sheet becomes one cell of it, and it
            // is added to the document once per page.
            Table tableBody = new Table(1).SetWidth(UnitValue.CreatePercentValue(100)).SetBorder(iText.Layout.Borders.Border.NO_BORDER);


            // The dictionary form gives the sheets group by group; empty groups add no sheet and
            // use no slot.
            var fiches = fichesOrdonnees ?? Data.SelectMany(kv => kv.Value.Select(partie => new PDFFichePartie.FicheOrdonnee { Tableau = tableau, Libelle = kv.Key, Partie = partie })).ToList();
            foreach (var fiche in fiches)
            {
                // Each sheet brings its own tableau, so the fields are reassigned here and the
                // division, colour and doubles flag below follow that sheet.
                var item = fiche.Partie;
                tableau = fiche.Tableau;
                tour = tableau.tour;
                // Event label for the title row and category code for the header, both taken from
                // the sheet's division.
                String epreuve = tour.division.epreuve.EPRV_LB;
                String categorie = tour.division.DIV_CD;
                // The date comes from the sheet's division. It is printed as two-digit day, month and
                // year, and left empty when it is not set.
                String datequalif = tour.division.DIV_DT_TOUR.HasValue ? String.Format("{0:dd/MM/yy}", tour.division.DIV_DT_TOUR) : "";

                // Only used to carry the parsed HTML colour into the iText RGB colour.
                System.Drawing.Color color;
                // Only the first pot's colour is used, so every sheet of a tableau shares one
                // category colour. Without a pot the category cell stays white.
                String codecolor = tableau.pot_tableau.FirstOrDefault()?.POTTAB_CODE_COULEUR;

                // White is the fallback used when the first pot has no colour code or there is no
                // pot.
                iText.Kernel.Colors.Color ccolor = iText.Kernel.Colors.ColorConstants.WHITE;
                if (codecolor != null)
                {
                    // FromHtml reads an HTML colour string, for example "#FF0000" gives pure red,
                    // which DeviceRgb then turns into an iText colour for the category cell.
                    color = System.Drawing.ColorTranslator.FromHtml(codecolor);
                    ccolor = new iText.Kernel.Colors.DeviceRgb(color);
                }

                {
                    // The sheet's group cell shows the group or level label and the match label
                    // on two lines.
                    String poule = fiche.Libelle + " \n " + item.Lbpartie;
                    // A match without a table number prints an empty box.
                    String table = item.NbTable ?? "";
                    // Time is printed in 24-hour form, for example 14:05; an unset time leaves the
                    // cell blank.
                    String heure = item.Heure.HasValue ? String.Format("{0:HH:mm}", item.Heure) : "";

                    // Single-player values: bib number, full name and club; the second-player
                    // fields stay empty unless the doubles split below succeeds.
                    String inscription1_dos = item.inscription1.Dossard.ToString();
                    String inscription1_nom = item.inscription1.NomComplet;
                    String inscription1_club = item.inscription1.club;
                    String inscription1_dos2 = "";
                    String inscription1_nom2 = "";
                    String inscription1_club2 = "";
                    // In a doubles division the full name holds both partners separated by '/';
                    // only an exact two-way split is used, otherwise the name stays as one line.
                    if (tour.division.DIV_BL_DOUBLE == 1)
                    {
                        String[] inscriptions = inscription1_nom.Split('/');
                        if (inscriptions.Count() == 2)
                        {
                            // The text before the first '-' of each half becomes that partner's
                            // bib. For example, "12 - X / 34 - Y" gives bibs "12" and "34" and
                            // names "12 - X" and "34 - Y"; the names keep their bib prefix.
                            String[] dosnom = inscriptions[0].Split('-');
                            inscription1_dos = dosnom[0].Trim();
                            inscription1_nom = inscriptions[0].Trim();

                            dosnom = inscriptions[1].Split('-');
                            inscription1_dos2 = dosnom[0].Trim();
                            inscription1_nom2 = inscriptions[1].Trim();
                            // The partner's club comes from clubDouble, while the first partner
                            // keeps club.
                            inscription1_club2 = item.inscription1.clubDouble;
                        }
                    }
                    // F0 prints the points with no decimals, for example 1234.6 becomes "1235
                    // points", followed by the ranking in parentheses.
                    String inscription1_pts = $"{item.inscription1.NbPoint:F0} points ({item.inscription1.classement})";

                    // Same extraction and doubles split for the second player or pair.
                    String inscription2_dos = item.inscription2.Dossard.ToString();
                    String inscription2_nom = item.inscription2.NomComplet;
                    String inscription2_club = item.inscription2.club;
                    String inscription2_dos2 = "";
                    String inscription2_nom2 = "";
                    String inscription2_club2 = "";
                    if (tour.division.DIV_BL_DOUBLE == 1)
                    {
                        String[] inscriptions = inscription2_nom.Split('/');
                        if (inscriptions.Count() == 2)
                        {
                            String[] dosnom = inscriptions[0].Split('-');
                            inscription2_dos = dosnom[0].Trim();
                            inscription2_nom = inscriptions[0].Trim();

                            dosnom = inscriptions[1].Split('-');
                            inscription2_dos2 = dosnom[0].Trim();
                            inscription2_nom2 = inscriptions[1].Trim();
                            inscription2_club2 = item.inscription2.clubDouble;
                        }
                    }
                    String inscription2_pts = $"{item.inscription2.NbPoint:F0} points ({item.inscription2.classement})";

                    // Number of set rows the score grid will draw, capped below at seven by the
                    // label list.
                    int nbmanche = item.NbManches;



                    // With no slots left, the filled table is written, a page break added and a
                    // fresh table started. Trace: sheet 1 finds 2 slots and leaves 1; sheet 2
                    // finds 1 and leaves 0; sheet 3 finds 0, opens a new page and leaves 1.
                    if (compte <= 0)
                    {
                        CurrentDocument.Add(tableBody);
                        CurrentDocument.Add(new AreaBreak(iText.Layout.Properties.AreaBreakType.NEXT_PAGE));
                        tableBody = new Table(1).SetWidth(UnitValue.CreatePercentValue(100)).SetBorder(iText.Layout.Borders.Border.NO_BORDER);
                        compte = limit;
                    }
                    else
                    {
                        // A 6 mm borderless spacer separates the second sheet of a page from the
                        // first; the first sheet on a page gets none.
                        if (compte != limit)
                        {
                            tableBody.AddCell(new Cell().SetHeight(mmToPoint(6)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));
                        }
                    }
                    nbFiche++;
                    compte--;

                    // Title row: a grey "Epreuve" label of 24 mm beside the event name of 172 mm,
                    // 196 mm in all.
                    Table tlieu = new Table(new float[] { mmToPoint(24), mmToPoint(172) });
                    tlieu.SetTextAlignment(TextAlignment.CENTER);
                    tlieu.AddCell(new Cell().Add(new Paragraph("Epreuve")).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    tlieu.AddCell(epreuve);

                    // Ten columns summing to 196 mm, holding five grey label and value pairs:
                    // category, group, date, time and table.
                    Table tableHeader = new Table(new float[] { mmToPoint(24), mmToPoint(30), mmToPoint(30), mmToPoint(28), mmToPoint(12), mmToPoint(24), mmToPoint(12), mmToPoint(12), mmToPoint(12), mmToPoint(12) });
                    tableHeader.SetTextAlignment(TextAlignment.CENTER);

                    // Fixed 9 pt leading and zero padding keep the two-line group cell as low as
                    // the single-line cells.
                    tableHeader.AddCell(new Cell().Add(new Paragraph("Catégorie").SetFixedLeading(9)).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    // The category code sits on the pot colour chosen above.
                    tableHeader.AddCell(new Cell().SetBackgroundColor(ccolor).Add(new Paragraph(categorie).SetFixedLeading(9)).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));

                    tableHeader.AddCell(new Cell().Add(new Paragraph("Poule ou niveau\nPartie").SetFixedLeading(9)).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    // Group or level label and match label on two lines, matching the two-line
                    // grey label before it.
                    tableHeader.AddCell(new Cell().Add(new Paragraph(poule).SetFixedLeading(9)).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));

                    tableHeader.AddCell(new Cell().Add(new Paragraph("Date").SetFixedLeading(9)).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    tableHeader.AddCell(new Cell().Add(new Paragraph(datequalif).SetFixedLeading(9)).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));

                    tableHeader.AddCell(new Cell().Add(new Paragraph("Heure").SetFixedLeading(9)).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    tableHeader.AddCell(new Cell().Add(new Paragraph(heure).SetFixedLeading(9)).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));

                    tableHeader.AddCell(new Cell().Add(new Paragraph("Table").SetFixedLeading(9)).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    tableHeader.AddCell(new Cell().Add(new Paragraph(table).SetFixedLeading(9)).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE));



                    // Main row of 6, 48, 88, 48 and 6 mm (196 mm): a side label strip, player 1,
                    // the score grid, player 2 and another side label strip.
                    Table tableBottom = new Table(new float[] { mmToPoint(6), mmToPoint(48), mmToPoint(88), mmToPoint(48), mmToPoint(6) });
                    tableBottom.SetTextAlignment(TextAlignment.CENTER);
                    // The 75 mm height set on this first cell fixes the height of the whole row,
                    // so the right strip needs none.
                    Cell txtjoueur = new Cell().SetHeight(mmToPoint(75));
                    // The label is written vertically, one letter per line at 11 pt leading, to
                    // fit the 6 mm strip.
                    txtjoueur.Add(new Paragraph("\nJ\nO\nU\nE\nU\nR\n\no\nu\n\nP\nA\nI\nR\nE\n\n1").SetFixedLeading(11));
                    txtjoueur.SetPadding(0);
                    txtjoueur.SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY);

                    Cell txtjoueur2 = new Cell();
                    txtjoueur2.Add(new Paragraph("\nJ\nO\nU\nE\nU\nR\n\no\nu\n\nP\nA\nI\nR\nE\n\n2").SetFixedLeading(11));
                    txtjoueur2.SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY);
                    txtjoueur2.SetPadding(0);


                    /*/ Joueur
                     */
                    Cell joueurs = new Cell();
                    // Player 1 column: an advisor and service grid above the bib, name and club
                    // table.
                    joueurs.SetPadding(0);
                    /* Licence */
                    Table licences = new Table(new float[] { mmToPoint(36), mmToPoint(12) });
                    licences.SetTextAlignment(TextAlignment.CENTER);

                    Cell cat = new Cell().SetPadding(0).SetFontSize(9);
                    cat.Add(new Paragraph("Nom du conseilleur"));
                    cat.SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY);
                    licences.AddCell(cat);
                    Cell gaucheDroite = new Cell().SetPadding(0).SetFontSize(9);
                    gaucheDroite.Add(new Paragraph("Service"));
                    gaucheDroite.SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY);
                    licences.AddCell(gaucheDroite);

                    // Below the headings, a blank 4 mm advisor box sits next to a "G / D" cell
                    // spanning two rows, with a second blank box under the first.
                    licences.AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(4)));
                    licences.AddCell(new Cell(2, 1).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add(new Paragraph("G / D")));
                    licences.AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(4)));




                    /* Noms*/
                    Table nom = new Table(new float[] { mmToPoint(24), mmToPoint(18), mmToPoint(6) });
                    nom.SetTextAlignment(TextAlignment.CENTER);
                    nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(4)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));
                    nom.AddCell(new Cell().SetHeight(mmToPoint(8)).Add(new Paragraph("N° Dossard(s)")).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE));


                    // Both bibs are stacked in the one box only when the doubles split produced a
                    // second bib.
                    if (tour.division.DIV_BL_DOUBLE == 1 && !String.IsNullOrWhiteSpace(inscription1_dos2))
                    {
                        nom.AddCell(new Cell().Add(new Paragraph(inscription1_dos + "\n" + inscription1_dos2)).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    }
                    else
                    {
                        nom.AddCell(new Cell().Add(new Paragraph(inscription1_dos)).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    }
                    nom.AddCell(new Cell().Add(new Paragraph("")).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).Add(new Paragraph("Noms(s), Prénom(s)")).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));

                    // Doubles layout: two 6 mm name rows, then two 5 mm club rows, and no points
                    // line; otherwise one name, the points line and the club, each 8 mm.
                    if (tour.division.DIV_BL_DOUBLE == 1 && !String.IsNullOrWhiteSpace(inscription1_nom2))
                    {
                        // GetFontSizeTextFit gets a font size for the text within 46 mm, just
                        // inside the 48 mm column, passing 11 for names and 10 for clubs.
                        float size = GetFontSizeTextFit(inscription1_nom, mmToPoint(46F), 11);
                        nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(6)).Add(new Paragraph(inscription1_nom)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                        size = GetFontSizeTextFit(inscription1_nom2, mmToPoint(46F), 11);
                        nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(6)).Add(new Paragraph(inscription1_nom2)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));

                        size = GetFontSizeTextFit(inscription1_club, mmToPoint(46F), 10);
                        nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(5)).Add(new Paragraph(inscription1_club)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));

                        size = GetFontSizeTextFit(inscription1_club2, mmToPoint(46F), 10);
                        nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(5)).Add(new Paragraph(inscription1_club2)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                    }
                    else
                    {
                        float size = GetFontSizeTextFit(inscription1_nom, mmToPoint(46F), 11);
                        nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).SetFontSize(size).Add(new Paragraph(inscription1_nom)).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                        if (!String.IsNullOrWhiteSpace(inscription1_pts))
                        {
                            nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).Add(new Paragraph(inscription1_pts)).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                        }
                        size = GetFontSizeTextFit(inscription1_club, mmToPoint(46F), 10);
                        nom.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).SetFontSize(size).Add(new Paragraph(inscription1_club)).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                    }

                    // Heading grid on top, names table underneath, both inside the single player
                    // cell.
                    joueurs.Add(licences);
                    joueurs.Add(nom);


                    // Player 2 column mirrors player 1 with the same rules applied to the second
                    // registration.
                    Cell joueurs2 = new Cell();
                    joueurs2.SetPadding(0);
                    /* Licence */
                    Table licences2 = new Table(new float[] { mmToPoint(12), mmToPoint(36) });
                    licences2.SetTextAlignment(TextAlignment.CENTER);


                    Cell cat2 = new Cell().SetPadding(0).SetFontSize(9);
                    cat2.Add(new Paragraph("Service"));
                    cat2.SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY);
                    licences2.AddCell(cat2);
                    Cell gaucheDroite2 = new Cell().SetPadding(0).SetFontSize(9);
                    gaucheDroite2.Add(new Paragraph("Nom du conseilleur"));
                    gaucheDroite2.SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY);
                    licences2.AddCell(gaucheDroite2);
                    // The "G / D" cell now spans two rows in the left column, and the two blank
                    // advisor boxes fill the right column.
                    licences2.AddCell(new Cell(2, 1).SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add(new Paragraph("G / D")));
                    licences2.AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(4)));
                    licences2.AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(4)));


                    /* Noms*/
                    Table nom2 = new Table(new float[] { mmToPoint(24), mmToPoint(18), mmToPoint(6) });
                    nom2.SetTextAlignment(TextAlignment.CENTER);
                    nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(4)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));
                    nom2.AddCell(new Cell().SetHeight(mmToPoint(8)).Add(new Paragraph("N° Dossard(s)")).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE));

                    // Same stacking rule for the second player's bibs.
                    if (tour.division.DIV_BL_DOUBLE == 1 && !String.IsNullOrWhiteSpace(inscription2_dos2))
                    {
                        nom2.AddCell(new Cell().Add(new Paragraph(inscription2_dos + "\n" + inscription2_dos2)).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    }
                    else
                    {
                        nom2.AddCell(new Cell().Add(new Paragraph(inscription2_dos)).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    }
                    nom2.AddCell(new Cell().Add(new Paragraph("")).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE));
                    nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).Add(new Paragraph("Noms(s), Prénom(s)")).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));

                    // Same doubles or single layout for the second player's names, points and
                    // club.
                    if (tour.division.DIV_BL_DOUBLE == 1 && !String.IsNullOrWhiteSpace(inscription2_nom2))
                    {
                        float size = GetFontSizeTextFit(inscription2_nom, mmToPoint(46F), 11);
                        nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(6)).Add(new Paragraph(inscription2_nom)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                        size = GetFontSizeTextFit(inscription2_nom2, mmToPoint(46F), 11);
                        nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(6)).Add(new Paragraph(inscription2_nom2)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));

                        size = GetFontSizeTextFit(inscription2_club, mmToPoint(46F), 10);
                        nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(5)).Add(new Paragraph(inscription2_club)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));

                        size = GetFontSizeTextFit(inscription2_club2, mmToPoint(46F), 10);
                        nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(5)).Add(new Paragraph(inscription2_club2)).SetFontSize(size).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                    }
                    else
                    {
                        float size = GetFontSizeTextFit(inscription2_nom, mmToPoint(46F), 11);
                        nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).SetFontSize(size).Add(new Paragraph(inscription2_nom)).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                        if (!String.IsNullOrWhiteSpace(inscription2_pts))
                        {
                            nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).Add(new Paragraph(inscription2_pts)).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                        }
                        size = GetFontSizeTextFit(inscription2_club, mmToPoint(46F), 10);
                        nom2.AddCell(new Cell(1, 3).SetHeight(mmToPoint(8)).SetFontSize(size).Add(new Paragraph(inscription2_club)).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.BOTTOM));
                    }

                    joueurs2.Add(licences2);
                    joueurs2.Add(nom2);


                    // Centre cell of the main row, holding the score grid.
                    Cell txtJEU = new Cell();
                    txtJEU.SetPadding(0);
                    // 1 pt solid border used to frame the three "Score des manches" columns.
                    var border = new iText.Layout.Borders.SolidBorder(1);

                    // Eleven columns totalling 88 mm, the centre width of the main row: four 6 mm
                    // columns per side and a 12, 16 and 12 mm centre.
                    Table scoreMatch = new Table(new float[] { mmToPoint(6), mmToPoint(6), mmToPoint(6), mmToPoint(6), mmToPoint(12), mmToPoint(16), mmToPoint(12), mmToPoint(6), mmToPoint(6), mmToPoint(6), mmToPoint(6) });
                    scoreMatch.SetTextAlignment(TextAlignment.CENTER);
                    scoreMatch.SetFontSize(9);
                    scoreMatch.AddCell(CreateCenterTextCell("J", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    scoreMatch.AddCell(CreateCenterTextCell("JR 1", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    scoreMatch.AddCell(CreateCenterTextCell("JR 2", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    scoreMatch.AddCell(CreateCenterTextCell("TM", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    // The heading spans three columns, so the heading row has 4 + 3 + 4 = 11
                    // cells.
                    scoreMatch.AddCell(CreateCenterTextCell("Score des manches", 1, 3).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY).SetBorderLeft(border).SetBorderRight(border).SetBorderTop(border));
                    scoreMatch.AddCell(CreateCenterTextCell("TM", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    scoreMatch.AddCell(CreateCenterTextCell("J", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    scoreMatch.AddCell(CreateCenterTextCell("JR 1", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    scoreMatch.AddCell(CreateCenterTextCell("JR 2", 1, 1).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));



                    // Inner set rows get a thin 0.5 pt bottom line; the last set row switches to 1
                    // pt to close the framed centre box.
                    var borderbottom = new iText.Layout.Borders.SolidBorder(0.5F);
                    int nummanche = 1;
                    // Seven ordinal labels, so at most seven set rows are drawn whatever the set
                    // count; a count of zero or less draws none.
                    var listmanches = new List<String>()
                    {
                        "1ère",
                        "2ème",
                        "3ème",
                        "4ème",
                        "5ème",
                        "6ème",
                        "7ème"
                    };

                    foreach (var manche in listmanches)
                    {
                        // Stops once the match's set count is reached. For example, 5 sets gives
                        // rows "1ère" to "5ème", with the 1 pt bottom line on the fifth.
                        if (nummanche > nbmanche)
                        {
                            break;
                        }
                        if (nummanche == nbmanche)
                        {
                            borderbottom = new iText.Layout.Borders.SolidBorder(1F);
                        }
                        // The 8 mm height set on the first cell sets the row's height; every row
                        // adds 11 cells to match the 11 columns.
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1).SetHeight(mmToPoint(8)));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));
                        // Only the three centre cells get the left, right and bottom framing,
                        // continuing the box started by the heading.
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1).SetBorderLeft(border).SetBorderBottom(borderbottom));
                        scoreMatch.AddCell(CreateCenterTextCell(manche, 1, 1).SetBorderBottom(borderbottom));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1).SetBorderRight(border).SetBorderBottom(borderbottom));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));
                        scoreMatch.AddCell(CreateCenterTextCell("", 1, 1));

                        nummanche++;
                    }
                    txtJEU.Add(scoreMatch);


                    // Cells are added left to right in the five-column order: strip, player 1,
                    // grid, player 2, strip.
                    tableBottom.AddCell(txtjoueur);
                    tableBottom.AddCell(joueurs);
                    tableBottom.AddCell(txtJEU);

                    tableBottom.AddCell(joueurs2);
                    tableBottom.AddCell(txtjoueur2);


                    // Six columns summing to 194 mm for the referee block; the 10 mm third column
                    // is a borderless gap between the left and right halves.
                    Table validation = new Table(new float[] { mmToPoint(35), mmToPoint(53), mmToPoint(10), mmToPoint(36), mmToPoint(30), mmToPoint(30) });
                    validation.SetTextAlignment(TextAlignment.CENTER).SetPadding(0).SetMargin(0);

                    // 3 mm borderless spacer rows span all six columns and separate the block's
                    // bands.
                    validation.AddCell(new Cell(1, 6).SetPadding(0).SetMargin(0).SetHeight(mmToPoint(3)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));

                    // Winner name label and box on the left, racket-check referee label and a box
                    // spanning two columns on the right.
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("Nom du (des) vainqueurs(s)")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetBorder(iText.Layout.Borders.Border.NO_BORDER));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("Nom de l'arbitre ayant\ncontrolé les raquettes")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    validation.AddCell(new Cell(1, 2).SetPadding(0).SetMargin(0).Add(new Paragraph("")));

                    validation.AddCell(new Cell(1, 6).SetPadding(0).SetMargin(0).SetHeight(mmToPoint(3)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));

                    // The first four cells span three rows each; the last two columns then hold a
                    // label row for each side followed by two empty 4 mm rows.
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("Nom de l'arbitre")).SetHeight(mmToPoint(12)).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("")));
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetBorder(iText.Layout.Borders.Border.NO_BORDER));
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("Contrôle de raquette\navant la partie")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("Joueur ou paire 1")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetFontSize(9));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("Joueur ou paire 2")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetFontSize(9));

                    // These four cells fill columns five and six over the second and third rows of
                    // the block in reading order: column five, column six, column five, then
                    // column six.
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0).SetHeight(mmToPoint(4)));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0).SetHeight(mmToPoint(4)));

                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0));

                    validation.AddCell(new Cell(1, 6).SetPadding(0).SetMargin(0).SetHeight(mmToPoint(3)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));

                    // Same three-row pattern for the referee signature and shirt colour, with
                    // player 1 and player 2 labels over empty boxes.
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("Signature de l'arbitre")).SetHeight(mmToPoint(12)).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("")));
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetBorder(iText.Layout.Borders.Border.NO_BORDER));
                    validation.AddCell(new Cell(3, 1).SetPadding(0).SetMargin(0).Add(new Paragraph("Couleur de la chemisette")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetBackgroundColor(iText.Kernel.Colors.ColorConstants.LIGHT_GRAY));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("Joueur ou paire 1")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetFontSize(9));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("Joueur ou paire 2")).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetFontSize(9));

                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0).SetHeight(mmToPoint(4)));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0));
                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0).SetHeight(mmToPoint(4)));

                    validation.AddCell(new Cell().SetPadding(0).SetMargin(0).Add(new Paragraph("")).SetPadding(0));

                    validation.AddCell(new Cell(1, 6).SetPadding(0).SetMargin(0).SetHeight(mmToPoint(3)).SetBorder(iText.Layout.Borders.Border.NO_BORDER));

                    // The four tables are stacked in one borderless cell so each sheet occupies a
                    // single cell of the body table.
                    Cell validationcell = new Cell().SetPadding(0).SetMargin(0).Add(tlieu).Add(tableHeader).Add(tableBottom).Add(validation).SetBorder(iText.Layout.Borders.Border.NO_BORDER);

                    tableBody.AddCell(validationcell);

                }
            }
            // Writes the last page's one or two sheets; with no sheets at all an empty body table
            // is still added.
            CurrentDocument.Add(tableBody);
        }
    }
}
