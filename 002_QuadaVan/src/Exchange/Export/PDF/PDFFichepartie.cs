/*
 * Renders printable match score sheets for one table of a round into a PDF, placing four sheets
 * per page in a two-by-two grid. The constructor stores the table and its round, and the overrides
 * supply the print-date header, the footer label and the body drawn on the base class's Document
 * using its fonts and colours. CreateBody walks the dictionary of group labels to sheet beans,
 * builds one nested iTextSharp table per match (titles, referee and table/time lines, both
 * players, set score grid, cards, signature) and adds it to a three-column page table. A counter
 * of free slots decides where gutters and spacer rows go, when the page table is flushed and how
 * many filler cells close the last row.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Properties;

namespace QuadaVan.Exchange.Export.PDF
{
    /// <summary>
    /// Start the PDF creation
    /// </summary>
    public class PDFFichepartie : PDFGeneric<Dictionary<string, IEnumerable<tableaupartieBean>>>
    {
        /// <summary>
        /// Tour
        /// </summary>
        private tour tour;

        /// <summary>
        /// Tableau
        /// </summary>
        private tableau tableau;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pDbContext">Database context</param>
        /// <param name="pDicData">Dictionnaire contenant en clé le nom de l'epreuve et en object 
        /// la collection de tableaux à imprimer (tableaupartieBean</param>
        /// <param name="ptableau">Tableau dont on imprime les fiches parties</param>
        public PDFFichepartie(miteroEntities pDbContext, Dictionary<string, IEnumerable<tableaupartieBean>> pDicData, tableau ptableau)
            : base(pDbContext, Properties.Resources.PDF_Fiche_parties, pDicData)
        {
            // CreateBody later reads tour.division.epreuve, tour.division.DIV_BL_DOUBLE and
            // tour.DIV_ID and uses TAB_NB_GROUPE from this table, so ptableau must be non-null and
            // its round, division and event must be reachable from it.
            tableau = ptableau;
            // The round is cached once here, so every sheet printed in this document shares the
            // same event, division and round titles.
            tour = tableau.tour;
        }

        /// <summary>
        /// Return the header table
        /// </summary>
        /// <returns>PdfPTable</returns>
        protected override PdfPTable GetHeader()
        {
            // HEADER
            var tableFooter = new PdfPTable(1);

            // Every space in the culture-dependent DateTime.Now text is replaced by " à ", which
            // joins the date part and the time part with that word; a format with more spaces,
            // such as an AM/PM marker, gets more replacements.
            string sDate = DateTime.Now.ToString().Replace(" ", " à ");

            // The print label resource is prefixed to the formatted timestamp; the cell is then
            // forced to top-left alignment because the helper's name suggests centred text.
            PdfPCell cell = CreateCellTextMid(Resources.PDF_Print + sDate, Font8, 1, 1, 0, 0, 0, 0, BaseColor.BLACK);

            cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;

            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;

            // The header is a single-column, single-row, borderless table, so the page header
            // holds just the print timestamp.
            AddCellWithoutBorder(tableFooter, cell);
            return tableFooter;
        }

        /// <summary>
        /// Returns the label to insert center in the footer
        /// </summary>
        /// <returns>String</returns>
        protected override string GetFooterLabel()
        {
            // This is the same resource the constructor hands to the base class as the document
            // title, so the footer and the title show the same text.
            string sLabel = Resources.PDF_Fiche_parties;
            return sLabel;
        }

        //#1195
        /// <summary>
        /// Construit un tableau de 3 colonnes pour imprimer les fiches parties en vis à vis
        /// </summary>
        /// <returns></returns>
        private PdfPTable BuildNewTable()
        {
            // Two sheet columns of 48% each with a 4% gutter between them; every page-table row
            // must receive exactly three cells, in that order.
            float[] widths = { 0.48f, 0.04f, 0.48f };
            PdfPTable pdftable = new PdfPTable(widths);
            pdftable.WidthPercentage = 100;
            // A zero default border means the sheet tables added through AddCell(PdfPTable) get no
            // outer frame from the page table.
            pdftable.DefaultCell.BorderWidth = 0;
            return pdftable;
        }

        /// <summary>
        /// Columns management to start end of the PDF
        /// </summary>
        protected override void CreateBody()
        {
            // The event, division and round labels come from the cached round rather than from
            // each bean, so they are identical on every sheet.
            string nomEpreuve = tour.division.epreuve.EPRV_LB;
            string nomDivision = tour.division.DIV_LB;
            string nomTour = tour.TOUR_LB;
            // The corporate flag is loaded through the division service using the round's division
            // id; it chooses between the club and the corporate-club field for both players.
            bool isCorpo = Convert.ToBoolean(divisionService.GetdivisionById(DbContext, tour.DIV_ID).Data.DIV_BL_CORPO);

            // Four sheets per page: two rows of two sheets each.
            const int max_by_page = 4;

            PdfPTable pdftable = BuildNewTable();

            // left counts free sheet slots on the current page; it starts full, so the page-break
            // test does not fire before the first sheet.
            int left = max_by_page;

            int nb = 0;

            PdfPCell cellmanches = new PdfPCell();
            cellmanches.BorderWidth = 0;

            // Each dictionary entry is one group: the key is the group label and the value holds
            // the sheets to print for it, taken in the dictionary's enumeration order.
            foreach (KeyValuePair<string, IEnumerable<tableaupartieBean>> data in Data)
            {
                IEnumerable<tableaupartieBean> tablesBeans = data.Value;

                // A group with no sheets is skipped, so it uses no slot and prints no title.
                if (tablesBeans.Count() <= 0)
                    continue;

                // Nomenclature des groupes en tableaux (Groupe 2 - A ou Groupe 1 - Poule 1 ...)
                // NomDuTableau
                string sNomTableau = string.Format("{0} {1} - {2}", Resources.Groupe, tableau.TAB_NB_GROUPE, data.Key);

                // Every sheet in this group gets the same group label, built from the resource
                // word, the table's group number and the dictionary key.
                foreach (tableaupartieBean tableauBean in tablesBeans)
                {
                    // Reached only when all four slots are used: the filled page table is written,
                    // a new page is started and a fresh three-column table gets four free slots,
                    // so the fifth sheet opens page two.
                    if (left <= 0)//nouvelle page
                    {
                        Document.Add(pdftable);
                        Document.NewPage();
                        pdftable = BuildNewTable();
                        left = max_by_page;
                    }

                    nb++;
                    // left is decremented before the sheet is added; the gutter and spacer logic
                    // below depends on this post-decrement value (3, 2, 1, 0 for the four slots).
                    left--;

                    //partie est le tableau général
                    PdfPTable partie = new PdfPTable(1);
                    // partie is the sheet's outer single-column table: title cell on top, body
                    // cell below, and it becomes one cell of the page table.
                    partie.DefaultCell.BorderWidth = 0;

                    //contient les cellules 'Non-vide' du parti (cellule = tableau dans une cellule)
                    PdfPCell cellpartie = new PdfPCell();
                    // Small vertical padding around the stacked title boxes.
                    cellpartie.PaddingTop = 2.5f;
                    cellpartie.PaddingBottom = 2.5f;

                    //internal table
                    PdfPTable tableCategLib = new PdfPTable(1);
                    // Holds the three title boxes stacked vertically with a 1 pt gap after the
                    // block.
                    tableCategLib.DefaultCell.BorderWidth = 0;
                    tableCategLib.WidthPercentage = 100;
                    tableCategLib.SpacingAfter = 1;

                    // Epreuve
                    PdfPTable tableDate = new PdfPTable(1);
                    tableDate.SpacingAfter = 2.5f;
                    // First title box: the event name in the largest font.
                    tableDate.AddCell(CreateCellTextMid(nomEpreuve, Font12, 1, 1, 0.5, 1, 0.5, 1, BaseColor.LIGHT_GRAY));
                    PdfPCell titreDatePartieJoueur = new PdfPCell(tableDate);
                    titreDatePartieJoueur.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    titreDatePartieJoueur.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    AddCellWithoutBorder(tableCategLib, titreDatePartieJoueur);


                    // Division - Tour
                    PdfPTable tableTitre = new PdfPTable(1);
                    tableTitre.SpacingAfter = 2.5f;
                    // Second title box: division and round joined by a dash.
                    tableTitre.AddCell(CreateCellTextMid(nomDivision + " - " + nomTour, Font10, 1, 1, 0.5, 1, 0.5, 1, BaseColor.LIGHT_GRAY));
                    PdfPCell titrePartieJoueur = new PdfPCell(tableTitre);
                    titrePartieJoueur.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    titrePartieJoueur.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    AddCellWithoutBorder(tableCategLib, titrePartieJoueur);


                    PdfPTable tableDateParties = new PdfPTable(1);
                    tableDateParties.SpacingAfter = 2.5f;
                    // Third title box: the group label computed for the current dictionary entry.
                    tableDateParties.AddCell(CreateCellTextMid(sNomTableau, Font10, 1, 1, 0.5, 1, 0.5, 1, BaseColor.LIGHT_GRAY));
                    PdfPCell titreparties = new PdfPCell(tableDateParties);
                    titreparties.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    titreparties.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    AddCellWithoutBorder(tableCategLib, titreparties);

                    // The three title tables are given decreasing width percentages, with the
                    // group label narrowest at 40%.
                    tableDate.WidthPercentage = 90;
                    tableTitre.WidthPercentage = 85;
                    tableDateParties.WidthPercentage = 40;

                    // The title block goes into the upper cell of the sheet.
                    cellpartie.AddElement(tableCategLib);

                    //cellule pour les ligne arbitre, table, heure et les rouds de scores
                    PdfPCell tableauETscore = new PdfPCell();

                    //ligne arbitre 3 colonnes proportionnelle 20% 60% 20%
                    float[] widths = { 0.2f, 0.6f, 0.2f };
                    // Referee line: bold label, an empty bordered box to write the name in, then
                    // an empty filler cell, in 20/60/20 proportions.
                    PdfPTable arbitre = new PdfPTable(widths);
                    arbitre.DefaultCell.BorderWidth = 0;
                    arbitre.AddCell(CreateCellTextMid(Resources.PDF_Arbitre, FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    arbitre.AddCell(CreateCellTextMid(" ", Font6, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                    arbitre.AddCell(CreateCellTextMid(" ", Font6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    arbitre.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                    tableauETscore.AddElement(arbitre);

                    widths[0] = 0.2f;
                    widths[1] = 0.6f;
                    widths[2] = 0.2f;
                    arbitre.SetWidths(widths);

                    arbitre.WidthPercentage = 100;
                    // A 2 pt gap separates the referee line from the table/time line.
                    arbitre.SpacingAfter = 2;

                    //ligne table horaire 5 colonnes proportionnelle 20% 20% 20% 20% 20%
                    float[] widths1 = { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
                    // Five equal columns: table label, table number, time label, time, and a blank
                    // filler cell.
                    PdfPTable tableHoraire = new PdfPTable(widths1);
                    tableHoraire.DefaultCell.BorderWidth = 0;
                    tableHoraire.AddCell(CreateCellTextMid(Resources.PDF_Table, FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    // A null, empty or whitespace table number prints an empty box instead of
                    // failing.
                    tableHoraire.AddCell(CreateCellTextMid(!string.IsNullOrWhiteSpace(tableauBean.NbTable) ? tableauBean.NbTable.ToString() : "", Font7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                    tableHoraire.AddCell(CreateCellTextMid(Resources.PDF_Heure, FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    // The time is printed as 24-hour HH:mm; a null time leaves its box blank.
                    tableHoraire.AddCell(CreateCellTextMid(tableauBean.Heure != null ? $"{(DateTime)tableauBean.Heure:HH:mm}" : "", Font7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                    tableHoraire.AddCell(CreateCellTextMid(" ", Font6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    tableHoraire.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                    tableauETscore.AddElement(tableHoraire);

                    widths1[0] = 0.2f;
                    widths1[1] = 0.2f;
                    widths1[2] = 0.2f;
                    widths1[3] = 0.2f;
                    widths1[4] = 0.2f;
                    tableHoraire.SetWidths(widths1);
                    tableHoraire.WidthPercentage = 100;


                    //table contenant : numero de la partie //table de marque //numero de la table //heure du match
                    float[] widths2 = { 0.45f, 0.05f, 0.5f };
                    // t1 is the three-column body row: t2 lists the players, t3 is a narrow label
                    // column, t4 holds the set score grid.
                    PdfPTable t1 = new PdfPTable(widths2);
                    PdfPTable t2 = new PdfPTable(1);
                    PdfPTable t3 = new PdfPTable(1);
                    PdfPTable t4 = new PdfPTable(1);
                    // Only t2 and t4 get a zero default border; t3 keeps the default, so its cells
                    // are framed.
                    t1.WidthPercentage = 100;
                    t1.DefaultCell.BorderWidth = 0;
                    t2.DefaultCell.BorderWidth = 0;
                    t4.DefaultCell.BorderWidth = 0;
                    t4.WidthPercentage = 100;
                    widths2[0] = 0.45f;
                    widths2[1] = 0.05f;
                    widths2[2] = 0.48f;

                    //Partie n°
                    PdfPCell lb = new PdfPCell(CreateCellText(Resources.PDF_partie + tableauBean.Lbpartie, FontBold10, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    // Match label: the resource text followed by the bean's match label, bold and
                    // centred.
                    lb.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    lb.PaddingTop = 5;
                    t2.AddCell(lb);

                    //numero de dossard
                    lb = new PdfPCell(CreateCellText(tableauBean.inscription1.Dossard.ToString(), FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    // The extra top padding before player one's bib number separates it from the
                    // match label.
                    lb.PaddingTop = 15;
                    lb.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    // What follows for each player depends on DIV_BL_DOUBLE: only the value 1
                    // counts as doubles, so null or any other value takes the singles layout.
                    t2.AddCell(lb);

                    // si double affiche deux roms
                    if ((int?)tour.division.DIV_BL_DOUBLE == 1)
                    {
                        //affiche les nom des deux joueurs 
                        lb = new PdfPCell(CreateCellText(tableauBean.inscription1.NomComplet.Replace("/", "\n"), Font7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        // In doubles, the slashes in the combined name become line breaks, so each
                        // partner gets a line, and no points line is printed.
                        lb.PaddingTop = 3;
                        lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        t2.AddCell(lb);
                    }
                    else
                    {
                        // Singles: the full name, then a separate bold line with points and
                        // ranking.
                        lb = new PdfPCell(CreateCellText(tableauBean.inscription1.NomComplet, Font7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        lb.PaddingTop = 3;
                        lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        t2.AddCell(lb);
                        // F0 prints the points with no decimals, followed by the ranking in
                        // parentheses, for example 1523 pts (N12).
                        lb = new PdfPCell(CreateCellText($"{tableauBean.inscription1.NbPoint:F0} pts ({tableauBean.inscription1.classement})", FontBold6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        lb.PaddingTop = 2;
                        lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        t2.AddCell(lb);
                    }


                    // The corporate flag read earlier picks the corporate-club name over the
                    // regular club name.
                    lb = !isCorpo ? new PdfPCell(CreateCellText(tableauBean.inscription1.club, FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK)) :
                    new PdfPCell(CreateCellText(tableauBean.inscription1.clubCorpo, FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    lb.PaddingTop = 5;
                    lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    t2.AddCell(lb);


                    // The versus label sits between the two players' blocks.
                    lb = new PdfPCell(CreateCellText(Resources.PDF_Contre, Font6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    lb.PaddingTop = 2;
                    lb.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    t2.AddCell(lb);


                    // Player two's block mirrors player one's: bib, name(s), optional points line,
                    // club.
                    lb = new PdfPCell(CreateCellText(tableauBean.inscription2.Dossard.ToString(), FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    lb.PaddingTop = 5;
                    lb.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    t2.AddCell(lb);

                    // si double affiche deux roms
                    if ((int?)tour.division.DIV_BL_DOUBLE == 1)
                    {
                        // Same doubles split as for player one, so both sides of the sheet lay out
                        // alike.
                        lb = new PdfPCell(CreateCellText(tableauBean.inscription2.NomComplet.Replace("/", "\n"), Font7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        lb.PaddingTop = 3;
                        lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        t2.AddCell(lb);
                    }
                    else
                    {
                        lb = new PdfPCell(CreateCellText(tableauBean.inscription2.NomComplet, Font7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        lb.PaddingTop = 3;
                        lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        t2.AddCell(lb);
                        lb = new PdfPCell(CreateCellText($"{tableauBean.inscription2.NbPoint:F0} pts ({tableauBean.inscription2.classement})", FontBold6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        lb.PaddingTop = 2;
                        lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        t2.AddCell(lb);
                    }

                    // Club line for player two, chosen by the same corporate flag.
                    lb = !isCorpo ? new PdfPCell(CreateCellText(tableauBean.inscription2.club, FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK)) :
                        new PdfPCell(CreateCellText(tableauBean.inscription2.clubCorpo, FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    lb.PaddingTop = 5;
                    lb.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    lb.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    t2.AddCell(lb);


                    // An empty cell with 10 pt top padding finishes the player column at the
                    // bottom.
                    lb = new PdfPCell(CreateCellTextMid("", FontBold4, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    lb.PaddingTop = 10;
                    t2.AddCell(lb);


                    // t3's seven cells must stay in step with the seven tables stacked in cs: two
                    // blank cells for the header and the set-number rows, a small blank for the
                    // service label, a 36 pt blank beside the first score row, a TM cell beside
                    // the service boxes, another 36 pt blank and a TM cell beside the sideout
                    // boxes.
                    PdfPCell colonneSplit = new PdfPCell();

                    //colonne 3 avec les cases des scores des manches 8/8 compris les case de nombre de point du 5eme set
                    colonneSplit = new PdfPCell(CreateCellTextMid(" ", FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));
                    t3.AddCell(colonneSplit);
                    colonneSplit = new PdfPCell(CreateCellTextMid(" ", FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));
                    t3.AddCell(colonneSplit);


                    colonneSplit = new PdfPCell(CreateCellTextMid(" ", Font5, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));
                    t3.AddCell(colonneSplit);

                    colonneSplit = new PdfPCell(CreateCellTextMid(" ", Font10, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));

                    // 36 pt matches the minimum height of the score cells in the same row band.
                    colonneSplit.MinimumHeight = 36;
                    t3.AddCell(colonneSplit);

                    //ajout de la colonne tm
                    colonneSplit = new PdfPCell(CreateCellTextMid("TM", Font7, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));
                    // 18 pt and zero padding match the service and sideout boxes, so the TM label
                    // lines up with them.
                    colonneSplit.MinimumHeight = 18;
                    colonneSplit.Padding = 0;
                    t3.AddCell(colonneSplit);

                    colonneSplit = new PdfPCell(CreateCellTextMid(" ", Font10, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));

                    colonneSplit.MinimumHeight = 36;
                    t3.AddCell(colonneSplit);

                    //ajout de la colonne tm
                    colonneSplit = new PdfPCell(CreateCellTextMid("TM", Font7, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));
                    colonneSplit.MinimumHeight = 18;
                    colonneSplit.Padding = 0;
                    t3.AddCell(colonneSplit);


                    //colonne contenant le tableau des mser et l'ecart
                    PdfPCell cs = new PdfPCell();
                    cs.BorderWidth = 0;


                    //table contenant l'entete du tableau mser avec Manche Service G/D SIdeout...
                    PdfPTable t6 = new PdfPTable(1);
                    // Header box of the score grid with the set label.
                    t6.WidthPercentage = 100;
                    colonneSplit = new PdfPCell(CreateCellTextMid(Resources.PDF_manche, FontBold8, 1, 1, 0.5, 1.5, 0.5, 1.5, BaseColor.LIGHT_GRAY));
                    colonneSplit.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    colonneSplit.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    t6.AddCell(colonneSplit);

                    //Ligne contenant le nombre de manche avec le mixt M1 M2...M7
                    PdfPTable t7 = new PdfPTable(7);
                    // Seven columns, one per possible set, labelled with the set resource prefix
                    // and the numbers 1 to 7.
                    t7.WidthPercentage = 100;
                    //number manche
                    for (var i = 1; i <= 7; i++)
                    {
                        colonneSplit = new PdfPCell(CreateCellTextMid(Resources.PDF_M + i.ToString(), FontBold8, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                        t7.AddCell(colonneSplit);
                    }

                    //Ligne contenant Service G/D Sideout
                    PdfPTable t9 = new PdfPTable(1);
                    // Full-width label row for the first-service left/right boxes.
                    t9.WidthPercentage = 100;
                    colonneSplit = new PdfPCell(CreateCellTextMid(Resources.PDF_Premier_service_gauche_droite, Font5, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                    colonneSplit.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    colonneSplit.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    t9.AddCell(colonneSplit);

                    //ligne des case Service G/D
                    PdfPTable t10 = new PdfPTable(7);
                    // Seven empty shaded boxes, 18 pt high, for marking the first service of each
                    // set.
                    t10.WidthPercentage = 100;
                    for (var x = 1; x <= 7; x++)
                    {
                        colonneSplit = new PdfPCell(CreateCellTextMid(" ", Font4, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                        colonneSplit.MinimumHeight = 18;
                        colonneSplit.BackgroundColor = GrisClair;
                        t10.AddCell(colonneSplit);
                    }

                    //ligne des case Sideout
                    PdfPTable t11 = new PdfPTable(7);
                    // Seven empty shaded boxes of the same size for the sideout row.
                    t11.WidthPercentage = 100;
                    for (var x = 1; x <= 7; x++)
                    {
                        colonneSplit = new PdfPCell(CreateCellTextMid(" ", Font4, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));
                        colonneSplit.BackgroundColor = GrisClair;
                        colonneSplit.MinimumHeight = 18;
                        t11.AddCell(colonneSplit);
                    }

                    //ligne des case des score mser
                    PdfPTable t13 = new PdfPTable(7);
                    // t13 is the upper score row and t14 the lower; each loop pass adds exactly
                    // one cell to both, so both rows always get seven cells.
                    PdfPTable t14 = new PdfPTable(7);
                    t13.WidthPercentage = 100;
                    t14.WidthPercentage = 100;
                    for (var index = 1; index <= 7; index++)
                    {
                        // These stay null for a set with no recorded value, which prints as an
                        // empty string in both boxes.
                        int? manche = null;
                        int? manchetot = null;
                        int? scoreec = null;
                        // The default white background changes only for sets 6 and 7 of five-set
                        // matches.
                        BaseColor FondCellEcart = White;

                        switch (index)
                        {
                            case 1:
                                scoreec = tableauBean.manche1;
                                if (tableauBean.manche1 != null)
                                {
                                    // The absolute value is shown as one side's points; the sign
                                    // only chooses which row gets which number.
                                    manche = Math.Abs((int)tableauBean.manche1);
                                    // manche is already non-negative, so the test amounts to 0 to
                                    // 9: a stored 7 or -7 gives manche 7 and manchetot 11, while
                                    // 12 or -12 gives manche 12 and manchetot 14 (two points
                                    // more).
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche1) + 2;
                                }

                                break;
                            case 2:
                                scoreec = tableauBean.manche2;
                                if (tableauBean.manche2 != null)
                                {
                                    manche = Math.Abs((int)tableauBean.manche2);
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche2) + 2;
                                }

                                break;
                            case 3:
                                scoreec = tableauBean.manche3;
                                if (tableauBean.manche3 != null)
                                {
                                    manche = Math.Abs((int)tableauBean.manche3);
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche3) + 2;
                                }

                                break;
                            case 4:
                                scoreec = tableauBean.manche4;
                                if (tableauBean.manche4 != null)
                                {
                                    manche = Math.Abs((int)tableauBean.manche4);
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche4) + 2;
                                }

                                break;
                            case 5:
                                scoreec = tableauBean.manche5;
                                if (tableauBean.manche5 != null)
                                {
                                    manche = Math.Abs((int)tableauBean.manche5);
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche5) + 2;
                                }

                                break;
                            case 6:
                                scoreec = tableauBean.manche6;
                                if (tableauBean.manche6 != null)
                                {
                                    manche = Math.Abs((int)tableauBean.manche6);
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche6) + 2;
                                }

                                // For a five-set match the boxes for sets 6 and 7 get the dark
                                // grey background, in both score rows.
                                if (tableauBean.Is5Manche)
                                {
                                    FondCellEcart = GrisFonce;
                                }

                                break;
                            case 7:
                                scoreec = tableauBean.manche7;
                                if (tableauBean.manche7 != null)
                                {
                                    manche = Math.Abs((int)tableauBean.manche7);
                                    manchetot = manche <= 9 && manche >= -9 ? 11 : Math.Abs((int)tableauBean.manche7) + 2;
                                }

                                if (tableauBean.Is5Manche)
                                {
                                    FondCellEcart = GrisFonce;
                                }

                                break;
                        }

                        // scoreec keeps the sign: a value of 1 or more puts manchetot on the upper
                        // row and manche on the lower row, so 7 shows 11 above 7; zero or a
                        // negative value swaps them, so -12 shows 12 above 14. A null compares
                        // false and also takes the second branch, leaving both boxes blank.
                        if (scoreec >= 1)
                        {
                            PdfPCell cellscoreec = new PdfPCell(CreateCellTextMid(manchetot.ToString(), Font10, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.LIGHT_GRAY));
                            cellscoreec.MinimumHeight = 36;
                            cellscoreec.BackgroundColor = FondCellEcart;
                            t13.AddCell(cellscoreec);

                            PdfPCell cellscorepoint = new PdfPCell(CreateCellTextMid(manche.ToString(), Font10, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.LIGHT_GRAY));
                            cellscorepoint.MinimumHeight = 36;
                            cellscorepoint.BackgroundColor = FondCellEcart;
                            t14.AddCell(cellscorepoint);
                        }
                        else
                        {
                            // Zero lands here as well: 0 prints 0 on the upper row and 11 on the
                            // lower row.
                            PdfPCell cellscorepoint = new PdfPCell(CreateCellTextMid(manche.ToString(), Font10, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.LIGHT_GRAY));
                            cellscorepoint.MinimumHeight = 36;
                            cellscorepoint.BackgroundColor = FondCellEcart;
                            t13.AddCell(cellscorepoint);

                            PdfPCell cellscoreec = new PdfPCell(CreateCellTextMid(manchetot.ToString(), Font10, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.LIGHT_GRAY));
                            cellscoreec.MinimumHeight = 36;
                            cellscoreec.BackgroundColor = FondCellEcart;
                            t14.AddCell(cellscoreec);
                        }
                    }

                    //ajoute de toute les cellule indépendante dans cellule digit-digit
                    cs.AddElement(t6);
                    // The stack order is header, set numbers, service label, upper scores, service
                    // boxes, lower scores, sideout boxes; t3's cell heights assume this order.
                    cs.AddElement(t7);
                    cs.AddElement(t9);
                    cs.AddElement(t13);
                    cs.AddElement(t10);
                    cs.AddElement(t14);
                    cs.AddElement(t11);

                    // The whole score stack becomes t4's only cell, which is the third column of
                    // the body row.
                    t4.AddCell(cs);


                    // colonne 1
                    t1.AddCell(t2);
                    // The player column is added as t1's first cell; the middle and score columns
                    // follow in order to fill the three columns.
                    t2.HorizontalAlignment = PdfPCell.ALIGN_LEFT;


                    // colonne 2
                    t1.AddCell(t3);

                    // colonne 3
                    t1.AddCell(t4);
                    ((PdfPCell)t4.DefaultCell).BorderWidth = 0f;
                    // t4's cell border and width are set after t4 has been added to t1.
                    t4.WidthPercentage = 100;

                    // The three-column body goes below the referee and table/time lines in the
                    // sheet's body cell.
                    tableauETscore.AddElement(t1);

                    //positionne tableau et score à fond
                    t1.WidthPercentage = 100;

                    //table contenant les carton mini
                    //third row
                    float[] tablecartsw = { 0.63f, 0.37f };

                    //sous tableau contenant les carton mini
                    PdfPTable sousTableCart = new PdfPTable(tablecartsw);
                    ((PdfPCell)sousTableCart.DefaultCell).BorderWidth = 0;

                    //cellule contenant les ligne de cart mini
                    PdfPCell celluleGlobale3 = new PdfPCell();

                    //tableau contenant les case cartons mini
                    float[] widths7 = new float[] { 0.5f, 0.02f, 0.16f, (float)0.16f, (float)0.16f };
                    // Cards grid of five columns: a wide name area, a thin column, then three
                    // equal columns for J, JR1 and JR2.
                    PdfPTable LigneGlobale = new PdfPTable(widths7);
                    ((PdfPCell)LigneGlobale.DefaultCell).BorderWidth = 0;
                    // No gap above the cards grid, so it sits right under the body row.
                    LigneGlobale.SpacingBefore = 0;

                    PdfPCell tablegaucht;

                    //la case Cartons
                    tablegaucht = new PdfPCell();
                    // The cards header takes the first column of the first row only.
                    tablegaucht = CreateCellTextMid(Resources.PDF_Cartons, FontBold8, 1, 1, 0.5, 1.5, 0.5, 1.5, BaseColor.LIGHT_GRAY);
                    tablegaucht.Rowspan = 1;
                    LigneGlobale.AddCell(tablegaucht);

                    //case sanction
                    tablegaucht = CreateCellTextMid("", FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.GRAY);
                    // This blank and the three card labels span two rows, so the next row has only
                    // its first column free.
                    tablegaucht.Rowspan = 2;
                    LigneGlobale.AddCell(tablegaucht);


                    // Case J
                    tablegaucht = CreateCellTextMid(Resources.PDF_J, FontBold7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    tablegaucht.Rowspan = 2;
                    LigneGlobale.AddCell(tablegaucht);


                    // Case JR1
                    tablegaucht = CreateCellTextMid(Resources.PDF_JR1, FontBold7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    tablegaucht.Rowspan = 2;
                    LigneGlobale.AddCell(tablegaucht);

                    //Case JR2
                    tablegaucht = CreateCellTextMid(Resources.PDF_JR2, FontBold7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    tablegaucht.Rowspan = 2;
                    LigneGlobale.AddCell(tablegaucht);


                    //mise en forme des différente case des carton mini
                    //First row

                    tablegaucht = CreateCellTextMid("", FontBold8, 1, 1, 0, 0, 0, 0, BaseColor.RED);
                    // This cell fills the one free slot of the second row (the first column),
                    // which completes the row under the cards header.
                    LigneGlobale.AddCell(tablegaucht);

                    widths7[0] = 0.5f;
                    widths7[1] = 0.02f;
                    widths7[2] = 0.16f;
                    widths7[3] = 0.16f;
                    widths7[4] = 0.16f;
                    // The widths set here equal the ones passed to the constructor.
                    LigneGlobale.SetWidths(widths7);
                    LigneGlobale.WidthPercentage = 100;

                    //mise en forme des différente case des carton mini
                    if ((int?)tour.division.DIV_BL_DOUBLE == 1)
                    {
                        // Player one's name for the card row uses the same doubles split as the
                        // player column.
                        tablegaucht = CreateCellText(tableauBean.inscription1.NomComplet.Replace("/", "\n"), Font6, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    }
                    else
                    {
                        tablegaucht = CreateCellText(tableauBean.inscription1.NomComplet, Font6, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    }
                    tablegaucht.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    tablegaucht.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    tablegaucht.PaddingBottom = 25;
                    // The name spans the wide and thin columns, leaving the three card columns for
                    // the boxes added next; the 25 pt bottom padding gives room to write.
                    tablegaucht.Colspan = 2;
                    LigneGlobale.AddCell(tablegaucht);


                    //création table des carton mini
                    //secont row
                    for (var i = 1; i <= 3; i++)
                    {
                        // Three empty boxes under J, JR1 and JR2 complete player one's card row.
                        tablegaucht = CreateCellText("", Font7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                        LigneGlobale.AddCell(tablegaucht);
                    }

                    //mise en forme des différente case des carton mini
                    if ((int?)tour.division.DIV_BL_DOUBLE == 1)
                    {
                        tablegaucht = CreateCellText(tableauBean.inscription2.NomComplet.Replace("/", "\n"), Font6, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    }
                    else
                    {
                        tablegaucht = CreateCellText(tableauBean.inscription2.NomComplet, Font6, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                    }
                    tablegaucht.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    tablegaucht.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    tablegaucht.PaddingBottom = 25;
                    tablegaucht.Colspan = 2;
                    LigneGlobale.AddCell(tablegaucht);


                    //création table des carton mini
                    for (var i = 1; i <= 3; i++)
                    {
                        // Three empty boxes complete player two's card row, so the grid ends on a
                        // full row.
                        tablegaucht = CreateCellText("", Font7, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY);
                        LigneGlobale.AddCell(tablegaucht);
                    }

                    //tableau contenant la case signature
                    //fourth row
                    PdfPTable offciaux = new PdfPTable(1);
                    ((PdfPCell)offciaux.DefaultCell).BorderWidth = 0;

                    //case signature
                    tablegaucht = new PdfPCell();
                    // Signature label with 25 pt top padding, in the right-hand column beside the
                    // cards grid.
                    tablegaucht = CreateCellTextMid(Resources.PDF_Signature, FontBold7, 1, 1, 0, 0, 0, 0, BaseColor.BLACK);
                    tablegaucht.PaddingTop = 25;

                    //mise en forme des différente case des carton mini
                    offciaux.AddCell(tablegaucht);

                    // An empty cell below the signature label holds the written signature.
                    offciaux.AddCell(CreateCellTextMid(" ", Font6, 1, 1, 0.5, 0.5, 0.5, 0.5, BaseColor.GRAY));

                    //ajout du tableau Lignes des carons et le tableau contenant la case signature dans le tableau des cart mini
                    sousTableCart.AddCell(LigneGlobale);
                    // The cards grid and signature column form the two cells of sousTableCart,
                    // 63/37 wide.
                    sousTableCart.AddCell(offciaux);

                    widths[0] = 0.6f;
                    widths[1] = 0.4f;
                    // sousTableCart keeps its 63/37 proportions because tablecartsw, not widths,
                    // is passed here.
                    sousTableCart.SetWidths(tablecartsw);
                    sousTableCart.WidthPercentage = 100;

                    // Cards and signature go below the score body in the sheet's body cell.
                    tableauETscore.AddElement(sousTableCart);

                    // ligne partie terminée

                    //tableau contenant la case partie terminée
                    PdfPTable cellFinPartie = new PdfPTable(1);
                    ((PdfPCell)cellFinPartie.DefaultCell).BorderWidth = 0;

                    // Last line of the sheet: the match-finished label.
                    cellFinPartie.AddCell(
                        CreateCellTextMid(Resources.PDF_PartiTerminee, Font6, 1, 1, 0, 0, 0, 0, BaseColor.LIGHT_GRAY));

                    cellFinPartie.WidthPercentage = 100;
                    tableauETscore.AddElement(cellFinPartie);

                    // Title block first, then the body, in the sheet's single column.
                    partie.AddCell(cellpartie);
                    partie.AddCell(tableauETscore);
                    // The finished sheet takes the next free column of the page table.
                    pdftable.AddCell(partie);
                    // After the decrement, an odd left (3 or 1) means the sheet went into the left
                    // column, so the gutter cell follows it; with 2 or 0 the sheet filled the
                    // right column.
                    if (left % 2 == 1)
                    {
                        pdftable.AddCell(CreateCellTextMid(" ", Font6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    }

                    // After the second sheet the row holds sheet, gutter, sheet; three blank cells
                    // then add a full spacer row between the two rows of sheets.
                    if (left == 2)
                    {
                        pdftable.AddCell(CreateCellTextMid(" ", Font10, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        pdftable.AddCell(CreateCellTextMid(" ", Font10, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                        pdftable.AddCell(CreateCellTextMid(" ", Font10, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
                    }
                }

                //suppression de toute lignes entouré d'un cadre
                pdftable.DefaultCell.BorderWidth = 0f;
            }

            //Ajout d'une ligne de séparation des fiches parties
            for (var z = 0; z < left; z++)
            {
                // Filler cells close the last page table according to the free slots: with 1 left,
                // one cell fills the right column beside the third sheet; with 3 left, the first
                // cell fills the right column beside the lone first sheet and the other two start
                // a further row; with 2 left, two cells start a row after the spacer.
                PdfPTable line = new PdfPTable(1);
                // Each filler is a single-column table holding two empty borderless cells, and it
                // takes up one cell of the page table.
                line.DefaultCell.BorderColor = iTextSharp.text.BaseColor.PINK;

                //buid Cells
                PdfPCell Cell_column_No_Border_Left = new PdfPCell(new Phrase(""));
                PdfPCell Cell_column_No_Border_Right = new PdfPCell(new Phrase(""));

                Cell_column_No_Border_Left.BorderColor = iTextSharp.text.BaseColor.BLUE;
                Cell_column_No_Border_Left.BorderWidth = 0;
                Cell_column_No_Border_Right.BorderColor = iTextSharp.text.BaseColor.RED;
                Cell_column_No_Border_Right.BorderWidth = 0;

                // ajouts de ces cellules dans le tableau
                line.AddCell(Cell_column_No_Border_Left);
                line.AddCell(Cell_column_No_Border_Right);

                // The filler table is added as one cell, so each pass uses one column of the page
                // table.
                pdftable.AddCell(line);
            }
            // Writes the last page's table; earlier pages were written at each page break.
            Document.Add(pdftable);
        }
    }
}
