/*
 * Renders poule results as a PDF. Each poule in the data gets a block with a title, a list of
 * entrants, a grid of matches with set scores and points per player, and the final ranking. Blocks
 * are stacked NbpoulesParFeuille to a sheet. The constructor takes the tour and tableau from the
 * first poule, and GetHeader uses them to build the header: competition, division on the tableau's
 * pot colour, tour, a timestamp and the logo. GetFooter prints the footer text and the page
 * number. CreateBody fetches each poule's matches, entries and ranking from divisionService,
 * builds nested iText tables and adds one single-column table per group of poules, with a page
 * break between groups.
 */
using iText.Kernel.Colors;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Kernel.Geom;
using iText.Layout.Layout;

namespace QuadaVan.Exchange.Export.PDF2
{
    public class PDFDetailPoule : PDFGenericNew<IEnumerable<poule>>
    {
        /// <summary>
        /// Taken from the first poule only, so the header and the title labels in the body come
        /// from this one tableau and tour for every poule in Data.
        /// </summary>
        private tableau tableau;
        private tour tour;
        /// <summary>
        /// Number of poule blocks placed in each page table. CreateBody divides by it, so 0 throws
        /// DivideByZeroException. A value of 1 leaves the block height free instead of fixed.
        /// </summary>
        public int NbpoulesParFeuille { get; set; }

        /// <summary>
        /// The footer text resource is passed to the base class. Data is read after the base
        /// constructor has run.
        /// </summary>
        public PDFDetailPoule(miteroEntities pDbContext, IEnumerable<poule> pData)
            : base(pDbContext, Resources.PDF_poule_Results_Footer, pData)
        {
            // First() throws InvalidOperationException on an empty Data, so at least one poule is
            // required before anything is rendered.
            tour = Data.First().tableau.tour;
            tableau = Data.First().tableau;
        }

        protected override Cell GetHeader()
        {
            // In a criterium, the group number of the first poule's tableau is added to the tour
            // label below.
            Boolean isCriterium = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;

            var bold = new SolidBorder(ColorConstants.GRAY, 2);
            var light = new SolidBorder(ColorConstants.GRAY, 1);
            BorderRadius br = new BorderRadius(2);
            string lbEpreuve = tour.division.epreuve.EPRV_LB;
            string lbDivision = tour.division.DIV_LB;
            // Colour of the first pot_tableau entry, used as the division box background. With no
            // entry, the background stays white.
            string couleurTableau = tableau.pot_tableau.FirstOrDefault()?.POTTAB_CODE_COULEUR??null;
            iText.Kernel.Colors.Color colorCoulTab = ColorConstants.WHITE;

            if (couleurTableau != null)
            {
                // ColorTranslator.FromHtml parses an HTML colour string such as "#FF0000" or a
                // colour name and throws on a string it cannot parse. The result is then rebuilt
                // as an iText DeviceRgb.
                var systemColor = ColorTranslator.FromHtml(couleurTableau);
                colorCoulTab = new DeviceRgb(systemColor);
            }
            
            var lbTour = tour.TOUR_LB;

            if(isCriterium)
            {
                lbTour += $" - {Resources.PDF_poule_Groupe} {Data.First().tableau.TAB_NB_GROUPE}";
            }
            // Six equal 20 mm columns give 120 mm, the width of the middle column of the outer
            // table. Each row's spans add up to 6 so the cells wrap into three rows: 6, then
            // 1+4+1, then 2+2+2.
            var t2 = new Table(new float[] { mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20) });

            // The widths passed match each box's span: 6, 4 and 2 columns of 20 mm (120, 80 and 40
            // mm), each less 8 points. The tour box gets 11 instead of 13 as the last argument.
            float epreuveFontSize = this.GetFontSizeTextFit(lbEpreuve, mmToPoint(120) - 8, 13);
            float divisionFontSize = this.GetFontSizeTextFit(lbDivision, mmToPoint(80) - 8, 13);
            float tourFontSize = this.GetFontSizeTextFit(lbTour, mmToPoint(40) - 8, 11);

