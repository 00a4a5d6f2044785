/*
 * Renders the final ranking sheet of one table as a PDF by overriding the header, footer and body
 * hooks of PDFGenericNew. The constructor keeps the table and its round, and all three overrides
 * read through them to the division and event, none of which is null-checked. The header stacks
 * the event label, the division label on the pot colour and the round label (with the group count
 * for criterium events), and places the print timestamp and logo on the right. The footer prints
 * fixed text and the page number. The body lists the registrations from Data, sorted by table
 * ranking, with two extra columns for criterium events.
 */
using Newtonsoft.Json;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;


namespace QuadaVan.Exchange.Export.PDF2
{
    public class PDFClassementTableau : PDFGenericNew<IEnumerable<inscriptionBean>>
    {
        /// <summary>
        /// Table being ranked; supplies the pot colour and the group count shown in the header.
        /// </summary>
        private tableau _tableau { get; set; }

        /// <summary>
        /// Round of _tableau, cached once; its division and event drive every layout switch in the
        /// header and body.
        /// </summary>
        private tour tour { get; set; }

        /// <summary>
        /// The footer resource text and the registrations go to the base class. tableau must not be
        /// null, because tableau.tour is read immediately.
        /// </summary>
        public PDFClassementTableau(miteroEntities pDbContext, IEnumerable<inscriptionBean> pData, tableau tableau) : base(pDbContext, Resources.PDF_classement_tableau_Final_Footer, pData)
        {
            _tableau = tableau;
            tour = tableau.tour;
        }

