/*
 * Builds a PDF report of one licensed player's games in one division tableau, on top of the shared
 * PDFGeneric page machinery. The constructor unpacks the tableau bean and the licence number from
 * the data array. GetHeader, GetFooterLabel and GetMarginTop supply the page frame. CreateBody
 * looks up the player, writes identity and date blocks, then lists each game with its result and
 * opponent. The lookups run in that order, and either failed lookup ends the document with an
 * ApplicationException.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Exchange.Export.PDF
{
    public class PDFpartielicencie : PDFGeneric<object[]>
    {
        /// <summary>
        /// Source of the header category, the body date and division label, and the IdTab used to
        /// fetch the games.
        /// </summary>
        private divisionBean tableau;
        /// <summary>
        /// Licence number used both to find the player and to filter that player's games.
        /// </summary>
        private string nmLicence;

        /// <summary>
        /// Data must hold the divisionBean at index 0 and the licence number at index 1; the "as"
        /// cast leaves tableau null when index 0 holds another type.
        /// </summary>
        public PDFpartielicencie(miteroEntities pDbContext, object[] pData) : base(pDbContext, Resources.PDF_partie_licencie, pData)
        {

            tableau = Data[0] as divisionBean;
            nmLicence = Data[1].ToString();
        }

        protected override PdfPTable GetHeader()
        {
            string title = Resources.PDF_Bilan_joueur;


            string categorieName = tableau.epreuveLibelle;


            // Ten-column grid; the cells below use colspans and a rowspan to place the title box,
            // the print stamp with the logo, the category box and blank spacers.
            PdfPTable table = new PdfPTable(10);
            table.WidthPercentage = 100;
            table.SpacingAfter = 1f;



            // espace vide caterogie colonnes 0,1,2 ligne 0
            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 3, 2));

            /*************************************/

            //cardre intitulé de l'evenement

            PdfPTable tableEvent = new PdfPTable(1);
            tableEvent.SpacingAfter = 2.5f;
            tableEvent.AddCell(CreateCellTextMid(title, FontBold12, 1, 1, 0.5, 1, 0.5, 1, BaseColor.LIGHT_GRAY));
            tableEvent.WidthPercentage = 30;


            PdfPCell cell = new PdfPCell(tableEvent);
            cell.Colspan = 6;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            cell.VerticalAlignment = 5; //4=Top, 5=Middle, 6=Bottom
            AddCellWithoutBorder(table, cell);

            /************************************/

            //logo

            tableEvent = new PdfPTable(1);
            PdfPCell imageCell;
            // Every space in the current culture's date-time text becomes " à ", so a "dd/MM/yyyy
            // HH:mm:ss" value prints as "dd/MM/yyyy à HH:mm:ss".
            string date = System.DateTime.Now.ToString().Replace(" ", " à ");
            cell = CreateCellTextMid(Resources.PDF_Print + date, Font6, 1, 1);
            cell.HorizontalAlignment = 2; //0=Left, 1=Centre, 2=Right
            cell.VerticalAlignment = 4; //4=Top, 5=Middle, 6=Bottom
            AddCellWithoutBorder(tableEvent, cell);

            imageCell = new PdfPCell();
            imageCell = CreateCellImageLogo(1, 1);
            AddCellWithoutBorder(tableEvent, imageCell);

            // The stamp and logo are stacked in a one-column inner table, then placed as a single
            // cell spanning 3 rows and 2 columns.
            cell = new PdfPCell(tableEvent);
            cell.Rowspan = 3;
            cell.Colspan = 2;
            AddCellWithoutBorder(table, cell);

            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 1));

            tableEvent = new PdfPTable(1);
            tableEvent.SpacingAfter = 2.5f;
            tableEvent.AddCell(CreateCellTextMid(categorieName, FontBold15, 1, 1, 0.5, 1, 0.5, 1, BaseColor.LIGHT_GRAY));

            cell = new PdfPCell(tableEvent);
            cell.Colspan = 4;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            cell.VerticalAlignment = 5; //4=Top, 5=Middle, 6=Bottom
            AddCellWithoutBorder(table, cell);


            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 1));
            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 2));

            tableEvent = new PdfPTable(1);
            tableEvent.SpacingAfter = 2.5f;
            // A white, zero-width placeholder box that keeps the 2-column slot the same height as
            // the other boxed cells.
            tableEvent.AddCell(CreateCellTextMid("", Font13, 0, 0, 0, 0, 0, 0, BaseColor.WHITE));

            cell = new PdfPCell(tableEvent);
            cell.Colspan = 2;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            cell.VerticalAlignment = 5; //4=Top, 5=Middle, 6=Bottom
            AddCellWithoutBorder(table, cell);

            AddCellWithoutBorder(table, CreateCellText("", FontBold15, 1, 2));

            return table;
        }

        /// <summary>
        /// Returns the same resource text that the constructor passes to the base class.
        /// </summary>
        protected override string GetFooterLabel()
        {
            string title = Resources.PDF_partie_licencie;
            return title;
        }

        protected override void CreateBody()
        {

            // The player is searched by licence number, and only the first match is used; a failed
            // or empty search throws Error_licencie_Not_Found.
            WorkDone<IEnumerable<licencieBean>> workDone = licencieService.Searchlicencie(DbContext, new licencieSearchCriterion { Nmlicencie = nmLicence });
            if (workDone.IsOk && workDone.HasData && workDone.Data.Count() > 0)
            {

                licencieBean licencie = workDone.Data.First();
                PdfPTable tableau1 = new PdfPTable(1);
                tableau1.SpacingAfter = 2.5f;
                tableau1.WidthPercentage = 60;
                tableau1.AddCell(CreateCellTextMid(licencie.Nom + " " + licencie.Prenom, FontBold10, 1, 2, 0.5, 0.5, 0.5, 0.5));
                Document.Add(tableau1);


                PdfPTable tableau2 = new PdfPTable(12);
                tableau2.SpacingAfter = 2.5f;
                tableau2.WidthPercentage = 60;
                tableau2.AddCell(CreateCellTextMid(Resources.PDF_partieLicence_NoLicence, FontBold8, 1, 2));
                tableau2.AddCell(CreateCellTextMid(licencie.Nmlicencie, Font8, 1, 2));
                tableau2.AddCell(CreateCellTextMid(Resources.PDF_partieLicence_Place, FontBold8, 1, 2));
                tableau2.AddCell(CreateCellTextMid(licencie.Lbclassement, Font8, 1, 2));
                tableau2.AddCell(CreateCellTextMid(Resources.PDF_partieLicence_Points, FontBold8, 1, 2));
                // NbPoints must have a value; the int cast drops any fractional part.
                tableau2.AddCell(CreateCellTextMid(((int)licencie.NbPoints.Value).ToString(), Font8, 1, 2));
                Document.Add(tableau2);

                PdfPTable datetable = new PdfPTable(1);
                datetable.SpacingAfter = 2.5f;
                datetable.WidthPercentage = 100;
                // Requires Datetour to have a value; it is printed in the short date format of the
                // current culture.
                datetable.AddCell(CreateCellText(Resources.PDF_Date + tableau.Datetour.Value.ToShortDateString(), FontBold8, 1, 2));
                datetable.AddCell(CreateCellText(tableau.divisionLibelle, FontBold8, 1, 2));
                Document.Add(datetable);

                // Returns the player's games for this tableau, grouped under string keys; the key
                // is printed at the start of each game line.
                WorkDone<Dictionary<String, IEnumerable<tableaupartieBean>>> workDoneDico = divisionService.GettableaupartieBean(DbContext, tableau.IdTab, nmLicence, 0);

                if (workDoneDico.IsOk)
                {
                    PdfPTable tableau3 = new PdfPTable(1);
                    tableau3.SpacingAfter = 2.5f;
                    tableau3.WidthPercentage = 100;
                    Dictionary<String, IEnumerable<tableaupartieBean>> dico = workDoneDico.Data;
                    String s = null;
                    String gPerdu = null;
                    inscriptionBean joueur = null;

                    foreach (KeyValuePair<String, IEnumerable<tableaupartieBean>> kvs in dico)
                    {

                        // Empty groups add no line; within a group, games are listed in ascending
                        // ID order.
                        if (kvs.Value.Count() > 0)
                        {

                            var liste = kvs.Value.OrderBy(partie => partie.ID);
                            foreach (tableaupartieBean kv in liste)
                            {
                                // The result is worked out from the player's side: when the player
                                // is inscription1, a joueur2 win means "lost", a joueur1 win means
                                // "won", and neither means "not played". Isjoueur2Win is tested
                                // first, so it takes precedence if both flags are set.
                                if (kv.inscription1.NumLicence == licencie.Nmlicencie)
                                {
                                    joueur = kv.inscription2;
                                    gPerdu = (kv.Isjoueur2Win ? Resources.PDF_partie_Perd : (kv.Isjoueur1Win ? Resources.PDF_partie_Gagne : Resources.PDF_partie_Pas_Joue));
                                }

                                else
                                {
                                    {
                                        // Mirror case where the player is inscription2: the
                                        // meanings of the two win flags are swapped and the
                                        // opponent is inscription1.
                                        if (kv.inscription2.NumLicence == licencie.Nmlicencie)
                                        {
                                            joueur = kv.inscription1;
                                            gPerdu = (kv.Isjoueur2Win ? Resources.PDF_partie_Gagne : (kv.Isjoueur1Win ? Resources.PDF_partie_Perd : Resources.PDF_partie_Pas_Joue));
                                        }
                                    }

                                }
                                // Produces lines such as "Key - Lbpartie : result Opponent (
                                // classement - points )"; a missing opponent point total prints
                                // PDF_Inconnu, and Convert.ToInt32 rounds a fractional total
                                // instead of cutting it off.
                                s = (kvs.Key + " - " + kv.Lbpartie + " : " + gPerdu + " " + joueur.NomComplet + " ( " + joueur.classement + " - " + (joueur.NbPoint.HasValue ? Convert.ToInt32(joueur.NbPoint.Value).ToString() : Resources.PDF_Inconnu) + " )");

                                // Each game gets its own bordered row in the single-column table,
                                // which is added to the document only after all groups are
                                // processed.
                                tableau3.AddCell(CreateCellText(s, Font8, 1, 2, 0.5, 0.5, 0.5, 0.5));
                            }


                        }

                    }

                    Document.Add(tableau3);

                    // This PDF_partie_Non_Joue line is always appended after the game list,
                    // whatever the results.
                    PdfPTable tableau4 = new PdfPTable(1);
                    tableau4.SpacingAfter = 2.5f;
                    tableau4.WidthPercentage = 100;
                    tableau4.AddCell(CreateCellText(Resources.PDF_partie_Non_Joue, Font8, 1, 2));
                    Document.Add(tableau4);
                }

                else
                {
                    // Raised when the game lookup reports failure; the player and date blocks are
                    // already in the document at this point.
                    throw new ApplicationException(Resources.PDF_joueur_Sans_partie);
                }
            }
            else
            {
                throw new ApplicationException(Resources.Error_licencie_Not_Found);
            }



        }



        protected override float GetMarginTop()
        {
            // Fixed top margin of 20 points for this report.
            float marginTop = 20; ;
            return marginTop;
        }
    }
}