            // Row 1: the competition label across all six columns, in a box with light top and
            // left borders and bold bottom and right borders.
            t2.AddCell(new Cell(1,6).SetBorder(Border.NO_BORDER).SetPadding(0).SetTextAlignment(TextAlignment.CENTER).Add(
                new Div().SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetMargin(1).
                SetHeight(mmToPoint(7) - 2).
                Add(new Paragraph(lbEpreuve).SetMargin(0).SetFontSize(epreuveFontSize)).
                SetBorderBottom(bold).
                SetBorderLeft(light).
                SetBorderRight(bold).
                SetBorderTop(light).
                SetBorderRadius(br)));
            // Row 2 left spacer. It is 1 column wide, so the 4-column division box is centred.
            t2.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0)
            .SetHeight(mmToPoint(7) - 2));
            // Division box with the pot colour background. It uses the same border scheme as the
            // competition box.
            t2.AddCell(new Cell(1,4).SetBorder(Border.NO_BORDER).SetPadding(0).SetTextAlignment(TextAlignment.CENTER).Add(
                new Div().SetBackgroundColor(colorCoulTab).SetPadding(0).SetMargin(1).SetHeight(mmToPoint(7) - 2).
                Add(new Paragraph(lbDivision).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetMargin(0).SetFontSize(divisionFontSize)).
                SetBorderBottom(bold).
                SetBorderLeft(light).
                SetBorderRight(bold).
                SetBorderTop(light).
                SetBorderRadius(br)));
            // Row 2 right spacer, which completes the 6 columns so the next cell starts row 3.
            t2.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetHeight(mmToPoint(7) - 2));
            // Row 3 spacers are 2 columns each, centring the 2-column tour box. They use 6 mm
            // height instead of 7 mm.
            t2.AddCell(new Cell(1,2).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetHeight(mmToPoint(6) - 2));
            t2.AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0).SetTextAlignment(TextAlignment.CENTER).Add(
                new Div().SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetMargin(1).
                SetHeight(mmToPoint(6) - 2).
                Add(new Paragraph(lbTour).SetMargin(0).SetFontSize(tourFontSize)).
                SetBorderBottom(bold).
                SetBorderLeft(light).
                SetBorderRight(bold).
                SetBorderTop(light).
                SetBorderRadius(br)));

            t2.AddCell(new Cell(1,2).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetHeight(mmToPoint(6) - 2));

            // The right header column stacks the print timestamp over the logo, both aligned
            // right.
            var footert1 = new Table(new float[] { mmToPoint(40) }).
                                AddCell(new Cell().SetBorder(Border.NO_BORDER).
                                Add(new Paragraph(DateTime.Now.ToString("dd/MM/yyyy hh:mm")).SetFontSize(6).SetTextAlignment(TextAlignment.RIGHT)));

            footert1.AddCell(new Cell().SetBorder(Border.NO_BORDER).
                Add(ImageLogo.SetHorizontalAlignment(HorizontalAlignment.RIGHT)));


            // The 8 mm side margins match the footer table and the page margins set in CreateBody.
            float margeh = (mmToPoint((8)));
            // Outer header layout: 40 + 120 + 40 = 200 mm. The left column is an empty spacer, the
            // middle holds t2 and the right holds the timestamp and logo.
            var table = new Table(new float[] { mmToPoint(40), mmToPoint(120), mmToPoint(40) })
                .SetMarginTop(0)
                .SetMarginLeft(margeh)
                .SetMarginRight(margeh)
                .SetMarginBottom(0)
                .SetPadding(0f);

            // All three header cells are 24 mm high. The empty left cell balances the 40 mm
            // timestamp column so t2 sits centred.
            table.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint((24))));
            table.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint((24))).Add(t2));
            table.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint((24))).Add(footert1));

            return new Cell()
                .Add(table)
                .SetBorder(Border.NO_BORDER);
        }

        /// <summary>
        /// Built per page. The page number comes from pdfDoc.GetPageNumber for the page passed in,
        /// so each page shows its own number.
        /// </summary>
        protected override Cell GetFooter(PdfDocument pdfDoc, PdfPage pdfPage)
        {
            // Two 100 mm columns with the same 8 mm side margins as the header. The footer text
            // goes on the left at 6 pt and "Page N" on the right.
            var sTable2 = new Table(new float[] { mmToPoint((100)), mmToPoint((100)) }).
                SetMarginTop(0).
                SetMarginRight((mmToPoint((8)))).
                SetMarginLeft((mmToPoint((8)))).
                SetMarginBottom(0).
                SetPadding(0).
                AddCell(new Cell().SetBorder(Border.NO_BORDER).
                    Add(new Paragraph(Resources.PDF_poule_Results_Footer)).SetTextAlignment(TextAlignment.LEFT).SetFontSize(6)).
                AddCell(new Cell().SetBorder(Border.NO_BORDER).
                    Add(new Paragraph(string.Format("Page {0}", pdfDoc.GetPageNumber(pdfPage)))).SetTextAlignment(TextAlignment.RIGHT).SetFontSize(6));

            var cellFooter = new Cell().Add(sTable2).SetBorder(Border.NO_BORDER);
            return cellFooter;
        }

        protected override void CreateBody()
        {
            // Default font size for the body. Inner tables override it with 7, 8 or 10.
            CurrentDocument.SetFontSize(8);
            // iText order is top, right, bottom, left: 40 mm at the top, 8 mm on each side, 15 mm
            // at the bottom.
            CurrentDocument.SetMargins(mmToPoint(40), (mmToPoint((8))), (mmToPoint((15))), (mmToPoint((8))));
            
            // Height in mm of each poule block. 240 mm is shared among the blocks after 11 mm per
            // gap between them. All operands are ints, so N=2 gives (240-11)/2 = 114, not 114.5,
            // and N=3 gives 218/3 = 72.
            float hauteurCase = (240 - (NbpoulesParFeuille - 1) * 11) / NbpoulesParFeuille;

            // Standard Helvetica-Bold, used for the block title and for the winner's name in each
            // match row.
            PdfFont bold = PdfFontFactory.CreateFont("Helvetica-Bold");

            // indPouls counts poules already rendered. nbPouleParTableau counts blocks in the
            // current page table and goes back to 0 at each flush.
            int indPouls = 0;
            int nbPouleParTableau = 0;

            // Every label here comes from the shared tour, not from the current poule p.
            Boolean isCriterium = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;
            // Corporate divisions show the corporate club number and name instead of the regular
            // ones in the entrant rows.
            Boolean isCorpo = Convert.ToBoolean(tour.division.DIV_BL_CORPO);
            string lbEpreuve = tour.division.epreuve.EPRV_LB;
            string lbDivision = tour.division.DIV_LB;
            string lbTour = tour.TOUR_LB;

            // 0.5 pt border for the vertical lines between entrant columns.
            var br = new SolidBorder(0.5f);

            // One column, so each poule block is one row. The table holds at most
            // NbpoulesParFeuille blocks before it is added to the document.
            Table maintable = new Table(1).SetVerticalAlignment(VerticalAlignment.TOP);

            foreach (var p in Data)
            {
                
                // The set count comes from the division and is the same for every poule. The
                // player count comes from this poule's grid and sets the number of J columns.
                int nbMancheParPoule = tour.division.DIV_NB_MANCHE_POULE;
                int nbJoueur = p.grille_rencontre.GRIL_NB_EQUIPE;

                // Group full: the current table is added to the document and a new one is started.
                // The first block of the new group takes this branch, so it gets no separator line
                // above it.
                if (nbPouleParTableau == NbpoulesParFeuille)
                {
                    nbPouleParTableau = 0;
                    //Ajout la table claissement poule dans le document
                    CurrentDocument.Add(maintable);

                    // Inside the loop there is always a poule still to render, so this holds
                    // whenever a flush happens. The page break therefore comes between groups, and
                    // the final table added after the loop is not followed by one.
                    if (indPouls < Data.Count())
                    {
                        CurrentDocument.Add(new AreaBreak(AreaBreakType.NEXT_PAGE));
                    }

                    maintable = new Table(1).SetVerticalAlignment(VerticalAlignment.TOP);
                }
                else
                {
                    // Separator only between blocks of the same group. The first block of a table
                    // has no line above it.
                    if (nbPouleParTableau != 0)
                    {
                        var sep = new SolidLine(0.5f);
                        sep.SetColor(iText.Kernel.Colors.ColorConstants.GRAY);
                        // Grey 0.5 pt line at 90% width, centred, with 5 mm above and below.
                        var cutLine = new LineSeparator(sep).SetWidth(new UnitValue(UnitValue.PERCENT, 90)).SetMarginTop(mmToPoint(5)).SetMarginBottom(mmToPoint(5))
                            .SetHorizontalAlignment(HorizontalAlignment.CENTER);
                        maintable.AddCell(new Cell().SetPadding(0).Add(cutLine).SetBorder(Border.NO_BORDER));
                    }
                }

                // Match data for the poule. A failed lookup aborts the whole export with an
                // ApplicationException instead of skipping the poule.
                var workSayWinlosePartie = divisionService.GettableaupartieBeanOfpoule(DbContext, p);
                if (!workSayWinlosePartie.IsOk)
                {
                    throw new ApplicationException(Resources.PDF_Results_tableaupartieNotFound_Error);
                }
                var tableauPartieBeans = workSayWinlosePartie.Data;

                // Entrants of the poule, looked up with its tableau id. A failure aborts the
                // export the same way.
                var worksayInscription = divisionService.SearchinscriptionBean(DbContext, p, p.TAB_ID);
                if (!worksayInscription.IsOk)
                {
                    throw new ApplicationException(Resources.PDF_Results_tableaupartieNotFound_Error);
                }
                var inscriptionBeans = worksayInscription.Data;

                string lbPoule = p.POUL_LB;
                // In a criterium, the poule label gains its own tableau's group number.
                if (isCriterium)
                {
                    lbPoule += $" - {Resources.Groupe} {p.tableau.TAB_NB_GROUPE}";
                }

                // Title in the form competition / division / tour / poule.
                var lbTitre = lbEpreuve + " / " + lbDivision + " / " + lbTour + " / " + lbPoule;

                var tableauTitre = new Table(1).SetFontSize(10);
                // 194 mm wide, equal to the column sums of the two entrant tables below.
                tableauTitre.AddCell(new Cell().
                    SetBorder(Border.NO_BORDER).
                    SetWidth(mmToPoint(194)).
                    Add(new Paragraph(lbTitre).
                        SetUnderline().
                        SetFont(bold).
                        SetTextAlignment(TextAlignment.CENTER)));

                // Column header strip. The widths (8+54+12+20+10+10+18+54+8 = 194 mm) must match
                // the entrant table so headings sit over their values.
                var poule_commentaire = new Table(new float[] { mmToPoint(8),mmToPoint(54),mmToPoint (12),mmToPoint(20),
                    mmToPoint(10),mmToPoint(10),mmToPoint (18),mmToPoint(54),mmToPoint(8) });

                // Nine headings in the same order as the nine cells of each entrant row, framed by
                // 2 pt black lines above and below.
                poule_commentaire.
                                SetMargin(0).
                                   SetFontSize(7).
                                   SetTextAlignment(TextAlignment.CENTER).
                                   SetBorderBottom(new SolidBorder(ColorConstants.BLACK, 2f)).
                                   SetBorderTop(new SolidBorder(ColorConstants.BLACK, 2f)).
                                   AddCell(new Cell().
                                   SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Rang"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Nom"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Dossard"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("N° Licence"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Clt"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Points"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("N° club"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Club"))).
                                       AddCell(new Cell().
                                       SetBorder(Border.NO_BORDER).
                                       Add(new Paragraph("Cat")));

                // Same nine widths as the header strip. Every entrant row must add exactly nine
                // cells to keep the columns aligned.
                var inscriptions = new Table(new float[] { mmToPoint(8),mmToPoint(54),mmToPoint (12),mmToPoint(20),
                    mmToPoint(10),mmToPoint(10),mmToPoint (18),mmToPoint(54),mmToPoint(8) }).SetFontSize(8)
           .SetMargin(0);

                // Chargement des inscription
                foreach (var item in inscriptionBeans.OrderBy(insc => insc.Positionpoule))
                {
                    // Chosen per entrant from the division's corporate flag.
                    var numclubE = isCorpo ? item.NumclubCorpo : item.Numclub;
                    var nomclubE = isCorpo ? item.clubCorpo : item.club;
                    // Rows in poule position order. Cells have only left and right borders, so the
                    // columns are separated by vertical lines. The bordered cell in topTable
                    // closes the box. Points are cast to int, so 1234.6 prints as "1234", and a
                    // null value prints blank.
                    inscriptions.SetMargin(0).AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.Positionpoule.ToString()))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.NomComplet))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.Dossard.ToString()))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.NumLicence))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.classement))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.NbPoint.HasValue ? ((int)item.NbPoint).ToString() : ""))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(numclubE))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(nomclubE))).
                        AddCell(new Cell().SetPadding(0).SetTextAlignment(TextAlignment.CENTER).
                        SetBorderBottom(Border.NO_BORDER).
                        SetBorderTop(Border.NO_BORDER).
                        SetBorderLeft(br).
                        SetBorderRight(br).
                        Add(new Paragraph(item.CategorieSportiveCode)));
                }

                // The two name columns share what is left of 167 mm after the set and player
                // columns. With 5 sets and 4 players: (167 - 30 - 18.4) / 2 = 59.3 mm each.
                float wColManche = mmToPoint(((167 - nbMancheParPoule * 6 - nbJoueur * 4.6f) / 2));
                // Fixed columns: row label, table number, time, forfeit 1, then the two names,
                // then forfeit 2. With the name columns the table always totals 32 + 167 = 199 mm.
                List<float> colums = new List<float> { mmToPoint(8), mmToPoint(6), mmToPoint(8), mmToPoint(5), wColManche, wColManche, mmToPoint(5) };
                for (int i = 0; i < nbMancheParPoule; i++)
                {
                    colums.Add(mmToPoint(6));
                }
                for (int i = 0; i < nbJoueur; i++)
                {
                    colums.Add(mmToPoint(4.6f));
                }
                float[] cellWidth = colums.ToArray();

                // Creation du tableau partie
                var tpartie = new Table(cellWidth).
                    SetFontSize(8).
                    SetPadding(0).
                    SetTextAlignment(TextAlignment.CENTER);

                // Heading row with 7 fixed headings, then set numbers 1..n, then J1..Jn, matching
                // the 7 + sets + players columns built above.
                tpartie.AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph(""))).
                    AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph("Tab"))).
                    AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph("Heure"))).
                    AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph("F"))).
                    AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph("Joueur 1"))).
                    AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph("Joueur 2"))).
                    AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph("F")));

                for (int i = 1; i <= nbMancheParPoule; i++)
                {
                    tpartie.AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph($"{i}")));
                }

                for (int i = 1; i <= nbJoueur; i++)
                {
                    tpartie.
                        AddCell(new Cell().SetFontSize(7).SetPadding(0).Add(new Paragraph($"J{i}").SetMargin(0)));
                }

                // One row per match, ordered by the bean's tableau value.
                foreach (var tableauBean in tableauPartieBeans.OrderBy(tableauBean => tableauBean.tableau))
                {
                    // A match with no time shows a blank cell. ToShortTimeString formats with the
                    // current culture.
                    string currentHeureTableau = tableauBean.Heure != null ? tableauBean.Heure.Value.ToShortTimeString() : "";

                    // The winner's name is set in Helvetica-Bold and the other in the document
                    // default font.
                    PdfFont j1 = tableauBean.Isjoueur1Win ? bold : this.CurrentPdfDocument.GetDefaultFont();
                    PdfFont j2 = tableauBean.Isjoueur2Win ? bold : this.CurrentPdfDocument.GetDefaultFont();

                    // The font size for each name is computed against the name column width less 2
                    // points, starting from 7.
                    var tt1J1 = GetFontSizeTextFit(tableauBean.inscription1.NomComplet, wColManche - 2, 7);
                    var tt1J2 = GetFontSizeTextFit(tableauBean.inscription2.NomComplet, wColManche - 2, 7);

                    // The seven fixed cells come in the same order as the headings. Each forfeit
                    // shows a checked or unchecked box image.
                    tpartie.AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add(new Paragraph(tableauBean.Lbpartie))).
                          AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add(new Paragraph(tableauBean.NbTable ?? ""))).
                          AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add(new Paragraph(currentHeureTableau))).
                          AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add((tableauBean.IsForfait1 ? ImageCheckBoxChecked : ImageCheckBoxUnChecked))).
                          AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).
                                                                    SetFont(j1).
                                                                    SetFontSize(tt1J1).
                                                                    Add(new Paragraph(tableauBean.inscription1.NomComplet))
                                                                    ).
                          AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).
                                                                    SetFont(j2).
                                                                    SetFontSize(tt1J2).
                                                                    Add(new Paragraph(tableauBean.inscription2.NomComplet))).
                          AddCell(new Cell().SetPadding(0).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add((tableauBean.IsForfait2 ? ImageCheckBoxChecked : ImageCheckBoxUnChecked)));

                    // One score cell per set, taken from the matching manche1..manche7 property.
                    for (int i = 1; i <= nbMancheParPoule; i++)
                    {
                        switch (i)
                        {
                            case 1:
                                // When the negative flag is true, "-0" is printed instead of the
                                // stored score. A null flag counts as not set, because of the ==
                                // true test.
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche1Negatif == true ? "-0" : tableauBean.manche1.ToString())));
                                break;
                            case 2:
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche2Negatif == true ? "-0" : tableauBean.manche2.ToString())));
                                break;
                            case 3:
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche3Negatif == true ? "-0" : tableauBean.manche3.ToString())));
                                break;
                            case 4:
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche4Negatif == true ? "-0" : tableauBean.manche4.ToString())));
                                break;
                            case 5:
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche5Negatif == true ? "-0" : tableauBean.manche5.ToString())));
                                break;
                            case 6:
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche6Negatif == true ? "-0" : tableauBean.manche6.ToString())));
                                break;
                            case 7:
                                tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.IsManche7Negatif == true ? "-0" : tableauBean.manche7.ToString())));
                                break;
                            default:
                                break;
                        }
                    }

                    // Only the columns of the two players in this match hold a value. The others
                    // are filled grey. Example: positions 1 and 3 in a 4-player poule open J1 and
                    // J3 and grey out J2 and J4.
                    for (int i = 1; i <= nbJoueur; i++)
                    {
                        if ((tableauBean.inscription1.Positionpoule == i) || (tableauBean.inscription2.Positionpoule == i))
                        {
                            // ListNumjoueurWin is indexed by poule position minus one, so J1 reads
                            // index 0. Null prints blank.
                            tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph(tableauBean.ListNumjoueurWin[i - 1] ?? "")));
                        }
                        else
                        {
                            tpartie.AddCell(new Cell().SetPadding(0).SetBackgroundColor(ColorConstants.GRAY));
                        }
                    }
                }

                // Totals row: a borderless 7-column spacer, then the total-points label spanning
                // the set columns, so the totals fall under J1..Jn.
                tpartie.
                    AddCell(new Cell(1, 7).
                    SetBorder(Border.NO_BORDER)).
                    AddCell(new Cell(1, nbMancheParPoule).SetTextAlignment(TextAlignment.RIGHT).Add(new Paragraph(Resources.PDF_TotalPoints)));

                for (int i = 1; i <= nbJoueur; i++)
                {
                    // A player with no value in any match gets an empty total cell instead of 0.
                    var tpbean = tableauPartieBeans.FirstOrDefault(b => !string.IsNullOrWhiteSpace(b.ListNumjoueurWin[i - 1]));
                    if(tpbean!=null)
                    {
                        // Sums the player's values across all matches, treating blanks as 0. "2",
                        // "" and "1" give 3. Convert.ToInt16 throws FormatException on a
                        // non-numeric value.
                        int total = tableauPartieBeans.Sum(b => string.IsNullOrWhiteSpace(b.ListNumjoueurWin[i - 1]) ? 0 : Convert.ToInt16(b.ListNumjoueurWin[i - 1]));
                        tpartie.AddCell(new Cell().SetPadding(0).Add(new Paragraph($"{total}")));
                    }
                    else
                    {
                        tpartie.AddCell(new Cell().SetPadding(0));

                    }
                }

                // Creation du classement de poule
                var t3 = new Table(1);

                // Ranking table: player name 50 mm, rank 10 mm, forfeit 10 mm.
                var t4 = new Table(new float[] {
                    mmToPoint(50), mmToPoint(10), mmToPoint(10) }).SetFontSize(7).SetPadding(0).SetTextAlignment(TextAlignment.CENTER);

                // The outer borders of the heading cells are removed. The single cell of t3 draws
                // the frame instead, so edges are not doubled.
                t4.AddCell(new Cell().SetPadding(0).SetBorderTop(Border.NO_BORDER).SetBorderLeft(Border.NO_BORDER).Add(new Paragraph(Resources.PDF_Player))).
    AddCell(new Cell().SetPadding(0).SetBorderTop(Border.NO_BORDER).Add(new Paragraph(Resources.PDF_poule_Rang))).
    AddCell(new Cell().SetPadding(0).SetBorderTop(Border.NO_BORDER).SetBorderRight(Border.NO_BORDER).Add(new Paragraph(Resources.PDF_Forfait)));

                // The ranking lookup receives only the poule, not DbContext. A failure aborts the
                // export.
                var workSay = divisionService.GetclassementBeanOfpoule(p);
                if (!workSay.IsOk)
                {
                    throw new ApplicationException(Resources.PDF_Results_classementNotFound_Error);
                }
                var classementBeans = workSay.Data;
                // Rows in ascending rank order. Each row has only its inner vertical borders, and
                // the forfeit column shows a checkbox image.
                foreach (var classementBean in classementBeans.OrderBy(classementBean => classementBean.classement))
                {
                    t4.AddCell(new Cell().SetPadding(0).SetBorderLeft(Border.NO_BORDER).SetBorderBottom(Border.NO_BORDER).SetBorderTop(Border.NO_BORDER).Add(new Paragraph(classementBean.NomComplet))).
                          AddCell(new Cell().SetPadding(0).SetBorderBottom(Border.NO_BORDER).SetBorderTop(Border.NO_BORDER).Add(new Paragraph(classementBean.classement.ToString()))).
                          AddCell(new Cell().SetPadding(0).SetBorderRight(Border.NO_BORDER).SetBorderBottom(Border.NO_BORDER).SetBorderTop(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).Add((classementBean.BoolForfait ? ImageCheckBoxChecked : ImageCheckBoxUnChecked)));
                }

                // Ajout du tableau claissement poule dans le tableau de classement de poule
                t3.AddCell(new Cell().SetPadding(0).Add(t4));

                // Stacks the block parts in order: title, headings, entrants, match grid, ranking.
                var topTable = new Table(1);

                // Only the entrant cell keeps its default border. It closes the box around the
                // vertical column lines drawn by the entrant cells.
                topTable.AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).Add(tableauTitre)).
      AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).Add(poule_commentaire)).
      AddCell(new Cell().SetPadding(0).Add(inscriptions)).
      AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).Add(tpartie)).
      AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).Add(t3));

                // Indique la hauteur de chaque plateaux 
                var myCell = new Cell().SetPadding(0).Add(topTable).SetBorder(Border.NO_BORDER);
                // With several poules per page each block gets the same fixed height, so the
                // blocks are evenly spaced. With one per page the block keeps its content height.
                if (NbpoulesParFeuille > 1)
                {
                    myCell.SetHeight(mmToPoint(hauteurCase));
                }

                maintable.AddCell(myCell);

                // Counted after the block is added, so the next iteration compares the filled
                // count against NbpoulesParFeuille.
                nbPouleParTableau++;
                indPouls++;
            }

            //Ajout du dernier tableau
            CurrentDocument.Add(maintable);
        }
    }
}
