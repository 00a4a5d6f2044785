/*
 * Builds the PDF ranking sheet for a final table: a header that shows the event, division and
 * round names plus the print time and logo, and a body table with one row per registration, sorted
 * by table ranking. The tableau property has to be assigned before the header or body is built,
 * because both read through its tour, division and epreuve chain. Whether the event is a criterium
 * decides both the column count and the two extra columns in every row. Whether the division is
 * corporate decides which club field is printed.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuadaVan.Commons;
using QuadaVan.Models.Bean;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Exchange.Export.PDF
{
    public class PDFclassementtableauFinal : PDFGeneric<IEnumerable<inscriptionBean>>
    {
        /// <summary>
        /// Read by GetHeader and CreateBody through tour.division.epreuve, so it must be set
        /// beforehand or those calls fail on null.
        /// </summary>
        public QuadaVan.Models.tableau tableau { get; set; }

        /// <summary>
        /// The footer resource passed to the base here is the same one that GetFooterLabel returns.
        /// </summary>
        public PDFclassementtableauFinal(IEnumerable<inscriptionBean> inscriptionBeanList) : base(Properties.Resources.PDF_classement_tableau_Final_Footer, inscriptionBeanList) { }

        #region Methodes
        /// <summary>
        /// Renvoie l'entête du document.
        /// </summary>
        /// <returns>L'entête du document.</returns>
        protected override PdfPTable GetHeader()
        {
            PdfPCell cell;
            string LibEvent = tableau.tour.division.epreuve.EPRV_LB;
            string LibDiv = tableau.tour.division.DIV_LB;
            string LibTour = tableau.tour.TOUR_LB;
            // On crée le tableau.
            PdfPTable entete = new PdfPTable(10);
            entete.WidthPercentage = 100f;
            entete.SpacingAfter = 1f;
            //Ajout Ligne 1
            AddCellWithoutBorder(entete, CreateCellText("", FontBold15, 3, 2, 0));
            PdfPTable intermediaire = new PdfPTable(1);
            intermediaire.SpacingAfter = 2.5f;
            intermediaire.AddCell(CreateCellTextMid(LibEvent, FontBold15, 1, 1, 0.5d, 1, 0.5d, 1, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(intermediaire);
            cell.Colspan = 6;
            cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            AddCellWithoutBorder(entete, cell);
            intermediaire = new PdfPTable(1);
            PdfPCell cellintermediaire;
            // DateTime.Now.ToString() follows the current culture, and Replace swaps every space
            // in that text for " à ", so the separator between date and time reads as "à".
            var datenow = DateTime.Now.ToString().Replace(" ", " à "); ;
            cell = CreateCellTextMid(Properties.Resources.PDF_Print + datenow, Font6, 1, 1, 0, 0, 0, 0);
            cell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
            AddCellWithoutBorder(intermediaire, cell);
            cellintermediaire = new PdfPCell();
            cellintermediaire = CreateCellImageLogo(1, 1, 0, 0, 0, 0);
            AddCellWithoutBorder(intermediaire, cellintermediaire);
            cell = new PdfPCell(intermediaire);
            // Rowspan 3 and Colspan 2 make the print-time and logo block fill the right-hand edge
            // of all three title rows.
            cell.Rowspan = 3;
            cell.Colspan = 2;
            AddCellWithoutBorder(entete, cell);
            //Ajout Ligne 2
            AddCellWithoutBorder(entete, CreateCellText("", FontBold15, 1, 1, 0));
            intermediaire = new PdfPTable(1);
            intermediaire.SpacingAfter = 2.5f;
            intermediaire.AddCell(CreateCellTextMid(LibDiv, FontBold15, 1, 1, 0.5d, 1, 0.5d, 1, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(intermediaire);
            cell.Colspan = 4;
            cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            AddCellWithoutBorder(entete, cell);
            AddCellWithoutBorder(entete, CreateCellText("", FontBold15));
            AddCellWithoutBorder(entete, CreateCellText("", FontBold15, 1, 2, 0));

            //Ajout Ligne 3
            AddCellWithoutBorder(entete, CreateCellText("", FontBold15));
            intermediaire = new PdfPTable(1);
            intermediaire.SpacingAfter = 2.5f;
            intermediaire.AddCell(CreateCellTextMid(LibTour, Font13, 1, 1, 0.5d, 1, 0.5d, 1, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(intermediaire);
            cell.Colspan = 2;
            cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
            AddCellWithoutBorder(entete, cell);
            AddCellWithoutBorder(entete, CreateCellText("", FontBold15, 1, 2, 0));

            return entete;
        }

        /// <summary>
        /// Returns the same resource that the constructor handed to the base.
        /// </summary>
        protected override string GetFooterLabel()
        {
            return Properties.Resources.PDF_classement_tableau_Final_Footer;
        }

        /// <summary>
        /// Ajoute le tableau de données au tableau global.
        /// </summary>
        protected override void CreateBody()
        {
            var i = 0;
            // DIV_BL_CORPO picks whether each row shows clubCorpo or club in the club column.
            bool corpo = Convert.ToBoolean(tableau.tour.division.DIV_BL_CORPO);
            PdfPTable body = null;
            // Column count must equal the sum of the header colspans: 2+2+3+4+4+2+2+2 = 21, plus
            // 2+2 for the points and letter columns of a criterium, which makes 25.
            if (tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM)
            {
                body = new PdfPTable(25);
            }
            else
            {
                body = new PdfPTable(21);
            }
            body.SpacingAfter = 2.5f;
            body.WidthPercentage = 93f;
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Rang, FontBold8, 1, 2, 0.5d, 0d, 0.5d, 0.5d, BaseColor.BLACK));
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Dossard, FontBold8, 1, 2, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_NoLicence, FontBold8, 1, 3, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Nom, FontBold8, 1, 4, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_club, FontBold8, 1, 4, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Categorie, FontBold8, 1, 2, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Points_tableau, FontBold8, 1, 2, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            if (tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM)
            {
                body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Points, FontBold8, 1, 2, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
                body.AddCell(CreateCellTextMid(Properties.Resources.PDF_poule_Lettre, FontBold8, 1, 2, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));
            }
            body.AddCell(CreateCellTextMid(Properties.Resources.classement, FontBold8, 1, 2, 0.5d, 0, 0, 0.5d, BaseColor.BLACK));

            // Null rankings are mapped to int.MaxValue so they sort last. For example, rankings 2,
            // null, 1 print as 1, 2 and then the unranked entry. OrderBy is stable, so tied
            // entries keep their input order.
            foreach (inscriptionBean inscrit in Data.OrderBy(listItemSource => listItemSource.classementtableau == null ? int.MaxValue : listItemSource.classementtableau).AsEnumerable())
            {
                i++;
                // Only the first row gets a top border (cadre5) and only the row whose counter
                // equals the total count gets a bottom border (cadre6), so the data block is
                // framed while inner rows share only side borders.
                double cadre5 = (i == 1) ? 0.5d : 0;
                double cadre6 = (i == Data.Count()) ? 0.5d : 0;
                body.AddCell(CreateCellTextMid(inscrit.Strclassementtableau, Font8, 1, 2, cadre5, cadre6, 0.5d, 0.5d, BaseColor.BLACK));
                // Dossard is read with .Value, so every registration listed needs a bib number or
                // this line throws.
                body.AddCell(CreateCellTextMid(inscrit.Dossard.Value.ToString(), Font8, 1, 2, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                body.AddCell(CreateCellTextMid(inscrit.NumLicence, Font8, 1, 3, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                body.AddCell(CreateCellText(inscrit.NomComplet, Font8, 1, 4, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));

                if (corpo)
                {
                    body.AddCell(CreateCellText(inscrit.clubCorpo, Font8, 1, 4, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                }
                else
                {
                    body.AddCell(CreateCellText(inscrit.club, Font8, 1, 4, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                }

                body.AddCell(CreateCellTextMid(inscrit.CategorieSportiveCode, Font8, 1, 2, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                // A null NbPoint prints as an empty cell. Otherwise the value is cast to int
                // before formatting, so any fractional part is cut toward zero.
                body.AddCell(CreateCellTextMid(inscrit.NbPoint == null ? "" : ((int)inscrit.NbPoint).ToString(), Font8, 1, 2, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                // Must use the same test as the header so each row fills exactly the 21 or 25
                // columns that the table was created with.
                if (tableau.tour.division.epreuve.EPRV_FG == Constant.FG_epreuve_CRITERIUM)
                {
                    body.AddCell(CreateCellTextMid(inscrit.StrPointstableau, Font8, 1, 2, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                    body.AddCell(CreateCellTextMid(inscrit.Lettre, Font8, 1, 2, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
                }
                body.AddCell(CreateCellTextMid(inscrit.classement, Font8, 1, 2, cadre5, cadre6, 0, 0.5d, BaseColor.BLACK));
            }
            // The table is added to the document only after all rows are built.
            Document.Add(body);
        }

        /// <summary>
        /// Fixed top margin of 30, whatever the data.
        /// </summary>
        protected override float GetMarginTop()
        {
            return 30;


        }
        #endregion
    }
}
