/*
 * Builds a PDF of results for a set of poules, one block per poule, using iTextSharp tables filled
 * from divisionService lookups. The constructor captures the tour of the first poule, and both the
 * page header from GetHeader and each block title take their competition and division labels from
 * that tour. CreateBody walks the poules in order and fetches each one's match rows, registrations
 * and standings; any failed fetch throws and stops the whole body. Each block is a registrations
 * list, a match grid with seven set columns and one points column per player, a points total row
 * and a narrower standings table, and NbpoulesParFeuille decides where pages break.
 */
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Properties;

namespace QuadaVan.Exchange.Export.PDF
{
    public class PDFpouleResults : PDFGeneric<IEnumerable<poule>>
    {

        /// <summary>
        /// Tour of the first poule, set once in the constructor. The header and every block title
        /// read the competition and division from it, so all poules passed in are shown under this
        /// tour's labels, whatever tour they belong to.
        /// </summary>
        tour tour=null;
        /// <summary>
        /// Number of poule blocks per page before CreateBody starts a new page; it must be set
        /// before the body is built. Left at 0, the first poule triggers a page break and no later
        /// one does, because the counter only rises after that first check.
        /// </summary>
        public int NbpoulesParFeuille { get; set; }
        public PDFpouleResults(miteroEntities pDbContext, IEnumerable<poule> pData)
            : base(pDbContext, global::QuadaVan.Properties.Resources.PDF_poule_Results_Footer, pData)
        {
            // Data.First() throws InvalidOperationException when the collection is empty, so at
            // least one poule is required, and it needs a loaded tableau and tour or a
            // NullReferenceException follows.
            tour = Data.First().tableau.tour; 
        }

