/*
 * Builds a PDF of pool results and rankings. It has a header block with the event, division and
 * round labels, the print time, a logo and a caption row, then one block per pool listing its
 * ranked players, then a closing line with the total number of rows printed. The header's labels
 * all come from the round of the first pool in the data, kept in the tour field. The body walks
 * the pools in numeric code order, asks divisionService for each pool's rankings and inscriptions,
 * joins them on the licence holder's id, and estimates each block's height to decide when to start
 * a new page. A failed service lookup stops the export with an ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using QuadaVan.Properties;

namespace QuadaVan.Exchange.Export.PDF
{
    public class PDFpoulesResultsclassements : PDFGeneric<IEnumerable<poule>>
    {
        /// <summary>
        /// Round of the first pool. GetHeader reads the event, division and round labels through
        /// it, so every pool is shown under this one round's titles.
        /// </summary>
        private tour tour;

        public PDFpoulesResultsclassements(miteroEntities pDbContext, IEnumerable<poule> pData)
            : base(pDbContext, Resources.PDF_poule_Result_classement_Footer, pData)
        {
            // Data.First() throws when the sequence is empty, so the export needs at least one
            // pool.
            this.tour = Data.First().tableau.tour;

        }

        protected override PdfPTable GetHeader()
        {
            string epreLabel=tour.division.epreuve.EPRV_LB;
            string divLabel=tour.division.DIV_LB;
            string tourLabel = tour.TOUR_LB;

            // The header spans fit a 10-column grid. Blank cells of 2 columns sit on the left and
            // a 2-column logo block sits on the right, both over three rows. Between them, the
            // event label spans 6 columns, the division label 4 and the round label 2, which gives
            // three centred boxes that narrow row by row.
            PdfPTable table = new PdfPTable(10);
            table.WidthPercentage = 100;
            table.SpacingAfter = 1f;

            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 3, 2));
            //Libellé de l'épreuve
            PdfPTable tableEpreuve = new PdfPTable(1);
            tableEpreuve.SpacingAfter = 2.5f;
            tableEpreuve.AddCell(CreateCellTextMid(epreLabel, FontBold15, 1, 1, 0.5, 1.0, 0.5, 1.0, BaseColor.LIGHT_GRAY));

            PdfPCell cellEpr = new PdfPCell(tableEpreuve);
            cellEpr.Colspan = 6;
            cellEpr.HorizontalAlignment = Element.ALIGN_CENTER;
            cellEpr.VerticalAlignment = Element.ALIGN_MIDDLE;

            AddCellWithoutBorder(table, cellEpr);

            tableEpreuve = new PdfPTable(1);
            //Logo et date d'impression
            PdfPCell cellImg;
            PdfPCell cell;

            // Every space in the current culture's default date-time text becomes " à ", which
            // joins the date and time parts with that word.
            String datePrint = DateTime.Now.ToString().Replace(" ", " à ");
            cell = CreateCellTextMid(Resources.PDF_Print + datePrint, Font6, 1, 1);
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            cell.VerticalAlignment = Element.ALIGN_TOP;
            AddCellWithoutBorder(tableEpreuve, cell);


            cellImg = new PdfPCell();
            cellImg = CreateCellImageLogo(1, 1, 0.0, 0.0, 0.0, 0.0);
            AddCellWithoutBorder(tableEpreuve, cellImg);
            cell = new PdfPCell(tableEpreuve);
            // Stacks the print time above the logo in one cell spanning the three label rows and
            // the last 2 columns.
            cell.Rowspan = 3;
            cell.Colspan = 2;
            AddCellWithoutBorder(table, cell);

            // Libellé de la division
            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 1));

            tableEpreuve = new PdfPTable(1);
            tableEpreuve.SpacingAfter = 2.5f;
            tableEpreuve.AddCell(CreateCellTextMid(divLabel, FontBold15, 1, 1, 0.5, 1.0, 0.5, 1.0, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(tableEpreuve);
            cell.Colspan = 4;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;

            AddCellWithoutBorder(table, cell);
            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 1));

            // Libellé du tour
            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 2));
            tableEpreuve = new PdfPTable(1);
            tableEpreuve.SpacingAfter = 2.5f;
            tableEpreuve.AddCell(CreateCellTextMid(tourLabel, Font13, 1, 1, 0.5, 1.0, 0.5, 1.0, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(tableEpreuve);
            cell.Colspan = 2;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            AddCellWithoutBorder(table, cell);
            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 2));

            PdfPTable tableCase = new PdfPTable(1);
            tableCase.SpacingAfter = 2.5f;
            tableCase.WidthPercentage = 100;

            // Caption row on an 80-column grid. Its spans 3+4+14+9+9+4+8+7+15+3+4 add up to
            // exactly 80, and the first and last cells are empty margins.
            PdfPTable tableInsc = new PdfPTable(80);
            tableInsc.SpacingAfter = 2.5f;
            tableInsc.WidthPercentage = 100;
            tableInsc.AddCell(CreateCellTextMid("", Font8, 1, 3));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Result_classement, Font8, 1, 4));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Nom, Font8, 1, 14));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Dossard, Font8, 1, 9));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_NoLicence, Font8, 1, 9));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Clst, Font8, 1, 4));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Points, Font8, 1, 8));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Noclub, Font8, 1, 7));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_club, Font8, 1, 15));
            tableInsc.AddCell(CreateCellTextMid(Resources.PDF_poule_Cat, Font8, 1, 3));
            tableInsc.AddCell(CreateCellTextMid("", Font8, 1, 4));
            cell = new PdfPCell();
            cell.AddElement(tableInsc);

            // Only thick top and bottom rules frame the caption row. The side borders are zeroed.
            cell.BorderWidthTop = 2;
            cell.BorderWidthBottom = 2;
            cell.BorderWidthLeft = 0;
            cell.BorderWidthRight = 0;

            tableCase.AddCell(cell);
            cell = new PdfPCell(tableCase);
            cell.Colspan = 10;
            AddCellWithoutBorder(table, cell);
            return table;
        }
        /// <summary>
        /// Returns the same resource string that the constructor passes to the base class.
        /// </summary>
        protected override string GetFooterLabel()
        {
            String footerLabel = Resources.PDF_poule_Result_classement_Footer;
            return footerLabel;
        }

        protected override void CreateBody()
        {
            int TotalLine = 0;

            // Height budget for the current page, in points: the space between the document's top
            // and bottom less 60. Each pool block is charged against it.
            int Height = Convert.ToInt32(Document.Top - Document.Bottom - 60);
            int heightRest = 0;
            // Pools are sorted by their code parsed as an int, so "10" comes after "9". A code
            // that is not an integer makes int.Parse throw.
            foreach (poule item in Data.OrderBy(item => int.Parse(item.POUL_CD)))
            {
                // For corporate divisions, the club columns show the corporate club number and
                // name instead of the regular ones.
                bool boolCorpo = Convert.ToBoolean(divisionService.GetdivisionById(DbContext, item.DIV_ID).Data.DIV_BL_CORPO);
                heightRest = 0;
                // 15 points are reserved for the pool title row before any player rows are
                // counted.
                heightRest += 15;
                // Récupérer la liste des classements d'une poule
                WorkDone<IEnumerable<classementBean>> workDone = divisionService.GetclassementBeanOfpoule(item);
                if (workDone.IsOk)
                {
                    IEnumerable<classementBean> classementModelBeanList = workDone.Data;
                    int totalPoulePartie = classementModelBeanList.Count();
                    if (totalPoulePartie > 0)
                    {

                        // This search only checks that inscriptions can be found before the block
                        // is charged to the page. Its data is not used here.
                        WorkDone<IEnumerable<inscriptionBean>> workinsc = divisionService.SearchinscriptionBean(DbContext, item, item.TAB_ID);
                        if (!workinsc.IsOk)
                        {
                            throw new ApplicationException(Resources.PDF_Results_inscriptionNotFound_Error);
                        }
                        foreach (var field in classementModelBeanList.OrderBy(clst => clst.classement))
                        {
                            // Each ranked player adds 12 points. For example, a pool of 4 players
                            // costs 15 + 4 × 12 = 63.
                            heightRest += 12;
                        }
                    }
                    // When the block no longer fits, a new page is started and the fresh budget
                    // already has this block's height taken off. For example, with 40 points left
                    // and a block of 63, Height becomes −23, so it is reset to the full budget
                    // minus 63.
                    Height = Height - heightRest;
                    if (Height <= 0)
                    {
                        Height = Convert.ToInt32(Document.Top - Document.Bottom - 60) - heightRest;
                        Document.NewPage();
                    }
                    PdfPTable tableForAllCases = new PdfPTable(1);
                    tableForAllCases.WidthPercentage = 100;

                    PdfPTable table = new PdfPTable(10);
                    table.WidthPercentage = 100;

                    // Title row spans: 3 empty, 3 for the pool label, then the time label, a grey
                    // box, the table label and a grey box of 1 column each, totalling 10.
                    PdfPCell cell1 = CreateCellText("", FontUnderline10, 1, 3);
                    PdfPCell cell2 = CreateCellText(item.POUL_LB, FontUnderline10, 1, 3);
                    PdfPCell cell3 = CreateCellText(Resources.PDF_poule_Heure, FontBold10, 1, 1);
                    PdfPCell cell4 = CreateCellText(Resources.PDF_poule_Table, FontBold10, 1, 1);
                    PdfPCell cell5 = CreateCellText("", FontBold10, 1, 1, 0.5, 1.0, 0.5, 1.0, BaseColor.LIGHT_GRAY);
                    // Copies the grey cell and sets the copy's border width to 0, so the box keeps
                    // its shading but has no outline.
                    cell5 = new PdfPCell(cell5);
                    cell5.BorderWidth = 0f;
                    PdfPCell cell6 = CreateCellText("", FontBold10, 1, 1, 0.5, 1.0, 0.5, 1.0, BaseColor.LIGHT_GRAY);
                    cell6 = new PdfPCell(cell6);
                    cell6.BorderWidth = 0f;
                    cell1.HorizontalAlignment = 0;
                    cell2.HorizontalAlignment = 0;
                    cell3.HorizontalAlignment = 2;
                    cell4.HorizontalAlignment = 2;
                    cell5.HorizontalAlignment = 0;
                    cell6.HorizontalAlignment = 0;
                    table.AddCell(cell1);
                    table.AddCell(cell2);
                    table.AddCell(cell3);
                    table.AddCell(cell5);
                    table.AddCell(cell4);
                    table.AddCell(cell6);
                    PdfPCell cell = new PdfPCell();
                    cell.AddElement(table);
                    cell.BorderWidth = 0;
                    tableForAllCases.AddCell(cell);

                    // Player rows use a 20-column grid. The spans 1+5+2+2+1+2+2+4+1 fill it
                    // exactly.
                    PdfPTable tableInscription = new PdfPTable(20);
                    tableInscription.WidthPercentage = 100;
                    // Récupérer la liste des classements d'une poule
                    workDone = divisionService.GetclassementBeanOfpoule(item);
                    if (workDone.IsOk)
                    {
                        IEnumerable<classementBean> classementBeanList = workDone.Data;
                        int totalPartieClassement = classementBeanList.Count();
                        // A pool with no rankings adds nothing to the document, yet its 15-point
                        // title allowance has already been charged to Height.
                        if (totalPartieClassement > 0)
                        {
                            // Running count of player rows across all pools, printed in the
                            // closing line.
                            TotalLine += classementBeanList.Count();

                            // Récupérer "pion_LB" par le "TAB_ID" dans tableau
                            WorkDone<IEnumerable<inscriptionBean>> workdone = divisionService.SearchinscriptionBean(DbContext, item, item.TAB_ID);
                            if (!workdone.IsOk)
                            {
                                throw new ApplicationException(Resources.PDF_Results_inscriptionNotFound_Error);
                            }
                            IEnumerable<inscriptionBean> inscriptionList = workdone.Data;
                            int i = 0;

                            foreach (var clst in classementBeanList.OrderBy(clst => clst.classement))
                            {
                                ++i;
                                // Only the first row gets a top rule and only the last row a
                                // bottom rule. Together with the first and last cells of each row,
                                // this draws one box around the pool's block.
                                double top = i == 1 ? 0.5d : 0;
                                double bottom = i == classementBeanList.Count() ? 0.5d : 0;
                                // The inscription is matched on licence id. Each ranked licence
                                // holder must appear in inscriptionList, because a missing one
                                // leaves insc null and the following line dereferences it.
                                inscriptionBean insc = inscriptionList.FirstOrDefault(inscription => inscription.licencieId == clst.licencieID);
                                // Full names longer than 22 characters switch to the smaller Font7
                                // so they fit in 5 columns.
                                bool LengthNomComplet = insc.NomComplet.Length > 22;
                                // A rank of 1 prints "1er" and a rank of 3 prints "3ème". A null
                                // rank prints as empty with no suffix.
                                String classementTxt = clst.classement.HasValue ? "" + clst.classement.Value : "";

                                if (classementTxt != "")
                                {
                                    classementTxt += clst.classement.Value == 1 ? "er" : "ème";
                                }
                                // A forfeit replaces any rank text with the forfeit marker.
                                if (clst.BoolForfait)
                                {
                                    classementTxt = Constant.FG_FORFAIT;
                                }
                                tableInscription.AddCell(CreateCellTextMid(classementTxt, Font6, 1, 1, top, bottom, 0.5, 0));
                                tableInscription.AddCell(CreateCellTextMid(insc.NomComplet, LengthNomComplet ? Font7 : Font8, 1, 5, top, bottom, 0, 0));
                                // Dossard and NbPoint are read with .Value, so both must be set
                                // for every matched inscription.
                                tableInscription.AddCell(CreateCellTextMid(insc.Dossard.Value.ToString(), Font8, 1, 2, top, bottom, 0, 0));//numero de dossard
                                tableInscription.AddCell(CreateCellTextMid(insc.NumLicence, Font8, 1, 2, top, bottom, 0, 0));//numero de licence
                                tableInscription.AddCell(CreateCellTextMid(insc.classement, Font8, 1, 1, top, bottom, 0, 0));
                                // The cast to int drops any fractional part of the points value.
                                tableInscription.AddCell(CreateCellTextMid(((int)insc.NbPoint.Value).ToString(), Font8, 1, 2, top, bottom, 0, 0));
                                if (boolCorpo)
                                {
                                    tableInscription.AddCell(CreateCellTextMid(insc.NumclubCorpo, Font8, 1, 2, top, bottom, 0, 0));
                                    tableInscription.AddCell(CreateCellTextMid(insc.clubCorpo, Font8, 1, 4, top, bottom, 0, 0));
                                }
                                else
                                {
                                    tableInscription.AddCell(CreateCellTextMid(insc.Numclub, Font8, 1, 2, top, bottom, 0, 0));
                                    tableInscription.AddCell(CreateCellTextMid(insc.club, Font8, 1, 4, top, bottom, 0, 0));
                                }

                                tableInscription.AddCell(CreateCellTextMid(insc.CategorieSportiveCode, Font8, 1, 1, top, bottom, 0, 0.5));
                            }

                            PdfPCell cell0 = new PdfPCell();
                            cell0.Padding = 0;
                            cell0.AddElement(tableInscription);
                            cell0.BorderWidth = 0;
                            tableForAllCases.AddCell(cell0);
                            // The title row and the player rows are added as one table, so a
                            // pool's block goes into the document in a single call.
                            Document.Add(tableForAllCases);
                        }
                    }
                    else
                    {
                        throw new ApplicationException(Resources.PDF_Results_classementNotFound_Error);
                    }
                }
                else
                {
                    throw new ApplicationException(Resources.PDF_Results_classementNotFound_Error);
                }
            }

            PdfPTable tableForSumOfAllCases = new PdfPTable(1);
            tableForSumOfAllCases.WidthPercentage = 100;
            // The total row count from all pools is substituted into the "number of players"
            // resource format.
            PdfPCell cell7 = CreateCellText(String.Format(Resources.PDF_Results_Fichespartie_Nbjoueurs, TotalLine), FontBold8, 1, 0);
            tableForSumOfAllCases.AddCell(cell7);
            Document.Add(tableForSumOfAllCases);
        }

        protected override float GetMarginTop()
        {
            // Fixed top margin of 35 points for these pages.
            float marginTop = 35f;
            return marginTop;
        }
    }

}
