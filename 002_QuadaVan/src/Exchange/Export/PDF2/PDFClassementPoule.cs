/*
 * Lays out a PDF ranking sheet for a set of pools (poule) that share one tableau, one titled block
 * of ranked players per pool. The constructor reads the tour and tableau from the first pool.
 * GetHeader builds the repeated page header: competition, division and round labels, a timestamp
 * with the logo, and the column titles. GetFooter prints a fixed text and the page number, and
 * CreateBody walks the pools in numeric code order. For each pool it loads registrations and
 * rankings from divisionService and adds one table, starting a new page itself when the next block
 * would not fit.
 */
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using iText.Kernel.Pdf;

namespace QuadaVan.Exchange.Export.PDF2
{
    public class PDFClassementPoule : PDFGenericNew<IEnumerable<poule>>
    {
        /// <summary>
        /// Taken from the first pool only; the header labels and the body's corpo flag both come
        /// from this tour.
        /// </summary>
        private tour tour { get; set; }
        /// <summary>
        /// Taken from the first pool only; its pot colour and group number feed the header.
        /// </summary>
        private tableau tableau { get; set; }

        /// <summary>
        /// Data.First() throws on an empty pool collection, so at least one pool is required before
        /// any layout runs.
        /// </summary>
        public PDFClassementPoule(miteroEntities pDbContext, IEnumerable<poule> pData) : base(pDbContext, Resources.PDF_poule_Result_classement_Footer, pData)
        {
            this.tour = Data.First().tableau.tour;
            this.tableau = Data.First().tableau;
        }

        /// <summary>
        /// The header is a 40/120/40 mm three-column table with an empty left spacer, the label
        /// block in the middle and the date and logo on the right. Below it sits a full-width row
        /// of column titles.
        /// </summary>
        protected override Cell GetHeader()
        {
            // This test reads the event flag (EPRV_FG), while CreateBody reads DIV_BL_CORPO from
            // the division, so the header and body can disagree about corpo.
            bool corpo = tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM;
            Border borderExt = new SolidBorder(ColorConstants.GRAY, 2);
            Border borderInt = new SolidBorder(ColorConstants.GRAY, 1);
            BorderRadius borderRadius = new BorderRadius(2f);

            // The division box takes its fill from the first pot of the tableau, given as an HTML
            // colour string, for example "#FF0000" becomes red. With no pot or a null code the
            // fill stays white.
            string couleur = tableau.pot_tableau.FirstOrDefault()?.POTTAB_CODE_COULEUR;
            iText.Kernel.Colors.Color color = ColorConstants.WHITE;
            if (couleur != null)
            {
                System.Drawing.Color C = ColorTranslator.FromHtml(couleur);
                color = new DeviceRgb(C);
            }


            string epreuveLabel = tour.division.epreuve.EPRV_LB;
            string divsionLabel = tour.division.DIV_LB;
            string tourLabel = tour.TOUR_LB;
            // Only in the criterium case the tour label gains the group count, shown as the label,
            // " - ", the group text resource and TAB_NB_GROUPE.
            if (corpo) tourLabel += string.Format(" - {0} {1}", Resources.PDF_poule_Groupe, Data.First().tableau.TAB_NB_GROUPE);

            // There are six equal 20 mm columns, so spans of 6, 4 and 2 give the label boxes
            // widths of 120, 80 and 40 mm.
            Table table = new Table(new float[] { mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20), mmToPoint(20) });
            // Each label gets the largest size up to the given ceiling that fits its span minus 8
            // points of box padding, for example the competition label within 120 mm minus 8
            // points at 13 pt at most.
            float epreuveLabelSize = GetFontSizeTextFit(epreuveLabel, mmToPoint(120) - 8, 13.0f);
            float divsionLabelSize = GetFontSizeTextFit(divsionLabel, mmToPoint(80) - 8, 13.0f);
            float tourLabelSize = GetFontSizeTextFit(tourLabel, mmToPoint(40) - 8, 11.0f);

