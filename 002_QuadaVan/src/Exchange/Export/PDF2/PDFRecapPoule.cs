/*
 * Builds a PDF recap of the groups in one draw. Each group gets a title row with its earliest
 * match time and the tables its matches use, followed by one row per entrant. The constructor
 * reads the draw and round from the first group. GetHeader uses them to print the event, division
 * and round labels above a row of column headings whose nine widths match the entrant rows built
 * in CreateBody. CreateBody walks the groups in numeric code order, keeps a running height budget
 * for the current page, and breaks to a new page before a group that would not fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using iText.IO.Font.Constants;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Layout;
using iText.Layout.Properties;
using iText.Layout.Renderer;
using iText.Kernel.Colors;
using iText.IO.Image;
using System.Drawing;
using iText.Layout.Splitting;

namespace QuadaVan.Exchange.Export.PDF2
{
    /// <summary>
    /// Data holds one entry per group: the group as the key and its entries as the list. Only the
    /// first key's draw and round are read, so the header labels on every page describe that draw.
    /// </summary>
    public class PDFRecapPoule : PDFGenericNew<IEnumerable<KeyValuePair<poule, List<inscriptionBean>>>>
    {
        private tour tour { get; set; }
        private tableau tableau { get; set; }

        /// <summary>
        /// Data.First() throws on an empty sequence, so at least one group must be passed. The
        /// round is reached through the first group's draw.
        /// </summary>
        public PDFRecapPoule(IEnumerable<KeyValuePair<poule, List<inscriptionBean>>> pData) : base(Properties.Resources.PDF_poule_Footer, pData)
        {
            this.tour = Data.First().Key.tableau.tour;
            this.tableau = Data.First().Key.tableau;
        }

        protected override Cell GetHeader()
        {
            // For criterium events, the round label gets " - ", the group resource text and the
            // draw's TAB_NB_GROUPE appended.
            bool isCrit = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;
            Border solidBorder = new SolidBorder(ColorConstants.GRAY, 2);
            Border solidBorder2 = new SolidBorder(ColorConstants.GRAY, 1);
            BorderRadius borderRadius = new BorderRadius(2);

            // Only the first pot entry's colour code is used. With no pot entry or a null code,
            // the division box stays white. ColorTranslator.FromHtml parses HTML colour strings
            // such as "#FF0000" or named colours.
            var codeCouleur = tableau.pot_tableau.FirstOrDefault()?.POTTAB_CODE_COULEUR;
            iText.Kernel.Colors.Color backgroundColor = ColorConstants.WHITE;
            if (codeCouleur != null)
            {
                var couleur = ColorTranslator.FromHtml(codeCouleur);
                backgroundColor = new DeviceRgb(couleur);
            }

            var EPRV_LB = tour.division.epreuve.EPRV_LB;
            var DIV_LB = tour.division.DIV_LB;
            var TOUR_LB = tour.TOUR_LB;

            if (isCrit)
            {
                TOUR_LB += string.Format(" - {0} {1}", Properties.Resources.PDF_poule_Groupe, Data.First().Key.tableau.TAB_NB_GROUPE);
            }

            // Six 20 mm columns make a 120 mm block. The event label spans all six. The division
            // label spans the middle four (80 mm) between two blank cells, and the round label
            // spans the middle two (40 mm) between blank two-column cells. Each row must fill
            // exactly six columns, or the following cells shift.
            Table table_contentHeader = new Table(new float[]
            {
                mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20)
            });

            // Each label's size comes from GetFontSizeTextFit, given the width of its span minus 8
            // points and a starting size of 13, 13 or 11.
            float fontSize1 = GetFontSizeTextFit(EPRV_LB, mmToPoint(120) - 8, 13);
            float fontSize2 = GetFontSizeTextFit(DIV_LB, mmToPoint(80) - 8, 13);
            float fontSize3 = GetFontSizeTextFit(TOUR_LB, mmToPoint(40) - 8, 11);

            table_contentHeader.AddCell(new Cell(1, 6).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetTextAlignment(TextAlignment.CENTER)
                .Add(new Div().SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetMargin(1).SetHeight(mmToPoint(7) - 2).Add(new Paragraph(EPRV_LB).SetMargin(0).SetFontSize(fontSize1)).SetBorderBottom(solidBorder).SetBorderLeft(solidBorder2).SetBorderRight(solidBorder).SetBorderTop(solidBorder2).SetBorderRadius(borderRadius))
            ).AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).SetHeight(mmToPoint(7) - 2)
            ).AddCell(new Cell(1, 4).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetTextAlignment(TextAlignment.CENTER)
                .Add(new Div().SetBackgroundColor(backgroundColor).SetPadding(0).SetMargin(1).SetHeight(mmToPoint(7) - 2)
                    .Add(new Paragraph(DIV_LB).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetMargin(0).SetFontSize(fontSize2)).SetBorderBottom(solidBorder).SetBorderLeft(solidBorder2).SetBorderRight(solidBorder).SetBorderTop(solidBorder2).SetBorderRadius(borderRadius)
                )
            ).AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).SetHeight(mmToPoint(7) - 2)
            ).AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0).SetHeight(mmToPoint(6) - 2)
            ).AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetTextAlignment(TextAlignment.CENTER)
                .Add(new Div().SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetMargin(1).SetHeight(mmToPoint(6) - 2).Add(new Paragraph(TOUR_LB).SetMargin(0).SetFontSize(fontSize3)).SetBorderBottom(solidBorder).SetBorderLeft(solidBorder2).SetBorderRight(solidBorder).SetBorderTop(solidBorder2).SetBorderRadius(borderRadius))
            ).AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0).SetHeight(mmToPoint(6) - 2));

            // A single 40 mm column shows the print timestamp (day/month/year, 24-hour time) above
            // the inherited logo, both right-aligned.
            var colWith3 = this.mmToPoint(40);
            Table table_LogoImage = new Table(new float[]
            {
                colWith3
            }).AddCell(new Cell().SetBorder(Border.NO_BORDER)
                .Add(new Paragraph(DateTime.Now.ToString("dd/MM/yyyy HH:mm")).SetFontSize(6).SetTextAlignment(TextAlignment.RIGHT))
            ).AddCell(new Cell().SetBorder(Border.NO_BORDER)
                .Add(ImageLogo.SetHorizontalAlignment(HorizontalAlignment.RIGHT))
            );

            // The widths 8+54+12+20+10+10+18+54+8 mm sum to 194 mm and equal the entrant table's
            // widths in CreateBody, so each heading sits over its values.
            Table table_contentInfos = new Table(new float[]
            {
                mmToPoint(8),
                mmToPoint(54),
                mmToPoint(12),
                mmToPoint(20),
                mmToPoint(10),
                mmToPoint(10),
                mmToPoint(18),
                mmToPoint(54),
                mmToPoint(8)
            })
            .SetMargin(0).SetFontSize(6).SetTextAlignment(TextAlignment.CENTER)
            .SetBorderBottom(new SolidBorder(ColorConstants.BLACK, 2))
            .SetBorderTop(new SolidBorder(ColorConstants.BLACK, 2));

            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Rang")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Nom")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Dossard")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("N° Licence")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Clt")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Points")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("N° club")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Club")));
            table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Cat")));

            var marg = mmToPoint(8);
            // Three columns of 40, 120 and 40 mm: a blank left cell, the label block in the
            // centre, and the timestamp and logo on the right, each 24 mm high. The column-heading
            // row then spans all three.
            var table_content = new Table(new float[]
            {
                mmToPoint(40),
                mmToPoint(120),
                mmToPoint(40)
            })
            .SetMarginTop(0).SetMarginLeft(marg).SetMarginRight(marg).SetMarginBottom(0)
            .SetPadding(0);

            table_content.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)));
            table_content.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)).Add(table_contentHeader));
            table_content.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24))
                .Add(table_LogoImage)
            );
            table_content.AddCell(new Cell(1, 3)
                .SetPadding(0)
                .Add(table_contentInfos).SetBorder(Border.NO_BORDER)
            );

            return new Cell().Add(table_content).SetBorder(Border.NO_BORDER);
        }

        protected override Cell GetFooter(PdfDocument pdfDoc, PdfPage pdfPage)
        {
            // Two 100 mm halves: a fixed edition label on the left and, on the right, the number
            // pdfDoc gives for the current page, both at 6 points.
            Table table_content0 = new Table(new float[]
            {
                mmToPoint(100), mmToPoint(100)
            }).SetMarginTop(0).SetMarginRight(mmToPoint(8)).SetMarginLeft(mmToPoint(8)).SetMarginBottom(0)
                .SetPadding(0)
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph("Edition 304 (c) - IXTAVIO - SPID Déconnecté"))
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFontSize(6)
                ).AddCell(
                    new Cell().SetBorder(Border.NO_BORDER).Add( new Paragraph(string.Format("Page {0}", pdfDoc.GetPageNumber(pdfPage))))
                        .SetTextAlignment(TextAlignment.RIGHT)
                        .SetFontSize(6)
                );

            var table_content = new Cell().Add(table_content0).SetBorder(Border.NO_BORDER);
            return table_content;
        }

        protected override void CreateBody()
        {
            // This is the document-wide default size; the entrant rows and title boxes set their
            // own sizes.
            CurrentDocument.SetFontSize(10);
            // iText takes margins in the order top, right, bottom, left, so 40 mm is kept free at
            // the top of each page and 15 mm at the bottom.
            CurrentDocument.SetMargins(mmToPoint(40), mmToPoint(8), mmToPoint(15), mmToPoint(8));

            // For a corporate division, the club number and club name columns show the entrant's
            // corporate club instead.
            bool filterClubC = Convert.ToBoolean(tour.division.DIV_BL_CORPO);
            // This Helvetica Bold standard font is applied to the group label and to the time and
            // table captions.
            var font = PdfFontFactory.CreateFont(iText.IO.Font.Constants.StandardFonts.HELVETICA_BOLD);

            // hauteur is the height, in millimetres, still free on the current page; 240 is the
            // budget of a fresh page.
            float hauteur = 240;

            // Groups are sorted by POUL_CD parsed as an integer, so "10" follows "9". A
            // non-numeric code makes int.Parse throw.
            foreach (var itemPoul in Data.OrderBy((KeyValuePair<poule, List<inscriptionBean>> item) => int.Parse(item.Key.POUL_CD)))
            {
                var pPoul = itemPoul.Key;
                var pInsc = itemPoul.Value;
                // Entries with ID 0 are left out of both this count and the printed rows, so they
                // take no height.
                var Npartant = pInsc.Count(i => i.ID != 0);
                // A group with no matches has no earliest match. When several matches share the
                // earliest time, FirstOrDefault picks one of them.
                var HImpose = pPoul.tableau_parties.Select((tableau_partie obj) => obj.TABPART_DT_HEURE).DefaultIfEmpty().Min();
                var partieSi = (from partie in pPoul.tableau_parties
                                where partie.TABPART_DT_HEURE == HImpose
                                select partie).FirstOrDefault();

                var val = "";
                var col = "";

                // Time and tables are filled only when the earliest match has a table number;
                // otherwise both boxes stay empty, even if later matches have tables. col lists
                // every distinct table of the group, sorted as strings: tables "3", "1", "3", "2"
                // give "1/2/3", while "10" would sort before "2".
                if (partieSi != null && !string.IsNullOrWhiteSpace(partieSi.TABPART_NB_TABLE))
                {
                    val = string.Format("{0:HH:mm}", partieSi.TABPART_DT_HEURE);
                    col = string.Join("/", (from partie in pPoul.tableau_parties select partie.TABPART_NB_TABLE).Distinct().OrderBy(t => t));
                }

                // The estimate is 7 mm for the title row plus 5 mm per entrant row. Example: 4
                // entrants need 27 mm, so a fresh page drops from 240 to 211 (27 plus 2). After
                // eight such groups 8 mm remain, and the ninth triggers a page break.
                var hauteurEmpt = 7 + (Npartant * 5);
                // Only the height left on the current page is compared. After a break, the budget
                // is reset to 240 and then this group's height is subtracted.
                if (hauteurEmpt > hauteur)
                {
                    CurrentDocument.Add(new AreaBreak(AreaBreakType.NEXT_PAGE));
                    hauteur = 240;
                }
                hauteur = (hauteur - (hauteurEmpt + 2));

                // These are the same nine widths as the heading row in GetHeader; both lists must
                // change together, or the headings drift off their columns.
                var table_content_Infos = new Table(new float[]
                {
                    mmToPoint(8),
                    mmToPoint(54),
                    mmToPoint(12),
                    mmToPoint(20),
                    mmToPoint(10),
                    mmToPoint(10),
                    mmToPoint(18),
                    mmToPoint(54),
                    mmToPoint(8)
                });

                table_content_Infos.SetFontSize(8).SetPadding(0);

                // Rows follow Positionpoule order. Each row is 5 mm high, which both hauteurEmpt
                // and the body cell height of Npartant × 5 mm rely on.
                foreach (inscriptionBean insc in from insc in pInsc
                                                 where insc.ID != 0
                                                 orderby insc.Positionpoule
                                                 select insc)
                {
                    // The name size is fitted to the 54 mm name column from a starting size of 10.
                    // Set on the cell, it replaces the table's 8 points for that cell only.
                    var fontSize = GetFontSizeTextFit(insc.NomComplet, mmToPoint(54), 10);

                    // Points are formatted with F0, which rounds away the decimals; for example,
                    // 1234.6 prints as 1235.
                    table_content_Infos
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(string.Format("{0}", insc.Positionpoule))))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetFontSize(fontSize).Add(new Paragraph(insc.NomComplet)))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(insc.Dossard.ToString())))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(insc.NumLicence)))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(insc.classement)))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(string.Format("{0:F0}", insc.NbPoint))))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(filterClubC ? insc.NumclubCorpo : insc.Numclub)))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(filterClubC ? insc.clubCorpo : insc.club)))
                        .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(5)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(insc.CategorieSportiveCode)));
                }

                // Time/Table 
                var sizeColTBold = !string.IsNullOrWhiteSpace(col) ? GetFontSizeTextFit(col, (mmToPoint(22) - 2), 9) : 9;

                Div header7 = new Div().SetPadding(0).SetMargin(1.5F).SetHeight(mmToPoint(6)).SetBorder(new SolidBorder(ColorConstants.GRAY, 0.5F))
                    .Add(new Paragraph(val).SetMargin(0).SetFontSize(9));

                // The table list's size was fitted to its 22 mm box minus 2 points, starting from
                // 9, so a long list like "1/2/3/4/5" shrinks instead of wrapping. The time box
                // keeps a fixed 9 points.
                Div header8 = new Div().SetPadding(0).SetMargin(1.5F).SetHeight(mmToPoint(6)).SetBorder(new SolidBorder(ColorConstants.GRAY, 0.5F))
                    .Add(new Paragraph(col).SetMargin(0).SetFontSize(sizeColTBold));

                // Each group is a single-column table. Its first cell is a 6.5 mm title row of
                // five columns (120+15+22+15+22 = 194 mm) holding the bold, underlined group
                // label, the time and the tables. Its second cell is Npartant × 5 mm high and 194
                // mm wide and holds the entrant rows. The 2-point bottom margin separates
                // consecutive groups.
                CurrentDocument.Add(new Table(1).SetMarginBottom(2)
                    .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).Add(new Table(new[]
                    {
                        mmToPoint(120), mmToPoint(15), mmToPoint(22), mmToPoint(15), mmToPoint(22)
                    }).SetMargin(0)
                    .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).SetFont(font).Add(new Paragraph(pPoul.POUL_LB).SetUnderline()))
                    .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.RIGHT).SetFont(font).Add(new Paragraph(Properties.Resources.PDF_poule_Heure + ": ")))
                    .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(header7))
                    .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.RIGHT).SetFont(font).Add(new Paragraph(Properties.Resources.PDF_poule_Table + " : ")))
                    .AddCell(new Cell().SetPadding(1).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(TextAlignment.CENTER).Add(header8))))
                    .AddCell(new Cell().SetHeight(this.mmToPoint(Npartant * 5)).SetWidth(this.mmToPoint(194)).SetPadding(0).Add(table_content_Infos)));
            }
        }
    }
}
