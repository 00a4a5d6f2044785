/*
 * Renders a PDF listing of poules for one tour, built with iTextSharp tables. The page header
 * shows the epreuve, division and tour labels, a print stamp, a logo and a column-title strip.
 * Each poule then gets a title band (optional group label, poule label, start time, table number)
 * above a bordered grid with one row per player. The tour read from the first pair in the
 * constructor supplies both the header titles and the body's corpo switch. CreateBody keeps a
 * rough vertical budget and starts a new page before any poule it judges will not fit.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;

namespace QuadaVan.Exchange.Export.PDF
{
    /// <summary>
    /// The data is a sequence of poule/registration-list pairs. Order does not matter because
    /// CreateBody sorts by POUL_CD. The constructor reads the first pair, so an empty sequence
    /// fails with InvalidOperationException from First().
    /// </summary>
    public class PDFpoule : PDFGeneric<IEnumerable<KeyValuePair<poule, List<inscriptionBean>>>>
    {
        #region properties

        /// <summary>
        /// Set once in the constructor from the first pair's tableau. Every poule is printed under
        /// this tour's epreuve, division and corpo setting, so the pairs are expected to share it.
        /// </summary>
        private tour tour { get; set; }

        #endregion

        #region Constructor

        public PDFpoule(IEnumerable<KeyValuePair<poule, List<inscriptionBean>>> pData)
            : base(
               QuadaVan.Properties.Resources.PDF_poule_Footer,
               pData)
        {
            tour = Data.First().Key.tableau.tour;
        }
        #endregion

        /// <summary>
        /// Builds the repeating page header: a ten-column title grid of three rows, followed by a
        /// full-width strip holding the player-grid column titles.
        /// </summary>
        protected override PdfPTable GetHeader()
        {
            string epreuve = tour.division.epreuve.EPRV_LB;
            string division = tour.division.DIV_LB;
            string tournoi = tour.TOUR_LB;

            // Reading the second span argument of the cell helpers as the column count, the cells
            // of each of the three rows below add up to exactly ten columns.
            PdfPTable table = new PdfPTable(10);
            table.WidthPercentage = 100;
            table.SpacingAfter = 1f;


            // Blank spacer three rows high and two columns wide. With the two-column date/logo
            // block on the right, it brackets the title boxes through all three header rows.
            AddCellWithoutBorder(table, CreateCellText(""
                                     , FontBold15
                                     , 3, 2
                                     , 0.0, 0.0, 0.0, 0.0
                                     , BaseColor.BLACK));

            // A single-cell inner table gives the epreuve label its own gray, bordered box inside
            // a borderless six-column outer cell; the division and tour boxes repeat this pattern.
            PdfPTable inTable = new PdfPTable(1);
            inTable.SpacingAfter = 2.5f;
            inTable.AddCell(CreateCellTextMid(epreuve
                                      , FontBold15
                                      , 1, 1
                                      , 0.5, 1.0, 0.5, 1.0,
                                       BaseColor.LIGHT_GRAY));



            PdfPCell innerTable = new PdfPCell(inTable);
            innerTable.Colspan = 6;
            innerTable.HorizontalAlignment = Element.ALIGN_CENTER;
            innerTable.VerticalAlignment = Element.ALIGN_MIDDLE;
            AddCellWithoutBorder(table, innerTable);

            // Each space in the current-culture date/time text becomes " à ", so the output
            // depends on the machine's culture settings.
            string stringToDisplay = QuadaVan.Properties.Resources.PDF_Print + DateTime.Now.ToString().Replace(" ", " à ");
            inTable = new PdfPTable(1);
            // HorizontalAlignment 2 is iTextSharp's ALIGN_RIGHT, which pushes the print stamp to
            // the right edge above the logo.
            innerTable = CreateCellTextMid(stringToDisplay
                                  , Font6
                                  , 1, 1); innerTable.HorizontalAlignment = 2; innerTable.VerticalAlignment = Element.ALIGN_TOP;
            AddCellWithoutBorder(inTable, innerTable);

            PdfPCell cellTmp = new PdfPCell();
            cellTmp = CreateCellImageLogo(1, 1);
            AddCellWithoutBorder(inTable, cellTmp);

            // Stamp and logo are stacked in one inner table spanning three rows and two columns.
            // It holds the right edge of all three header rows, so rows two and three each need
            // only eight more columns.
            innerTable = new PdfPCell(inTable);
            innerTable.Rowspan = 3;
            innerTable.Colspan = 2;

            AddCellWithoutBorder(table, innerTable);

            // Row two: one blank, the four-column division box and one blank fill the eight
            // columns left between the two three-row blocks.
            AddCellWithoutBorder(table, CreateCellText(""
                                     , FontBold15
                                     , 1, 1
                                     , 0.0, 0.0, 0.0, 0.0
                                     , BaseColor.BLACK));

            inTable = new PdfPTable(1);
            inTable.SpacingAfter = 2.5f;
            inTable.AddCell(CreateCellTextMid(division
                                      , FontBold15
                                      , 1, 1,
                                       0.5, 1.0, 0.5, 1.0,
                                       BaseColor.LIGHT_GRAY));



            innerTable = new PdfPCell(inTable);
            innerTable.Colspan = 4;
            innerTable.HorizontalAlignment = Element.ALIGN_CENTER;
            innerTable.VerticalAlignment = Element.ALIGN_MIDDLE;
            AddCellWithoutBorder(table, innerTable);

            AddCellWithoutBorder(table, CreateCellText(""
                                     , FontBold15
                                     , 1, 1
                                     , 0.0, 0.0, 0.0, 0.0
                                     , BaseColor.BLACK));
            // Row three: two blank, the two-column tour box and two blank fill the same eight
            // columns, centering the narrower tour box.
            AddCellWithoutBorder(table, CreateCellText(""
                                     , FontBold15
                                     , 1, 2
                                     , 0.0, 0.0, 0.0, 0.0
                                     , BaseColor.BLACK));
            inTable = new PdfPTable(1);
            inTable.SpacingAfter = 2.5f;
            inTable.AddCell(CreateCellTextMid(tournoi
                                      , Font13
                                      , 1, 1,
                                       0.5, 1.0, 0.5, 1.0,
                                       BaseColor.LIGHT_GRAY));



            innerTable = new PdfPCell(inTable);
            innerTable.Colspan = 2;
            innerTable.HorizontalAlignment = Element.ALIGN_CENTER;
            innerTable.VerticalAlignment = Element.ALIGN_MIDDLE;
            AddCellWithoutBorder(table, innerTable);
            AddCellWithoutBorder(table, CreateCellText(""
                                     , FontBold15
                                     , 1, 2
                                     , 0.0, 0.0, 0.0, 0.0
                                     , BaseColor.BLACK));

            
            PdfPTable tableBody = new PdfPTable(1);
            tableBody.SpacingAfter = 2.5f;
            tableBody.WidthPercentage = 100;
            // 80 narrow columns allow fine title widths. The spans below (3+4+14+9+9+4+8+7+15+3+4)
            // add to exactly 80, so all titles sit on a single row.
            PdfPTable tableBodyHeader = new PdfPTable(80);
            tableBodyHeader.SpacingAfter = 2.5f;
            tableBodyHeader.WidthPercentage = 100;


            tableBodyHeader.AddCell(CreateCellTextMid("", Font8
                                                      , 1, 3
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Rang, Font8
                                                      , 1, 4
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Nom, Font8
                                                      , 1, 14
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Dossard, Font8
                                                      , 1, 9
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_NoLicence, Font8
                                                      , 1, 9
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellText(Properties.Resources.PDF_poule_Clst, Font8
                                                          , 1, 4
                                                          , 0.0, 0.0, 0.0, 0.0
                                                          , BaseColor.BLACK));

            tableBodyHeader.AddCell(CreateCellText(Properties.Resources.PDF_poule_Points, Font8
                                                          , 1, 8
                                                          , 0.0, 0.0, 0.0, 0.0
                                                          , BaseColor.BLACK));

            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Noclub, Font8
                                                      , 1, 7
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_club, Font8
                                                      , 1, 15
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Cat, Font8
                                                      , 1, 3
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));
            tableBodyHeader.AddCell(CreateCellTextMid(""
                                                      , Font8
                                                      , 1, 4
                                                      , 0.0, 0.0, 0.0, 0.0
                                                      , BaseColor.BLACK));


            // The wrapper keeps only two-unit top and bottom rules with no side borders, so the
            // titles read as a band across the page.
            PdfPCell cell = new PdfPCell();
            cell.AddElement(tableBodyHeader);
            cell.BorderWidthTop = 2;
            cell.BorderWidthBottom = 2;

            cell.BorderWidthLeft = 0;
            cell.BorderWidthRight = 0;

            tableBody.AddCell(cell);

            // Colspan 10 stretches the band over the whole header grid, placing it beneath the
            // three title rows.
            PdfPCell bodyTmp = new PdfPCell(tableBody);
            bodyTmp.Colspan = 10;
            AddCellWithoutBorder(table, bodyTmp);


            return table;
        }

        /// <summary>
        /// Returns the same resource text that the constructor passes to the base class.
        /// </summary>
        protected override string GetFooterLabel()
        {
            string footerLabel = QuadaVan.Properties.Resources.PDF_poule_Footer;

            return footerLabel;
        }

        /// <summary>
        /// Emits one table per poule in numeric POUL_CD order, each a title band over a 20-column
        /// player grid. Before each poule it charges an estimated height against the space left and
        /// breaks the page first if the result reaches zero or below.
        /// </summary>
        protected override void CreateBody()
        {
            // DIV_BL_CORPO decides, for every printed row, whether the corporate club number and
            // name replace the regular club columns.
            bool corpo = Convert.ToBoolean(tour.division.DIV_BL_CORPO);

            // The initial budget is the usable page height between the margins minus 60, truncated
            // to int; after a page break the budget restarts from the fixed 1060 instead.
            int nbRowToPrint = Convert.ToInt32(this.Document.Top  - this.Document.Bottom - 60f);
            int nbRowUsed = 0;

            // int.Parse gives numeric order, so code "10" follows "9" rather than preceding "2". A
            // non-numeric POUL_CD throws FormatException.
            foreach (KeyValuePair<poule, List<inscriptionBean>> kv in Data.OrderBy(item => int.Parse(item.Key.POUL_CD)))
            {
                // Estimated cost is 19 for the title band plus 13 per printed player; a poule of 4
                // players costs 19 + 4*13 = 71.
                nbRowUsed = 19; // titre, sous-titre et corpo
                // Uses the same ID != 0 filter as the printing loop, so the estimate counts
                // exactly the rows that will be drawn.
                foreach (inscriptionBean inscrit in kv.Value.Where(insc => insc.ID != 0).OrderBy(insc => insc.Positionpoule))
                {
                    nbRowUsed += 13;
                }

                // With 50 left and a cost of 71, the budget drops to -21, so the page breaks
                // before this poule is added and the new budget is 1060 - 71 = 989. A result of
                // exactly 0 also forces a new page.
                nbRowToPrint -= nbRowUsed;
                if (nbRowToPrint <= 0)
                {
                    nbRowToPrint = 1060 - nbRowUsed;
                    Document.NewPage();
                }
                poule poule = kv.Key;
                // The earliest partie gives the poule's displayed start. Min throws
                // InvalidOperationException if tableau_parties is empty.
                DateTime heureMin = poule.tableau_parties.Min(obj => obj.TABPART_DT_HEURE);
                // FirstOrDefault finds a match here because heureMin was taken from the same
                // collection.
                tableau_partie tableau_partie = poule.tableau_parties.FirstOrDefault(obj => obj.TABPART_DT_HEURE == heureMin);
                string tableau_partie_heure = "";
                string tableau_partie_table = "";

                // Time and table are shown together or not at all: a blank table number leaves
                // both gray boxes empty even when a time exists.
                if (!string.IsNullOrWhiteSpace(tableau_partie.TABPART_NB_TABLE))
                {
                    // HH:mm gives a 24-hour time such as 14:05.
                    tableau_partie_heure = $"{tableau_partie.TABPART_DT_HEURE:HH:mm}"; //Heure de la poule
                    tableau_partie_table = tableau_partie.TABPART_NB_TABLE; // Table de la poule
                }

                PdfPTable table = new PdfPTable(1);
                table.WidthPercentage = 100;
                // Ten columns: group label 3 + poule label 3 + four one-column cells for the time
                // and table captions and values.
                PdfPTable tableHeader = new PdfPTable(10);
                tableHeader.WidthPercentage = 100;

                PdfPCell cellTitre1 = null; ;
                PdfPCell cellTitre2 = null;
                // The group label appears only for CRITERIUM epreuves. Other epreuves get an empty
                // cell of the same three-column width, so the poule label keeps its position.
                cellTitre1 = (tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM) 
                    ? CreateCellText(Properties.Resources.PDF_poule_Groupe + " " + poule.tableau.TAB_NB_GROUPE,
                                            FontUnderline10,
                                            1, 3) 
                                            : CreateCellText("",
                                                             FontUnderline10,
                                                              1, 3);

                cellTitre2 = CreateCellText(poule.POUL_LB,
                                            FontUnderline10,
                                            1, 3);
               
                PdfPCell heureClaire = CreateCellText(Properties.Resources.PDF_poule_Heure,
                                              FontBold10,
                                              1, 1);

                PdfPCell tableClaire = CreateCellText(Properties.Resources.PDF_poule_Table,
                                                FontBold10,
                                                1, 1);

                PdfPCell heure = CreateCellText(tableau_partie_heure,
                                                FontBold10,
                                                1, 1,
                                                0.5, 1.0, 0.5, 1.0,
                                                BaseColor.LIGHT_GRAY);
                heure = new PdfPCell(heure);
                heure.BorderWidth = 0;

                PdfPCell tableNb = CreateCellText(tableau_partie_table,
                                            FontBold10,
                                            1, 1,
                                            0.5, 1.0, 0.5, 1.0,
                                            BaseColor.LIGHT_GRAY);
                tableNb = new PdfPCell(tableNb);
                tableNb.BorderWidth = 0;

                cellTitre1.HorizontalAlignment = Element.ALIGN_LEFT;
                cellTitre2.HorizontalAlignment = Element.ALIGN_LEFT;
                heureClaire.HorizontalAlignment = Element.ALIGN_RIGHT;
                tableClaire.HorizontalAlignment = Element.ALIGN_RIGHT;
                heure.HorizontalAlignment = Element.ALIGN_LEFT;
                tableNb.HorizontalAlignment = Element.ALIGN_LEFT;

                // Cells are added left to right: group, poule label, Heure caption, time, Table
                // caption, table number.
                tableHeader.AddCell(cellTitre1);
                tableHeader.AddCell(cellTitre2);
                tableHeader.AddCell(heureClaire);
                tableHeader.AddCell(heure);
                tableHeader.AddCell(tableClaire);
                tableHeader.AddCell(tableNb);
                PdfPCell cellTmpTableHeader = new PdfPCell();
                // Padding resets all four sides, so it must come first; the top and bottom values
                // set next override it and leave zero side padding.
                cellTmpTableHeader.Padding = 0;

                cellTmpTableHeader.PaddingBottom = 2;
                cellTmpTableHeader.PaddingTop = 3;

                cellTmpTableHeader.AddElement(tableHeader);
                cellTmpTableHeader.BorderWidth = 0;
                table.AddCell(cellTmpTableHeader);
                // Each player row spans 1+4+2+3+1+2+2+4+1 = 20 columns, so every player occupies
                // exactly one grid row.
                PdfPTable tableBody = new PdfPTable(20);
                tableBody.WidthPercentage = 100;
                int indice = 0;

                foreach (inscriptionBean inscrit in kv.Value.Where(insc => insc.ID != 0).OrderBy(insc => insc.Positionpoule))
                {
                    indice++;
                    // Only the first row draws a top rule and only the last a bottom rule. With
                    // the side rules on each row's first and last cells, the rows form one
                    // outline. With three players, row 1 gets the top rule, row 3 the bottom rule,
                    // and row 2 neither.
                    double topBorder = indice == 1 ? 0.5 : 0.0;
                    // Counts with the same ID != 0 filter as the loop so the last printed player
                    // is recognised. Counting all of kv.Value would include ID 0 entries that are
                    // never printed.
                    double bottomBorder = indice == kv.Value.Count(insc => insc.ID != 0) ? 0.5 : 0.0;

                    // Positionpoule.Value throws InvalidOperationException for a printed player
                    // whose position is null.
                    tableBody.AddCell(CreateCellTextMid(inscrit.Positionpoule.Value.ToString(), Font8
                                                    , 1, 1,
                                                      topBorder, bottomBorder, 0.5, 0.0
                                                    , BaseColor.BLACK));

                    // Names over 22 characters drop to Font7 to gain room in the four-column cell;
                    // a 25-character name uses Font7, while a 22-character one stays in Font8.
                    bool nblines = inscrit.NomComplet.Length > 22;
                    tableBody.AddCell(CreateCellText(inscrit.NomComplet, nblines ? Font7 : Font8
                                                    , 1, 4,
                                                    topBorder, bottomBorder, 0.0, 0.0
                                                    , BaseColor.BLACK));

                    tableBody.AddCell(CreateCellTextMid(inscrit.Dossard.ToString(), Font8
                                                    , 1, 2
                                                    , topBorder, bottomBorder, 0.0, 0.0
                                                    , BaseColor.BLACK));


                    tableBody.AddCell(CreateCellTextMid(inscrit.NumLicence, Font8
                                               , 1, 3
                                               , topBorder, bottomBorder, 0.0, 0.0
                                               , BaseColor.BLACK));

                    tableBody.AddCell(CreateCellText(inscrit.classement, Font8
                                                        , 1, 1,
                                                        topBorder, bottomBorder, 0.0, 0.0
                                                        , BaseColor.BLACK));
                    // If NbPoint carries a fraction, the int cast truncates it toward zero, so
                    // 1523.7 prints as 1523.
                    tableBody.AddCell(CreateCellText(((int)inscrit.NbPoint).ToString(), Font8
                                                , 1, 2
                                                , topBorder, bottomBorder, 0.0, 0.0
                                                , BaseColor.BLACK));

                    // Both branches add 2 + 4 columns, keeping the row at 20 whichever club fields
                    // are used.
                    if (corpo)
                    {
                        tableBody.AddCell(CreateCellTextMid(inscrit.NumclubCorpo, Font8
                                                   , 1, 2
                                                   , topBorder, bottomBorder, 0.0, 0.0
                                                   , BaseColor.BLACK));

                        tableBody.AddCell(CreateCellTextMid(inscrit.clubCorpo, Font8
                                                   , 1, 4
                                                   , topBorder, bottomBorder, 0.0, 0.0
                                                   , BaseColor.BLACK));

                    }
                    else
                    {
                        tableBody.AddCell(CreateCellTextMid(inscrit.Numclub, Font8
                                                   , 1, 2
                                                   , topBorder, bottomBorder, 0.0, 0.0
                                                   , BaseColor.BLACK));

                        tableBody.AddCell(CreateCellTextMid(inscrit.club, Font8
                                                   , 1, 4
                                                   , topBorder, bottomBorder, 0.0, 0.0
                                                   , BaseColor.BLACK));

                    }

                    tableBody.AddCell(CreateCellTextMid(inscrit.CategorieSportiveCode, Font8
                                                      , 1, 1
                                                      , topBorder, bottomBorder, 0.0, 0.5
                                                      , BaseColor.BLACK));
                }

                // Zero padding and border let the grid sit flush under the title band inside the
                // single-column poule table.
                PdfPCell cellTmpTable = new PdfPCell();
                cellTmpTable.Padding = 0;
                cellTmpTable.AddElement(tableBody);
                cellTmpTable.BorderWidth = 0;
                table.AddCell(cellTmpTable);

                // Each poule reaches the document as one table, after any page break decided
                // above.
                Document.Add(table);
            }
        }
        /// <summary>
        /// Retourne la marge supérieur entre le haut de la page et la fin de la table du header
        /// </summary>
        /// <returns></returns>
        protected override float GetMarginTop()
        {
            // Fixed value in PDF units, regardless of how tall the header content turns out to be.
            float MarginTop = 35f;

            return MarginTop;
        }
    }
}