        /// <summary>
        /// Retourne l'entête
        /// </summary>
        /// <returns></returns> 
        protected override PdfPTable GetHeader()
        {
            string LaEpreuve = tour.division.epreuve.EPRV_LB;
            string LaDivision = tour.division.DIV_LB;
            string LeTour = tour.TOUR_LB;
          
            // Ten-column grid over three rows: a blank block two columns wide and three rows high
            // on the left, the competition, division and tour labels stacked in the middle, and
            // the print date with the logo two columns wide and three rows high on the right.
            PdfPTable dataTable = new PdfPTable(10);
           

            dataTable.WidthPercentage = 100;
            dataTable.SpacingAfter = 1f;
            // Blank cell holding the first two columns for all three rows, mirroring the date and
            // logo block on the right.
            AddCellWithoutBorder(dataTable, CreateCellText("", FontBold15, 3, 2, 0, 0, 0, 0, BaseColor.BLACK));
            PdfPTable denOfRenc = new PdfPTable(1);
            denOfRenc.SpacingAfter = 2.5f;
            // The competition label sits in a one-column table that is wrapped in a cell spanning
            // six columns, centred horizontally (1) and vertically (5 is iTextSharp's middle
            // alignment).
            PdfPCell itemNomEpreuve = CreateCellTextMid(LaEpreuve, FontBold15, 1, 1, 1, 2, 1, 2, BaseColor.LIGHT_GRAY);
            denOfRenc.AddCell(itemNomEpreuve);
            PdfPCell cell = new PdfPCell(denOfRenc);
            cell.Colspan = 6;
            cell.HorizontalAlignment = 1;
            cell.VerticalAlignment = 5;
            AddCellWithoutBorder(dataTable, cell);
            denOfRenc = new PdfPTable(1);
            // DateTime.Now.ToString() uses the current culture's general format; replacing every
            // space with " à " puts that word between the date and the time, and would also
            // replace any other space the culture's format contains.
            string datePrint = DateTime.Now.ToString().Replace(" ", " à ");
            cell = CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Print + datePrint, Font6, 1, 1, 0, 0, 0, 0, BaseColor.BLACK);
            cell.HorizontalAlignment = 2;
            cell.VerticalAlignment = 4;
            AddCellWithoutBorder(denOfRenc, cell);
            PdfPCell cell_2 = new PdfPCell();
            cell_2 = CreateCellImageLogo(1, 1, 0, 0, 0, 0, BaseColor.BLACK);
            AddCellWithoutBorder(denOfRenc, cell_2);
            // Print date, aligned right (2) and top (4), and the logo below it are stacked in one
            // column, and the stack becomes a single cell spanning three rows and the last two
            // columns.
            cell = new PdfPCell(denOfRenc);
            cell.Rowspan = 3;
            cell.Colspan = 2;
            AddCellWithoutBorder(dataTable, cell);
            // Second row: columns one and two are still held by the blank block and columns nine
            // and ten by the date block, so a one-column blank, the four-column division label and
            // another one-column blank fill the six columns between.
            AddCellWithoutBorder(dataTable, CreateCellText("", FontBold15, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
            denOfRenc = new PdfPTable(1);
            denOfRenc.SpacingAfter = 2.5f;
            denOfRenc.AddCell(CreateCellTextMid(LaDivision, FontBold15, 1, 1, 1, 2, 1, 2, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(denOfRenc);
            cell.Colspan = 4;
            cell.HorizontalAlignment = 1;
            cell.VerticalAlignment = 5;
            AddCellWithoutBorder(dataTable, cell);
            AddCellWithoutBorder(dataTable, CreateCellText("", FontBold15, 1, 1, 0, 0, 0, 0, BaseColor.BLACK));
            // This two-column blank opens the third row; with the two-column tour label and the
            // final two-column blank it fills columns three to eight.
            AddCellWithoutBorder(dataTable, CreateCellText("", FontBold15, 1, 2, 0, 0, 0, 0, BaseColor.BLACK));
            denOfRenc = new PdfPTable(1);
            denOfRenc.SpacingAfter = 2.5f;
            denOfRenc.AddCell(CreateCellTextMid(LeTour, Font13, 1, 1, 1, 2, 1, 2, BaseColor.LIGHT_GRAY));
            cell = new PdfPCell(denOfRenc);
            cell.Colspan = 2;
            cell.HorizontalAlignment = 1;
            cell.VerticalAlignment = 5;
            AddCellWithoutBorder(dataTable, cell);
            AddCellWithoutBorder(dataTable, CreateCellText("", FontBold15, 1, 2, 0, 0, 0, 0, BaseColor.BLACK));
            return dataTable;
        }



        /// <summary>
        /// Returns the same resource string the constructor hands to the base class as footer.
        /// </summary>
        protected override string GetFooterLabel()
        {
            string LibText = global::QuadaVan.Properties.Resources.PDF_poule_Results_Footer;
            return LibText;
        }


        /// <summary>
        /// Emits one block per poule in Data order. Per poule, three service lookups must succeed
        /// in turn: match rows, then registrations, then standings. The first failure throws
        /// ApplicationException with its own message and ends the loop.
        /// </summary>
        protected override void CreateBody()
        {
            int largeurTableEntete = 100;
            int largeurTableAffichage = 100;
            int largeurAideSurataine = 40;
            // Blocks written on the current page; it rises only after a block is fully added and
            // is reset when a page break is taken.
            int nbPouleFait = 0;
            int pageCourante = 0;
            foreach (poule pou in Data)
            {
                // Division flag read for each poule: when true, the player rows show the corporate
                // club number and name instead of the regular club fields.
                bool bLclubCorpo = Convert.ToBoolean(divisionService.GetdivisionById(DbContext, pou.DIV_ID).Data.DIV_BL_CORPO);
                PdfPTable dataTable = new PdfPTable(1);
                dataTable.SpacingBefore = 30f;
                dataTable.WidthPercentage = 100;
                dataTable.DefaultCell.BorderWidth = 0;
                int nbpoule = Data.Count();
                pageCourante++;
                // Page break once the page already holds NbpoulesParFeuille blocks. With 3 per
                // page, poules one to three share a page, and the fourth reaches this test with
                // the counter at 3, so it starts page two and the counter restarts at 0.
                if (nbPouleFait == NbpoulesParFeuille)
                {
                    nbPouleFait = 0;
                    Document.NewPage();
                }
                // A grey rule goes between blocks on the same page only, never above the first
                // block of a page.
                if (nbPouleFait != 0)
                {
                    // Rule 0.5 thick, 90 percent of the width, centred (alignment 1) and offset 15
                    // units below the text line.
                    LineSeparator aiLigne = new LineSeparator(0.5f, 90, BaseColor.GRAY, 1, -15f);
                    Document.Add(aiLigne);
                }
                // Match rows for the poule; they feed the match grid, the per-player points cells
                // and the totals row.
                WorkDone<IEnumerable<tableaupartieBean>> ledetrtailaff = divisionService.GettableaupartieBeanOfpoule(DbContext, pou);

                if (ledetrtailaff.IsOk)
                {
                    IEnumerable<tableaupartieBean> leaffiche = ledetrtailaff.Data;
                    // Registrations for the poule, looked up with the poule and its tableau id;
                    // they fill the player list and set where its borders open and close.
                    WorkDone<IEnumerable<inscriptionBean>> taailsupo = divisionService.SearchinscriptionBean(DbContext, pou, pou.TAB_ID);
                    if (taailsupo.IsOk)
                    {
                        IEnumerable<inscriptionBean> parti = taailsupo.Data;
                        int i = 0;
                        string epreuveLb = tour.division.epreuve.EPRV_LB;
                        string divisionLb = tour.division.DIV_LB;
                        string tourLb = pou.POUL_LB;
                        // Group label: the Groupe resource text, a space, then TAB_NB_GROUPE, e.g.
                        // "Groupe 3" if the resource reads "Groupe" and the count is 3.
                        string tableauLb = string.Format("{0} {1}", Resources.Groupe, pou.tableau.TAB_NB_GROUPE);


                        PdfPTable resultsTable = new PdfPTable(1);
                        // Block title in the order competition / division / group / poule label;
                        // competition and division come from the shared tour, not from the poule.
                        string headerFull = epreuveLb + " / " + divisionLb + " / " + tableauLb + " / " + tourLb;
                        resultsTable.AddCell(CreateCellTextMid(headerFull, FontUnderline10, 1, 1, 0, 0, 0, 0, BaseColor.GRAY));

                        // Twenty-column header for the player list; its spans 1, 5, 2, 2, 1, 2, 2,
                        // 4 and 1 add up to 20, and each player row below uses the same spans so
                        // the columns line up.
                        PdfPTable dataTable2 = new PdfPTable(20);

                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Rang, Font8, 1, 1, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Nom, Font8, 1, 5, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Dossard, Font8, 1, 2, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_NoLicence, Font8, 1, 2, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Clst, Font8, 1, 1, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Points, Font8, 1, 2, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Noclub, Font8, 1, 2, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_club, Font8, 1, 4, 2, 2, 0, 0, BaseColor.BLACK));
                        dataTable2.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Cat, Font8, 1, 1, 2, 2, 0, 0, BaseColor.BLACK));

                        dataTable.AddCell(resultsTable);
                        dataTable.AddCell(dataTable2);

                        resultsTable.WidthPercentage = largeurTableEntete;
                        dataTable2.WidthPercentage = largeurTableEntete;
                        dataTable2.SpacingAfter = 8;
                        dataTable2.SpacingBefore = 8;

                        //Insertion des Joueurs

                        PdfPTable data = new PdfPTable(20);
                        // Players are listed by their position in the poule. Positionpoule.Value
                        // throws InvalidOperationException for a registration with no position,
                        // and NbPoint.Value does the same without points.
                        foreach (inscriptionBean insc in parti.OrderBy(insc => insc.Positionpoule))
                        {
                            i++;
                            // Only the first row gets a top border and only the last a bottom
                            // border, while left and right stay 0.5, so the rows read as one
                            // framed box without lines between them. With three players: row 1 top
                            // only, row 2 neither, row 3 bottom only; a single player gets both.
                            double borderTop = (i == 1) ? 0.5 : 0;
                            double borderBottom = (i == parti.Count()) ? 0.5 : 0;
                            data.AddCell(CreateCellTextMid(
                                            insc.Positionpoule.Value.ToString(),
                                            Font7, 1, 1, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            data.AddCell(CreateCellTextMid(insc.NomComplet, Font7, 1, 5, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            data.AddCell(CreateCellTextMid(insc.Dossard.ToString(), Font7, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            data.AddCell(CreateCellTextMid(insc.NumLicence, Font7, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            data.AddCell(CreateCellTextMid(insc.classement, Font7, 1, 1, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            // Points are cast to int before printing; if they carry a fractional
                            // part it is truncated toward zero rather than rounded.
                            data.AddCell(CreateCellTextMid(((int)insc.NbPoint.Value).ToString(), Font7, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            if (bLclubCorpo == true)
                            {
                                data.AddCell(CreateCellTextMid(insc.NumclubCorpo, Font7, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                                data.AddCell(CreateCellTextMid(insc.clubCorpo, Font7, 1, 4, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            }
                            else
                            {
                                data.AddCell(CreateCellTextMid(insc.Numclub, Font7, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                                data.AddCell(CreateCellTextMid(insc.club, Font7, 1, 4, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            }
                            data.AddCell(CreateCellTextMid(insc.CategorieSportiveCode, Font7, 1, 1, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                        }
                        dataTable.AddCell(data);

                        data.WidthPercentage = largeurTableEntete;

                        // Player count from the poule's grille; it sets the number of J columns
                        // and how many entries of each match's ListNumjoueurWin are read for
                        // totals.
                        int nbEquipes = pou.grille_rencontre.GRIL_NB_EQUIPE;
                        // Fixed columns add up to 73: 4 for the match label, 3 table, 5 time, 2 +
                        // 2 forfeit boxes, 18 + 18 player names and 7 sets of 3; each player then
                        // adds 2. With 4 players the grid has 81 columns.
                        int nb = 73 + 2 * nbEquipes;
                        PdfPTable dataTable3 = new PdfPTable(nb);
                        dataTable3.HorizontalAlignment = 0;
                        dataTable3.AddCell(CreateCellTextMid("", Font6, 1, 4, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.tableau, Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Heure, Font6, 1, 5, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Forfait_Short, Font6, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Player_One, Font6, 1, 18, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Player_Two, Font6, 1, 18, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Forfait_Short, Font6, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("1", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("2", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("3", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("4", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("5", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("6", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTable3.AddCell(CreateCellTextMid("7", Font6, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        // One J column per player, numbered from 1 so that J1 matches
                        // Positionpoule 1.
                        for (int j = 0; j < nbEquipes; j++)
                        {
                            dataTable3.AddCell(CreateCellTextMid("J" + (j + 1), Font6, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        }
                        dataTable.AddCell(dataTable3);

                        dataTable3.WidthPercentage = largeurTableAffichage;

                        i = 0;
                        PdfPTable dataTable4 = new PdfPTable(nb);
                        dataTable4.HorizontalAlignment = 0;
                        PdfPCell Headerresult = new PdfPCell();
                        PdfPCell resultScoreP = new PdfPCell();
                        PdfPCell CellTemp = new PdfPCell();
                        // Match rows sorted by the bean's tableau value. A row fills exactly nb
                        // columns only when its ListNumjoueurWin has nbEquipes entries; otherwise
                        // later cells shift into the next row.
                        foreach (tableaupartieBean el in leaffiche.OrderBy(tableauBean => tableauBean.tableau))
                        {
                            i++;
                            //Borders
                            double borderTop = (i == 1) ? 0.5 : 0;
                            double borderBottom = (i == leaffiche.Count()) ? 0.5 : 0;

                            Headerresult = CreateCellTextMid(el.Lbpartie, Font7, 1, 4, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK);
                            Headerresult.PaddingBottom = 3f;
                            dataTable4.AddCell(Headerresult);
                            // An empty cell keeps the three-column table slot when no table number
                            // is set, so the following cells stay in their columns.
                            if (el.NbTable != null) { dataTable4.AddCell(CreateCellTextMid(el.NbTable.ToString(), Font7, 1, 3, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK)); }
                            else { dataTable4.AddCell(CreateCellTextMid("", Font7, 1, 3, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK)); }

                            // Time in the current culture's short time format, blank when unset.
                            string Heure = (el.Heure == null) ? "" : el.Heure.Value.ToShortTimeString();
                            dataTable4.AddCell(CreateCellTextMid(Heure, Font7, 1, 5, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellCheckBox(el.IsForfait1, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            // Names longer than 22 characters drop from size 7 to size 6 in the
                            // 18-column slot, and the match winner's name is printed in bold.
                            bool jl = el.inscription1.NomComplet.Length > 22;
                            if (el.Isjoueur1Win == true) { dataTable4.AddCell(CreateCellTextLeft(el.inscription1.NomComplet, jl ? FontBold6 : FontBold7, 1, 18, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK)); }
                            else
                            {
                                dataTable4.AddCell(CreateCellTextLeft(el.inscription1.NomComplet, jl ? Font6 : Font7, 1, 18, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            }
                            jl = el.inscription2.NomComplet.Length > 22;
                            if (el.Isjoueur2Win == true) { dataTable4.AddCell(CreateCellTextLeft(el.inscription2.NomComplet, jl ? FontBold6 : FontBold7, 1, 18, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK)); }
                            else
                            {
                                dataTable4.AddCell(CreateCellTextLeft(el.inscription2.NomComplet, jl ? Font6 : Font7, 1, 18, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            }
                            dataTable4.AddCell(CreateCellCheckBox(el.IsForfait2, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            // Set scores always get full 0.5 borders, unlike the framed name
                            // columns.
                            dataTable4.AddCell(CreateCellTextMid(el.manche1.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellTextMid(el.manche2.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellTextMid(el.manche3.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellTextMid(el.manche4.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellTextMid(el.manche5.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellTextMid(el.manche6.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            dataTable4.AddCell(CreateCellTextMid(el.manche7.ToString(), Font7, 1, 3, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                            // One cell per J column. Positionpoule is 1-based and j is 0-based, so
                            // only the columns of the two players in this match show their entry
                            // and the rest are shaded GrisFonce. For players at positions 2 and 4,
                            // j = 1 and j = 3 show values in J2 and J4, while J1, J3 and any
                            // others are grey.
                            for (int j = 0; j < el.ListNumjoueurWin.Count(); j++)
                            {
                                if (j == el.inscription1.Positionpoule - 1 || j == el.inscription2.Positionpoule - 1)
                                {
                                    resultScoreP = (el.ListNumjoueurWin[j] != null) ?
                                        CreateCellTextMid(el.ListNumjoueurWin[j], Font7, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK) :
                                        CreateCellTextMid(el.ListNumjoueurWin[j], Font7, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK);
                                }
                                else
                                {
                                    resultScoreP = CreateCellTextMid("", Font7, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK);
                                    resultScoreP.BackgroundColor = GrisFonce;
                                }
                                // Alignments 1 and 5 centre the cell horizontally and vertically.
                                resultScoreP.HorizontalAlignment = 1;
                                resultScoreP.VerticalAlignment = 5;
                                dataTable4.AddCell(resultScoreP);
                            }
                        }
                        // Totals row: a filler spanning nb - 12 - 2 * nbEquipes columns, always
                        // 61, then a 12-column label and one 2-column total per player, which
                        // together fill exactly nb columns.
                        dataTable4.AddCell(CreateCellText("", Font7, 1, nb - 12 - 2 * nbEquipes, 0, 0, 0, 0.5, BaseColor.BLACK));
                        dataTable4.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_TotalPoints, Font7, 1, 12, 0.5, 1, 0.5, 0.5, BaseColor.BLACK));
                        for (int numJoueur = 0; nbEquipes > numJoueur; numJoueur++)
                        {
                            //Total des rencontre
                            tableaupartieBean JResult = leaffiche.FirstOrDefault(b => !String.IsNullOrWhiteSpace(b.ListNumjoueurWin[numJoueur]));
                            if (JResult != null)
                            {
                                // Sum of the player's non-blank entries, each read with
                                // Convert.ToInt16, which throws FormatException for non-numeric
                                // text and OverflowException outside the Int16 range. Entries "2",
                                // blank and "1" give 3.
                                int NbRes = leaffiche.Sum(b => (String.IsNullOrWhiteSpace(b.ListNumjoueurWin[numJoueur])) ? 0 : Convert.ToInt16(b.ListNumjoueurWin[numJoueur]));
                                dataTable4.AddCell(CreateCellTextMid((NbRes != 0) ? NbRes.ToString() : "0", Font6, 1, 2, 0.5, 1, 0.5, 0.5, BaseColor.BLACK));
                            }
                            else
                            {
                                dataTable4.AddCell(CreateCellTextMid("", Font7, 1, 2, 0.5, 1, 0.5, 0.5, BaseColor.BLACK));
                            }
                        }

                        dataTable.AddCell(dataTable4);


                        dataTable4.WidthPercentage = largeurTableAffichage;

                        //AIDES SURATIONS
                        PdfPTable dataTableAide = new PdfPTable(11);
                        dataTableAide.HorizontalAlignment = 0;
                        // Standings header of 11 columns: 7 for the name, 2 for the rank and 2 for
                        // the forfeit box, drawn at 40 percent of the page width and left-aligned
                        // like the rows below.
                        dataTableAide.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Player, Font7, 1, 7, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTableAide.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_poule_Rang, Font7, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTableAide.AddCell(CreateCellTextMid(global::QuadaVan.Properties.Resources.PDF_Forfait, Font7, 1, 2, 0.5, 0.5, 0.5, 0.5, BaseColor.BLACK));
                        dataTableAide.WidthPercentage = largeurAideSurataine;

                        PdfPTable dataTableAide2 = new PdfPTable(11);
                        dataTableAide2.SpacingAfter = 2.5f;
                        dataTableAide2.HorizontalAlignment = 0;
                        PdfPCell d = new PdfPCell();

                        //Insertion des Joueurs
                        i = 0;
                        // Standings for the poule; its rows are sorted by classement below and
                        // follow the 7/2/2 column split of the header.
                        WorkDone<IEnumerable<classementBean>> jouClassement = divisionService.GetclassementBeanOfpoule(pou);

                        if (jouClassement.IsOk)
                        {
                            IEnumerable<classementBean> jouL = jouClassement.Data;
                            foreach (classementBean insc in jouL.OrderBy(classementBean => classementBean.classement))
                            {
                                i++;
                                double borderTop = (i == 1) ? 0.5 : 0;
                                double borderBottom = (i == parti.Count()) ? 0.5 : 0;
                                d = CreateCellTextMid(insc.NomComplet, Font7, 1, 7, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK);
                                d.HorizontalAlignment = 0;

                                dataTableAide2.AddCell(d);
                                dataTableAide2.AddCell(CreateCellTextMid(insc.classement.ToString(), Font7, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                                dataTableAide2.AddCell(CreateCellCheckBox(insc.BoolForfait, 1, 2, borderTop, borderBottom, 0.5, 0.5, BaseColor.BLACK));
                            }
                            dataTableAide2.WidthPercentage = largeurAideSurataine;
                            // The counter rises only here, once all three lookups succeeded; the
                            // block, the standings header and the standings rows are then added to
                            // Document in that order.
                            nbPouleFait++;
                            Document.Add(dataTable);
                            Document.Add(dataTableAide);
                            Document.Add(dataTableAide2);
                        }
                        else
                        {
                            // Standings lookup failed: the block built so far is never added to
                            // Document.
                            throw new ApplicationException(global::QuadaVan.Properties.Resources.PDF_Results_classementNotFound_Error);
                        }
                    }
                    else
                    {
                        // Registration lookup failed, so neither the player list nor the match
                        // grid is built for this poule.
                        throw new ApplicationException(global::QuadaVan.Properties.Resources.PDF_Results_inscriptionNotFound_Error);
                    }
                }
                else
                {
                    // Match row lookup failed, before any table of this poule is built.
                    throw new ApplicationException(global::QuadaVan.Properties.Resources.PDF_Results_tableaupartieNotFound_Error);
                }
            }
        }

        /// <summary>
        /// Overrides the PDFGeneric value with a fixed top margin of 35.
        /// </summary>
        protected override float GetMarginTop()
        {
            float marginTop = 35;
            return marginTop;
        }
    }
}
