/*
 * Builds a PDF that lists the games one licensed player played in a single division table. The
 * constructor unpacks the data array: element 0 is the division bean and element 1 is the licence
 * number. The three overrides supply the page header cell, a footer cell per page and the body
 * content. The body looks up the player, fetches that player's games grouped by key, and writes
 * one row per game with the result and the opponent.
 */
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using QuadaVan.Commons;
using QuadaVan.Criterion;
using QuadaVan.Models;
using QuadaVan.Properties;
using QuadaVan.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Exchange.Export.PDF2
{
    public class PDFListePartiesJoueur : PDFGenericNew<object[]>
    {
        /// <summary>
        /// Division bean taken from Data[0]; the header reads epreuveLibelle and the body reads
        /// IdTab, Datetour and divisionLibelle.
        /// </summary>
        private QuadaVan.Models.Bean.divisionBean tableau;
        private string nmLicence;

        public PDFListePartiesJoueur(miteroEntities pDbContext, object[] pData) : base(pDbContext, Resources.PDF_partie_licencie, pData)
        {
            // The data array needs at least two elements, and element 1 must be non-null for
            // ToString. The as cast yields null when element 0 is not a divisionBean, and later
            // member reads on tableau then throw.
            tableau = Data[0] as QuadaVan.Models.Bean.divisionBean;
            nmLicence = Data[1].ToString();
        }

        protected override Cell GetHeader()
        {
            string fixedPath = Resources.PDF_Bilan_joueur;
            string str = tableau.epreuveLibelle;
            Border solidBorder = new SolidBorder(ColorConstants.GRAY, 2F);
            Border border = new SolidBorder(ColorConstants.GRAY, 1F);
            BorderRadius borderRadius = new BorderRadius(2F);
            // Six 20 mm columns give 120 mm, the width of the centre column of tableEnteteComplet
            // built below.
            Table table = new Table(new float[6] { mmToPoint(20F), mmToPoint(20F), mmToPoint(20F), mmToPoint(20F), mmToPoint(20F), mmToPoint(20F) });

            float fontSize = GetFontSizeTextFit(str, mmToPoint(120F) - 8F, 13F);
            // The first row spans all six columns with the event label. The second row is an empty
            // cell, a four-column caption and an empty cell (1 + 4 + 1 = 6), which centres the
            // caption in 80 mm. Heights of 7 mm less 2 points offset the 1-point margin on the
            // Div's top and bottom.
            table.AddCell(new Cell(1, 6).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetTextAlignment(TextAlignment.CENTER).Add(
                    new Div().SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetMargin(1).SetHeight(mmToPoint(7) - 2)
                        .Add(new Paragraph(str).SetMargin(0).SetFontSize(fontSize))
                .SetBorderBottom(solidBorder).SetBorderLeft(border).SetBorderRight(solidBorder).SetBorderTop(border).SetBorderRadius(borderRadius)))
            .AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).SetHeight(mmToPoint(7F) - 2))
            .AddCell(new Cell(1, 4).SetBorder(Border.NO_BORDER).SetPadding(0)
                .SetTextAlignment(TextAlignment.CENTER).Add(new Div().SetPadding(0).SetMargin(1)
                .SetHeight(mmToPoint(7) - 2)
                    .Add(new Paragraph(fixedPath).SetVerticalAlignment(VerticalAlignment.MIDDLE).SetMargin(0))
                .SetBorderBottom(solidBorder).SetBorderLeft(border).SetBorderRight(solidBorder).SetBorderTop(border).SetBorderRadius(borderRadius)))
            .AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).SetHeight(mmToPoint(7F) - 2));

            // The right-hand 40 mm column stacks the print timestamp above the right-aligned logo.
            Table innerTableEntete = new Table(new float[1] { mmToPoint(40F) });
            innerTableEntete.AddCell(new Cell().SetBorder(Border.NO_BORDER)
                .Add(new Paragraph(DateTime.Now.ToString("dd/MM/yyyy hh:mm")).SetFontSize(6F)
                .SetTextAlignment(TextAlignment.RIGHT)));

            innerTableEntete.AddCell(new Cell().SetBorder(Border.NO_BORDER)
                .Add(ImageLogo.SetHorizontalAlignment(HorizontalAlignment.RIGHT)));
            // These 8 mm side margins match those of the footer table and the document body.
            float espaceCote = mmToPoint(8F);

            Table tableEnteteComplet = new Table(new float[3] { mmToPoint(40F), mmToPoint(120F), mmToPoint(40F) })
                .SetMarginTop(0).SetMarginLeft(espaceCote).SetMarginRight(espaceCote).SetMarginBottom(0).SetPadding(0);

            // The empty left cell mirrors the 40 mm right column so the title block stays centred;
            // all three cells are fixed at 24 mm high.
            tableEnteteComplet.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)));
            tableEnteteComplet.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)).Add(table));
            tableEnteteComplet.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24))
                .Add(innerTableEntete));

            var cellule = new Cell().Add(tableEnteteComplet)
                .SetBorder(Border.NO_BORDER);
            return cellule;
        }

        protected override Cell GetFooter(PdfDocument pdfDoc, PdfPage pdfPage)
        {

            // Two 100 mm columns with 8 mm side margins give the same 200 mm width as the header's
            // 40 + 120 + 40 mm. The page number comes from pdfDoc.GetPageNumber(pdfPage), so each
            // page shows its own number.
            Table tableFooter = new Table(new float[2] { mmToPoint(100F), mmToPoint(100F) })
                .SetMarginTop(0).SetMarginRight(mmToPoint(8)).SetMarginLeft(mmToPoint(8)).SetMarginBottom(0).SetPadding(0)
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph(Resources.PDF_partie_licencie))
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFontSize(6)
                )
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph(string.Format("Page {0}", pdfDoc.GetPageNumber(pdfPage))))
                .SetTextAlignment(TextAlignment.RIGHT)
                    .SetFontSize(6)
                );


            var cellule = new Cell().Add(tableFooter)
                .SetBorder(Border.NO_BORDER);
            return cellule;
        }

        protected override void CreateBody()
        {
            CurrentDocument.SetFontSize(8);
            // iText takes margins as top, right, bottom, left. The 30 mm top margin leaves room
            // for the 24 mm header, and the 15 mm bottom margin leaves room for the footer.
            CurrentDocument.SetMargins(mmToPoint(30), mmToPoint(8), mmToPoint(15), mmToPoint(8));

            var fontBold = PdfFontFactory.CreateFont("Helvetica-Bold");

            WorkDone<IEnumerable<QuadaVan.Models.Bean.licencieBean>> workLicence = licencieService.Searchlicencie(DbContext, new licencieSearchCriterion() { Nmlicencie = nmLicence });
            // A failed search, no data or an empty result all stop the export before anything is
            // drawn.
            if (!workLicence.IsOk || !workLicence.HasData || workLicence.Data.Count() == 0)
                throw new ApplicationException(Resources.Error_licencie_Not_Found);

            WorkDone<Dictionary<string, IEnumerable<QuadaVan.Models.Bean.tableaupartieBean>>> workParties = divisionService.GettableaupartieBean(DbContext, tableau.IdTab, nmLicence, 0L);
            // Only IsOk is checked, so a successful call with no games still produces a page with
            // the date, the division and the closing note.
            if (!(workParties.IsOk))
                throw new ApplicationException(Resources.PDF_joueur_Sans_partie);

            // If several licensees match, only the first is used.
            QuadaVan.Models.Bean.licencieBean licence = workLicence.Data.First();
            Table tableIntro = new Table(new float[6] { mmToPoint(20F), mmToPoint(20F), mmToPoint(20F), mmToPoint(20F), mmToPoint(20F), mmToPoint(20F) })
                .SetTextAlignment(TextAlignment.CENTER)
                .SetHorizontalAlignment(HorizontalAlignment.CENTER);

            // The first row spans all six columns with the full name. The remaining six cells pair
            // a bold label with its value. NbPoints must have a value, and the cast to int drops
            // any fraction.
            tableIntro.AddCell(new Cell(1,6).SetTextAlignment(TextAlignment.CENTER).Add(new Paragraph(licence.Nom + " " + licence.Prenom)))
                .AddCell(new Cell().SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetFont(fontBold).Add(new Paragraph(Resources.PDF_partieLicence_NoLicence)))
                .AddCell(new Cell().SetTextAlignment(TextAlignment.LEFT).SetBorder(Border.NO_BORDER).Add(new Paragraph(licence.Nmlicencie)))
                .AddCell(new Cell().SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetFont(fontBold).Add(new Paragraph(Resources.PDF_partieLicence_Place)))
                .AddCell(new Cell().SetTextAlignment(TextAlignment.LEFT).SetBorder(Border.NO_BORDER).Add(new Paragraph(licence.Lbclassement)))
                .AddCell(new Cell().SetTextAlignment(TextAlignment.RIGHT).SetBorder(Border.NO_BORDER).SetFont(fontBold).Add(new Paragraph(Resources.PDF_partieLicence_Points)))
                .AddCell(new Cell().SetTextAlignment(TextAlignment.LEFT).SetBorder(Border.NO_BORDER).Add(new Paragraph(((int)licence.NbPoints.Value).ToString())));


            // A single 194 mm column; the date row requires tableau.Datetour to have a value.
            Table table = new Table(1).SetWidth(mmToPoint(194));
            table.AddCell(new Cell().Add(new Paragraph(Resources.PDF_Date + " " + tableau.Datetour.Value.ToShortDateString())).SetFont(fontBold).SetBorder(Border.NO_BORDER))
                .AddCell(new Cell().Add(new Paragraph(tableau.divisionLibelle)).SetFont(fontBold).SetBorder(Border.NO_BORDER));

            // These are declared outside the loops, so a game in which the player is in neither
            // slot reuses the previous game's opponent and result.
            QuadaVan.Models.Bean.inscriptionBean opponent = null;
            string response = null;
            String enrgt = null;

            foreach (KeyValuePair<string, IEnumerable<QuadaVan.Models.Bean.tableaupartieBean>> paire in workParties.Data)
            {
                // Empty groups are skipped. Groups come out in dictionary enumeration order, and
                // the games in each group are then sorted by Numpartie.
                if (paire.Value.Count() <= 0) continue;
                IEnumerable<QuadaVan.Models.Bean.tableaupartieBean> query = paire.Value.OrderBy(partie => partie.Numpartie);
                foreach (QuadaVan.Models.Bean.tableaupartieBean partie in query)
                {
                    // on regarde si le joueur est active en partie 1 ou 2
                    if (partie.inscription1.NumLicence == licence.Nmlicencie)
                    {
                        opponent = partie.inscription2;
                        // Seen from slot 1, a player-2 win means a loss; otherwise a player-1 win
                        // means a win, and neither means not played. For example, Isjoueur1Win
                        // true with Isjoueur2Win false gives PDF_partie_Gagne.
                        response = partie.Isjoueur2Win ? Resources.PDF_partie_Perd : (partie.Isjoueur1Win ? Resources.PDF_partie_Gagne : Resources.PDF_partie_Pas_Joue);
                    }
                    else if (partie.inscription2.NumLicence == licence.Nmlicencie)
                    {
                        opponent = partie.inscription1;
                        // This is the mirror of the slot-1 case: a player-2 win is a win for the
                        // looked-up player, and a player-1 win is a loss.
                        response = partie.Isjoueur2Win ? Resources.PDF_partie_Gagne : (partie.Isjoueur1Win ? Resources.PDF_partie_Perd : Resources.PDF_partie_Pas_Joue);
                    }

                    // The row reads "key - game label : result opponent ( ranking - points )".
                    // Points go through Convert.ToInt32, which rounds to the nearest integer
                    // (halves to even). The unknown text replaces the points when NbPoint is null.
                    enrgt = paire.Key
                        + " - " + partie.Lbpartie
                        + " : " + response + " " + opponent.NomComplet
                        + " ( " + opponent.classement
                        + " - " + (opponent.NbPoint.HasValue ? Convert.ToInt32(opponent.NbPoint.Value).ToString() : Resources.PDF_Inconnu)
                        + " )";

                    table.AddCell(new Cell().Add(new Paragraph(enrgt)));
                }
            }
            // A borderless note row is appended after all game rows, even when there were none.
            table.AddCell(new Cell().Add(new Paragraph(Resources.PDF_partie_Non_Joue)).SetBorder(Border.NO_BORDER));

            // The identity block is added before the game list, so it appears first under the
            // header.
            CurrentDocument.Add(tableIntro);
            CurrentDocument.Add(table);
        }

    }
}