        protected override iText.Layout.Element.Cell GetHeader()
        {
            // True only when the event flag equals the criterium constant; it appends the group
            // count to the round label.
            bool boolPoule = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;
            // Bottom and right edges use this 2 pt border while top and left use the 1 pt one, so
            // each rounded box looks heavier on two sides.
            var border = new iText.Layout.Borders.SolidBorder(iText.Kernel.Colors.ColorConstants.GRAY, 2f); // Settings
            var border2 = new iText.Layout.Borders.SolidBorder(iText.Kernel.Colors.ColorConstants.GRAY, 1f); // Settings
            var border3 = new iText.Layout.Properties.BorderRadius(2);  // Settings

            string N1 = tour.division.epreuve.EPRV_LB;
            string N2 = tour.division.DIV_LB;
            // Null when the table has no pot or the first pot has no colour code, which leaves the
            // division box white.
            string couleur = _tableau.pot_tableau.FirstOrDefault()?.POTTAB_CODE_COULEUR;

            iText.Kernel.Colors.Color bgCouleur = iText.Kernel.Colors.ColorConstants.WHITE;
            if (couleur != null)
            {
                // HTML-style colour text such as "#FF0000" is parsed here; a string that cannot be
                // parsed makes the call throw and stops the header.
                Color drawColor = System.Drawing.ColorTranslator.FromHtml(couleur);
                bgCouleur = new iText.Kernel.Colors.DeviceRgb(drawColor);
            }

            var N3 = tour.TOUR_LB;
            // For example, a round label "Tour 1" on a table with TAB_NB_GROUPE 3 becomes "Tour 1
            // - " followed by the group resource text and "3".
            if (boolPoule) { N3 += string.Format(" - {0} {1}", Resources.PDF_poule_Groupe, _tableau.TAB_NB_GROUPE); }

            // Six 20 mm columns make a 120 mm grid, and each row's spans add up to six: N1 across
            // all six, then a spacer, N2 across four (80 mm) and a spacer, then two spacers around
            // N3 over two (40 mm). Each text shrinks to its box width minus 8 points, starting at
            // 13 or 11 pt. Box heights subtract 2 points to absorb the Div's 1 pt margin on each
            // side.
            var h1 = new iText.Layout.Element.Table(new float[] { mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20) })
               .AddCell(new iText.Layout.Element.Cell(1, 6).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER)
                    .Add(new iText.Layout.Element.Div().SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.MIDDLE).SetPadding(0f).SetMargin(1f).SetHeight(mmToPoint(7) - 2) // Haut de la page
                        .Add(new iText.Layout.Element.Paragraph(N1).SetMargin(0f).SetFontSize(GetFontSizeTextFit(N1, mmToPoint(120) - 8, 13)))
                        .SetBorderBottom(border).SetBorderLeft(border2).SetBorderRight(border).SetBorderTop(border2).SetBorderRadius(border3)
                    )
               ).AddCell(new iText.Layout.Element.Cell().SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(7) - 2)) // Space
                .AddCell(new iText.Layout.Element.Cell(1, 4).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER)
                     .Add(new iText.Layout.Element.Div().SetBackgroundColor(bgCouleur).SetPadding(0f).SetMargin(1f).SetHeight(mmToPoint(7) - 2) // Haut de la page
                        .Add(new iText.Layout.Element.Paragraph(N2).SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.MIDDLE).SetMargin(0f).SetFontSize(GetFontSizeTextFit(N2, mmToPoint(80) - 8, 13)))
                        .SetBorderBottom(border).SetBorderLeft(border2).SetBorderRight(border).SetBorderTop(border2).SetBorderRadius(border3)
                    )
               ).AddCell(new iText.Layout.Element.Cell().SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(7) - 2)) // Space
                .AddCell(new iText.Layout.Element.Cell(1, 2).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(6) - 2)) // Space
                .AddCell(new iText.Layout.Element.Cell(1, 2).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER)
                    .Add(new iText.Layout.Element.Div().SetVerticalAlignment(iText.Layout.Properties.VerticalAlignment.MIDDLE).SetPadding(0f).SetMargin(1f).SetHeight(mmToPoint(6) - 2) // Haut de la page
                        .Add(new iText.Layout.Element.Paragraph(N3).SetMargin(0f).SetFontSize(GetFontSizeTextFit(N3, mmToPoint(40) - 8, 11)))
                        .SetBorderBottom(border).SetBorderLeft(border2).SetBorderRight(border).SetBorderTop(border2).SetBorderRadius(border3)
                    )
               ).AddCell(new iText.Layout.Element.Cell(1, 2).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(6) - 2)); // Space

            // Ligne du bas du header - CONTIENT l'édition et le Logo
            var table2 = new iText.Layout.Element.Table(new float[] { mmToPoint(40) })
                .AddCell(new iText.Layout.Element.Cell().SetBorder(iText.Layout.Borders.Border.NO_BORDER).Add(new iText.Layout.Element.Paragraph(DateTime.Now.ToString("dd/MM/yyyy HH:mm")).SetFontSize(6).SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT)))
                .AddCell(new iText.Layout.Element.Cell().SetBorder(iText.Layout.Borders.Border.NO_BORDER).Add(ImageLogo.SetHorizontalAlignment(iText.Layout.Properties.HorizontalAlignment.RIGHT)));

            // The same 8 mm side margin is used by the footer and the body, so the three areas
            // line up.
            var marginLR = mmToPoint(8);

            // Three columns of 40 + 120 + 40 = 200 mm: an empty left cell, the h1 title grid in
            // the middle and the date/logo table on the right, all with a fixed row height of 24
            // mm.
            var table1 = new iText.Layout.Element.Table(new float[] { mmToPoint(40), mmToPoint(120), mmToPoint(40) })
                .SetMarginTop(0f).SetMarginLeft(marginLR).SetMarginRight(marginLR).SetMarginBottom(0f) // marge par défaut en bas géré par le footer (pour recevoir le n/n° de page)
                // Première ligne de la page
                .SetPadding(0f)
                .AddCell(new iText.Layout.Element.Cell().SetPadding(0f).SetMargin(0f).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetHeight(mmToPoint(24)))
                .AddCell(new iText.Layout.Element.Cell().SetPadding(0f).SetMargin(0f).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetHeight(mmToPoint(24)).Add(h1))
                .AddCell(new iText.Layout.Element.Cell().SetPadding(0f).SetMargin(0f).SetBorder(iText.Layout.Borders.Border.NO_BORDER).SetHeight(mmToPoint(24)).Add(table2));

            // The base class expects a Cell, so the header table is wrapped in a borderless one.
            var cell = new iText.Layout.Element.Cell().Add(table1).SetBorder(iText.Layout.Borders.Border.NO_BORDER);
            return cell;
        }

        /// <summary>
        /// Two 100 mm halves: the fixed footer resource text on the left and "Page n" on the right,
        /// where n is this page's number in pdfDoc; no page total is printed.
        /// </summary>
        protected override iText.Layout.Element.Cell GetFooter(iText.Kernel.Pdf.PdfDocument pdfDoc, iText.Kernel.Pdf.PdfPage pdfPage)
        {
            var marginLR = mmToPoint(8);

            // The right margin is written as mmToPoint(8) directly, the same value as marginLR.
            var table = new iText.Layout.Element.Table(new float[] { mmToPoint(100), mmToPoint(100) })
                .SetMarginTop(0f).SetMarginRight(mmToPoint(8)).SetMarginLeft(marginLR).SetMarginBottom(0f)
                .SetPadding(0f)
                .AddCell(new iText.Layout.Element.Cell().SetBorder(iText.Layout.Borders.Border.NO_BORDER).Add(new iText.Layout.Element.Paragraph(Resources.PDF_classement_tableau_Final_Footer)).SetTextAlignment(iText.Layout.Properties.TextAlignment.LEFT).SetFontSize(6))
                .AddCell(new iText.Layout.Element.Cell().SetBorder(iText.Layout.Borders.Border.NO_BORDER).Add(new iText.Layout.Element.Paragraph(string.Format("Page {0}", pdfDoc.GetPageNumber(pdfPage)))).SetTextAlignment(iText.Layout.Properties.TextAlignment.RIGHT).SetFontSize(6));

            // Wrapped in a borderless Cell, as in GetHeader.
            var cell = new iText.Layout.Element.Cell().Add(table).SetBorder(iText.Layout.Borders.Border.NO_BORDER);
            return cell;
        }

        /// <summary>
        /// Builds a single table whose header cells and per-row cells must match the width list in
        /// count and order, because iText fills cells left to right and wraps by column count.
        /// </summary>
        protected override void CreateBody()
        {
            // Contenu
            CurrentDocument.SetFontSize(8);
            // Margins in iText order are top 40 mm, right 8 mm, bottom 15 mm, left 8 mm, so body
            // content starts below the 24 mm header row and ends above the footer.
            CurrentDocument.SetMargins(mmToPoint(40), mmToPoint(8), mmToPoint(15), mmToPoint(8));

            // When this is true, the club column shows the corporate club name instead of the
            // regular club.
            bool boolCorpo = Convert.ToBoolean(tour.division.DIV_BL_CORPO);
            bool boolPoule = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;
            bool boolDouble = tour.division.DIV_BL_DOUBLE == 1;

            // The built-in Helvetica-Bold font is used only for the column titles.
            var font = iText.Kernel.Font.PdfFontFactory.CreateFont("Helvetica-Bold");

            // Name and club shrink from 57 to 45 mm in criterium mode to make room for two extra
            // columns. Both layouts total 193 mm: 12+14+15+57+57+10+14+14, or
            // 12+14+15+45+45+10+14+14+14+10.
            float w1 = mmToPoint(boolPoule ? 45 : 57);
            float w2 = mmToPoint(boolPoule ? 45 : 57); // Club(Corpo)

            var _w = new List<float> { mmToPoint(12), mmToPoint(14), mmToPoint(15), w1, w2, mmToPoint(10), mmToPoint(14), mmToPoint(14) };
            // These two widths belong to the "Pts CFI" and "Lettre" columns added below under the
            // same condition.
            if (boolPoule) { _w.Add(mmToPoint(14)); _w.Add(mmToPoint(10)); }
            iText.Layout.Element.Table table = new iText.Layout.Element.Table(_w.ToArray())
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Rang")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Dossard")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("N° Lic")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Nom")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Club")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Cat")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Pts Clt")))
                .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Clt")));
            // Must follow the same condition as the width list; a count mismatch would shift every
            // later cell into the wrong column.
            if (boolPoule)
            {
                table.AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Pts CFI")))
                     .AddCell(new iText.Layout.Element.Cell().SetFont(font).SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph("Lettre")));
            }

            // Sorts by ascending table ranking, mapping a null ranking to int.MaxValue so unranked
            // entries go last. OrderBy is stable, so unranked entries keep their input order.
            var inscrits = Data.OrderBy(listItemSource => (listItemSource.classementtableau == null) ? int.MaxValue : listItemSource.classementtableau);
            foreach (var itemList in inscrits)
            {
                // The chosen name is also the one measured for font fitting on the next lines.
                string xlClub = boolCorpo ? itemList.clubCorpo : itemList.club;
                // Name and club start at 8 pt, the document size, and shrink to fit their column
                // width minus 2 points, so long names stay on one line instead of widening the
                // row.
                var sizeNp = GetFontSizeTextFit(itemList.NomComplet, w1 - 2, 8);
                var sizeClub = GetFontSizeTextFit(xlClub, w2 - 2, 8);

                // Each row adds eight cells in header order. Dossard.Value requires every
                // registration to have a bib number. A null category becomes an empty cell, and
                // the (int) cast on NbPoint drops any fractional part, so 1234.7 prints as 1234.
                table.AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.Strclassementtableau)))
              .AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.Dossard.Value.ToString())))
              .AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.NumLicence)))
              .AddCell(new iText.Layout.Element.Cell().SetFontSize(sizeNp).Add(new iText.Layout.Element.Paragraph(itemList.NomComplet)))
              .AddCell(new iText.Layout.Element.Cell().SetFontSize(sizeClub).Add(new iText.Layout.Element.Paragraph(xlClub)))
              .AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph((itemList.CategorieSportiveCode == null) ? "" : itemList.CategorieSportiveCode)))
              .AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.NbPoint.HasValue ? ((int)itemList.NbPoint.Value).ToString() : "")))
              .AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.classement)));
                // Adds the two criterium-only cells for each row, matching the two extra header
                // cells and widths.
                if (boolPoule)
                {
                    table.AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.StrPointstableau)))
                         .AddCell(new iText.Layout.Element.Cell().SetTextAlignment(iText.Layout.Properties.TextAlignment.CENTER).Add(new iText.Layout.Element.Paragraph(itemList.Lettre)));
                }
            }

            // Création du tableau
            CurrentDocument.Add(table);

        }
    }
}