            // Row 1 is the competition label across all six columns. Row 2 is a blank column, the
            // coloured division box over four columns and a blank column. Row 3 is two blank
            // columns, the round box over two columns and two blank columns, so each box ends up
            // centred.
            table.AddCell(new Cell(1, 6)
                .SetBorder(Border.NO_BORDER)
                .SetPadding(0f).SetTextAlignment(TextAlignment.CENTER)
                .Add(new Div()
                    .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                    .SetHeight(mmToPoint(7f) - 2f)
                    .SetPadding(0f)
                    .SetMargin(1)
                    .SetBorderBottom(borderExt)
                    .SetBorderLeft(borderInt)
                    .SetBorderRight(borderExt)
                    .SetBorderTop(borderInt)
                    .SetBorderRadius(borderRadius)
                    .Add(new Paragraph(epreuveLabel).SetMargin(0f).SetFontSize(epreuveLabelSize))))
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(7f) - 2f))
                .AddCell(new Cell(1, 4).SetBorder(Border.NO_BORDER).SetPadding(0f).SetTextAlignment(TextAlignment.CENTER)
                    .Add(new Div()
                    .SetHeight(mmToPoint(7f) - 2f)
                    .SetPadding(0f)
                    .SetBackgroundColor(color)

                    .SetMargin(1f)
                    .SetBorderBottom(borderExt)
                    .SetBorderLeft(borderInt)
                    .SetBorderRight(borderExt)
                    .SetBorderTop(borderInt)
                    .SetBorderRadius(borderRadius)
                    .Add(new Paragraph(divsionLabel).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetMargin(0f).SetFontSize(divsionLabelSize))
                )
                )
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(7f) - 2f))
                .AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(6f) - 2f))
                .AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0f).SetTextAlignment(TextAlignment.CENTER)
                    .Add(new Div()
                        .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                        .SetHeight(mmToPoint(6f) - 2f)
                        .SetPadding(0f)
                        .SetMargin(1)
                        .SetBorderBottom(borderExt)
                        .SetBorderLeft(borderInt)
                        .SetBorderRight(borderExt)
                        .SetBorderTop(borderInt)
                        .SetBorderRadius(borderRadius)
                        .Add(new Paragraph(tourLabel).SetMargin(0f).SetFontSize(tourLabelSize))))
                .AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER).SetPadding(0f).SetHeight(mmToPoint(6f) - 2f));

            // The right column stacks a right-aligned generation timestamp above the logo, inside
            // 40 mm to match the outer table.
            Table headerLogo = new Table(new float[] { mmToPoint(40) });
            headerLogo
                .AddCell(new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph(DateTime.Now.ToString("dd/MM/yyyy HH:mm")).SetFontSize(6).SetTextAlignment(TextAlignment.RIGHT)))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(this.ImageLogo.SetHorizontalAlignment(HorizontalAlignment.RIGHT))
                ); ;


            // These nine widths (8+54+12+20+10+10+18+54+8 = 194 mm) must stay equal to the detail
            // table in CreateBody so the titles line up with each pool's rows. Change both
            // together.
            Table detailColumns = new Table(new float[] { mmToPoint(8), mmToPoint(54), mmToPoint(12), mmToPoint(20), mmToPoint(10), mmToPoint(10), mmToPoint(18), mmToPoint(54), mmToPoint(8) });
            detailColumns
                .SetMargin(0)
                .SetFontSize(6)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorderBottom(new SolidBorder(ColorConstants.BLACK, 2))
                .SetBorderTop(new SolidBorder(ColorConstants.BLACK, 2))
                .AddCell(new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Clt")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Nom")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Dossard")))
               .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("N° Licence")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Clt")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Points")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("N° club")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Club")))
                .AddCell(
                    new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Cat")));




            // The outer table uses the same 8 mm side margins that CreateBody gives the document.
            float margin = mmToPoint(8);
            Table main = new Table(new float[] { mmToPoint(40), mmToPoint(120), mmToPoint(40) })
                .SetMarginTop(0)
                .SetMarginLeft(margin)
                .SetMarginRight(margin)
                .SetMarginBottom(0)
                .SetPadding(0);
            // This empty left cell balances the 40 mm logo column so the label table sits centred.
            // All three cells share a fixed 24 mm height.
            main.AddCell(new Cell()
                .SetPadding(0)
                .SetMargin(0)
                .SetBorder(Border.NO_BORDER)
                .SetHeight(mmToPoint(24f))
                );
            main.AddCell(new Cell()
                .SetPadding(0)
                .SetMargin(0)
                .SetBorder(Border.NO_BORDER)
                .SetHeight(mmToPoint(24f))
                .Add(table)
                );
            main.AddCell(new Cell()
                .SetPadding(0)
                .SetMargin(0)
                .SetBorder(Border.NO_BORDER)
                .SetHeight(mmToPoint(24f))
                .Add(headerLogo)
                );
            // The column titles span all three outer columns below the labels.
            main.AddCell(new Cell(1, 3)
                .SetPadding(0)
                .Add(detailColumns)
                .SetBorder(Border.NO_BORDER));


            return new Cell()
                .Add(main)
                .SetBorder(Border.NO_BORDER);
        }

        /// <summary>
        /// The page number comes from the document's index of pdfPage, so the footer is correct for
        /// whichever page it is drawn on.
        /// </summary>
        protected override Cell GetFooter(PdfDocument pdfDoc, PdfPage pdfPage)
        {
            // Two 100 mm halves hold the fixed left text and the right-aligned page number, in 6
            // pt type, inside the same 8 mm margins as the header.
            Table table = new Table(new float[] { mmToPoint(100), mmToPoint(100) })
                .SetMarginTop(0)
                .SetMarginRight(mmToPoint(8))
                .SetMarginLeft(mmToPoint(8))
                .SetMarginBottom(0)
                .SetPadding(0)
                .AddCell(new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph("Edition 304bis (c) - IXTAVIO - SPID Déconnecté"))
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFontSize(6))

                .AddCell(new Cell()
                    .SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph(string.Format("Page {0}", pdfDoc.GetPageNumber(pdfPage))))
                    .SetTextAlignment(TextAlignment.RIGHT)
                    .SetFontSize(6));

            Cell cell = new Cell()
                .Add(table)
                .SetBorder(Border.NO_BORDER);
            return cell;
        }

        /// <summary>
        /// One block is emitted per pool. Page breaks are decided by a manual height budget, not by
        /// iText's own overflow, so a block is never split across pages unless it is taller than
        /// the budget.
        /// </summary>
        protected override void CreateBody()
        {
            CurrentDocument.SetFontSize(10);
            // The 40 mm top and 15 mm bottom margins leave room for the header and footer drawn
            // outside the body flow; the order is top, right, bottom, left.
            CurrentDocument.SetMargins(mmToPoint(40), mmToPoint(8), mmToPoint(15), mmToPoint(8));
            // The corpo flag is read once for all pools and chooses the corporate club number and
            // name in every row.
            bool corpo = Convert.ToBoolean(tour.division.DIV_BL_CORPO);
            var pdfFont = PdfFontFactory.CreateFont("Helvetica-Bold");
            // The remaining vertical budget is in millimetres, the same unit as the 5 mm row
            // cells. It restarts at 240 on each new page.
            float topPage = 240;
            // POUL_CD is parsed as an integer so pool "10" sorts after "9". A non-numeric code
            // throws FormatException and stops the export.
            foreach (poule poul in Data.OrderBy(item => int.Parse(item.POUL_CD)))
            {
                WorkDone<IEnumerable<inscriptionBean>> inscriptions = divisionService.SearchinscriptionBean(DbContext, poul, poul.TAB_ID);
                // A failed lookup aborts the whole document with an ApplicationException; no
                // partial pool is written.
                if (!inscriptions.IsOk) throw new ApplicationException(Resources.PDF_Results_inscriptionNotFound_Error);
                IEnumerable<inscriptionBean> insc = inscriptions.Data;
                WorkDone<IEnumerable<classementBean>> classements = divisionService.GetclassementBeanOfpoule(poul);
                if (!classements.IsOk) throw new ApplicationException(Resources.PDF_Results_classementNotFound_Error);
                IEnumerable<classementBean> clst = classements.Data;

                // Only registrations with a non-zero ID count toward the block height, while the
                // rows themselves come from the ranking list.
                int nbJoueurs = insc.Count(i => i.ID != 0);
                // The 5 per player matches each row's 5 mm height. For example 4 players give 7 +
                // 20 = 27.
                float rowHeight = 7 + nbJoueurs * 5;
                // If the block exceeds what is left, a page break is forced and the budget is
                // reset. A block taller than 240 still goes onto the fresh page and overflows it.
                if (rowHeight > topPage)
                {
                    CurrentDocument.Add(new AreaBreak(AreaBreakType.NEXT_PAGE));
                    topPage = 240f;
                }
                // Two more units are reserved between blocks. With 4 players on a fresh page, 240
                // − (27 + 2) leaves 211.
                topPage -= (rowHeight + 2);
                Table detailColumns = new Table(new float[] { mmToPoint(8), mmToPoint(54), mmToPoint(12), mmToPoint(20), mmToPoint(10), mmToPoint(10), mmToPoint(18), mmToPoint(54), mmToPoint(8) });
                detailColumns
                    .SetFontSize(8)
                    .SetPadding(0);
                // Rankings are ordered ascending; null ranks sort before 1 under the default
                // nullable comparer, so unranked players come first.
                foreach (var classementBean in clst.OrderBy(c => c.classement))
                {
                    string clst_value;
                    // A null rank becomes 0 and prints as blank. Ranks 1 and 2 get their own
                    // suffixes, and any other value is formatted with "ème", for example 3 prints
                    // "3ème".
                    switch (classementBean.classement.GetValueOrDefault())
                    {
                        case 1:
                            clst_value = "1er";
                            break;
                        case 2:
                            clst_value = "2nd";
                            break;
                        case 0:
                            clst_value = "";
                            break;
                        default:
                            clst_value = string.Format("{0}ème", classementBean.classement.GetValueOrDefault());
                            break;
                    }

                    // Each ranking must have a registration with the same licence ID, since the
                    // fields below are read from the match without a null check.
                    inscriptionBean inscriptionBean = insc.FirstOrDefault(i => i.licencieId == classementBean.licencieID);
                    // The name's font size is capped at 10 pt and shrunk to fit the 54 mm name
                    // column. The size is applied to the cell, not the table.
                    float joueurLabelSize = GetFontSizeTextFit(inscriptionBean.NomComplet, mmToPoint(54), 10.0f);
                    // The nine cells are added in the same order and widths as the header titles:
                    // rank, name, bib, licence number, player ranking, points, club number, club,
                    // category.
                    detailColumns
                        .AddCell(new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetTextAlignment(TextAlignment.CENTER)
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetFontSize(6)
                            .Add(new Paragraph(clst_value)))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetFontSize(joueurLabelSize)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .Add(new Paragraph(inscriptionBean.NomComplet)))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(inscriptionBean.Dossard.ToString())))
                       .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(inscriptionBean.NumLicence)))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(inscriptionBean.classement)))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(string.Format("{0:F0}", inscriptionBean.NbPoint))))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(corpo ? inscriptionBean.NumclubCorpo : inscriptionBean.Numclub)))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(corpo ? inscriptionBean.clubCorpo : inscriptionBean.club)))
                        .AddCell(
                            new Cell()
                            .SetBorder(Border.NO_BORDER)
                            .SetPadding(0)
                            .SetHeight(mmToPoint(5))
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                            .SetTextAlignment(TextAlignment.CENTER)
                            .Add(new Paragraph(inscriptionBean.CategorieSportiveCode)));
                }
                // Each block is a one-column table: a 6.5 mm row with the pool label in underlined
                // bold Helvetica, then a cell nbJoueurs × 5 mm tall and 194 mm wide that holds the
                // player rows, followed by a 2-point bottom margin.
                CurrentDocument.Add(new Table(1)
                    .SetMarginBottom(2)
                    .AddCell(new Cell()
                        .SetHeight(mmToPoint(6.5f))
                        .SetPadding(0)
                        .SetBorder(Border.NO_BORDER)
                        .Add(new Table(new float[] { mmToPoint(194) })
                            .SetMargin(0)
                            .AddCell(new Cell()
                                .SetPadding(0)
                                .SetHeight(mmToPoint(6.5f))
                                .SetVerticalAlignment(VerticalAlignment.MIDDLE)
                                .SetTextAlignment(TextAlignment.CENTER)
                                .SetBorder(Border.NO_BORDER)
                                .SetFont(pdfFont)
                                .Add(new Paragraph(poul.POUL_LB).SetUnderline())))
                    ).AddCell(new Cell()
                        .SetHeight(mmToPoint(nbJoueurs * 5))
                        .SetWidth(mmToPoint(194))
                        .SetPadding(0)
                        .Add(detailColumns)));
            }

        }

    }
}
