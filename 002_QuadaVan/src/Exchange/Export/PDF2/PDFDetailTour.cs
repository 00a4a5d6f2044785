using System;
using System.Collections.Generic;
using System.Linq;
using iText.IO.Font.Constants;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using QuadaVan.Models;
using QuadaVan.Properties;

namespace QuadaVan.Exchange.Export.PDF2
{
    /// <summary>
    /// Detail of the rounds of a pot by time slot: one block per time, listing the matches placed on
    /// it in the order given (table, event / division / round, group or level, match, both sides
    /// and, when asked for, the umpire named by the rota of plan_arbitrage.json).
    /// </summary>
    public class PDFDetailTour : PDFGenericNew<List<PDFFichePartie.FicheOrdonnee>>
    {
        private const string Titre = "Détail d'un tour";

        /// <summary>
        /// Looks the umpires up as the match sheets do; null when no umpire is asked for.
        /// </summary>
        private PDFFichePartie arbitrage;

        public PDFDetailTour(miteroEntities pDbContext, List<PDFFichePartie.FicheOrdonnee> pData, bool autoArbitre) : base(pDbContext, Titre, pData)
        {
            this.arbitrage = autoArbitre ? new PDFFichePartie(pDbContext, pData, true) : null;
        }

        /// <summary>
        /// Column widths, the same for the headings and the rows: 194 mm in all, the umpire column
        /// taken from the others when it is shown.
        /// </summary>
        private float[] GetColonnes()
        {
            float[] largeurs = arbitrage == null ? new float[] { 12, 52, 26, 14, 45, 45 } : new float[] { 12, 40, 22, 12, 36, 36, 36 };
            return largeurs.Select(l => mmToPoint(l)).ToArray();
        }

        /// <summary>
        /// Title box between an empty column and the print date with the logo, then the column
        /// headings.
        /// </summary>
        protected override Cell GetHeader()
        {
            Border solidBorder = new SolidBorder(ColorConstants.GRAY, 2);
            Border solidBorder2 = new SolidBorder(ColorConstants.GRAY, 1);
            BorderRadius borderRadius = new BorderRadius(2);

            Table table_titre = new Table(new float[] { mmToPoint(120) })
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).SetPadding(0).SetTextAlignment(TextAlignment.CENTER)
                    .Add(new Div().SetVerticalAlignment(VerticalAlignment.MIDDLE).SetPadding(0).SetMargin(1).SetHeight(mmToPoint(7) - 2)
                        .Add(new Paragraph(Titre).SetMargin(0).SetFontSize(13))
                        .SetBorderBottom(solidBorder).SetBorderLeft(solidBorder2).SetBorderRight(solidBorder).SetBorderTop(solidBorder2).SetBorderRadius(borderRadius)));

            Table table_LogoImage = new Table(new float[] { mmToPoint(40) })
                .AddCell(new Cell().SetBorder(Border.NO_BORDER)
                    .Add(new Paragraph(DateTime.Now.ToString("dd/MM/yyyy HH:mm")).SetFontSize(6).SetTextAlignment(TextAlignment.RIGHT)))
                .AddCell(new Cell().SetBorder(Border.NO_BORDER)
                    .Add(ImageLogo.SetHorizontalAlignment(HorizontalAlignment.RIGHT)));

            Table table_contentInfos = new Table(GetColonnes())
                .SetMargin(0).SetFontSize(6).SetTextAlignment(TextAlignment.CENTER)
                .SetBorderBottom(new SolidBorder(ColorConstants.BLACK, 2))
                .SetBorderTop(new SolidBorder(ColorConstants.BLACK, 2));
            var titres = new List<string> { "Table", "Epreuve / Division / Tour", "Poule ou niveau", Resources.PDF_partie, "Joueur ou paire 1", "Joueur ou paire 2" };
            if (arbitrage != null)
            {
                titres.Add(Resources.PDF_Arbitre.TrimEnd(' ', ':'));
            }
            foreach (string titre in titres)
            {
                table_contentInfos.AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph(titre)));
            }

            var marg = mmToPoint(8);
            var table_content = new Table(new float[] { mmToPoint(40), mmToPoint(120), mmToPoint(40) })
                .SetMarginTop(0).SetMarginLeft(marg).SetMarginRight(marg).SetMarginBottom(0)
                .SetPadding(0);
            table_content.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)));
            table_content.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)).Add(table_titre));
            table_content.AddCell(new Cell().SetPadding(0).SetMargin(0).SetBorder(Border.NO_BORDER).SetHeight(mmToPoint(24)).Add(table_LogoImage));
            table_content.AddCell(new Cell(1, 3).SetPadding(0).SetBorder(Border.NO_BORDER).Add(table_contentInfos));

            return new Cell().Add(table_content).SetBorder(Border.NO_BORDER);
        }

        protected override Cell GetFooter(PdfDocument pdfDoc, PdfPage pdfPage)
        {
            Table table_content0 = new Table(new float[] { mmToPoint(100), mmToPoint(100) })
                .SetMarginTop(0).SetMarginRight(mmToPoint(8)).SetMarginLeft(mmToPoint(8)).SetMarginBottom(0)
                .SetPadding(0)
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph(Titre))
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFontSize(6))
                .AddCell(new Cell().SetBorder(Border.NO_BORDER).Add(new Paragraph(string.Format("Page {0}", pdfDoc.GetPageNumber(pdfPage))))
                    .SetTextAlignment(TextAlignment.RIGHT)
                    .SetFontSize(6));

            return new Cell().Add(table_content0).SetBorder(Border.NO_BORDER);
        }

        /// <summary>
        /// One block per time, in the order of the first match of each time; within a block the
        /// matches keep the order given. Blocks flow onto the next page when they do not fit.
        /// </summary>
        protected override void CreateBody()
        {
            CurrentDocument.SetFontSize(8);
            // iText's order is top, right, bottom, left: room for the header band and headings at
            // the top, for the footer at the bottom.
            CurrentDocument.SetMargins(mmToPoint(40), mmToPoint(8), mmToPoint(15), mmToPoint(8));

            var font = PdfFontFactory.CreateFont(StandardFonts.HELVETICA_BOLD);
            float[] colonnes = GetColonnes();
            Border ligne = new SolidBorder(ColorConstants.LIGHT_GRAY, 0.5f);

            foreach (var horaire in Data.GroupBy(fiche => fiche.Partie.Heure))
            {
                var table_parties = new Table(colonnes).SetFontSize(8);
                foreach (PDFFichePartie.FicheOrdonnee fiche in horaire)
                {
                    var partie = fiche.Partie;
                    var tour = fiche.Tableau.tour;
                    string competition = $"{tour.division.epreuve.EPRV_LB} / {tour.division.DIV_LB} / {tour.TOUR_LB}";
                    var cellules = new List<string> { partie.NbTable ?? "", competition, fiche.Libelle, partie.Lbpartie, partie.inscription1?.NomComplet ?? "", partie.inscription2?.NomComplet ?? "" };
                    if (arbitrage != null)
                    {
                        cellules.Add(arbitrage.GetNomPrenomArbitre(partie));
                    }
                    for (int i = 0; i < cellules.Count; i++)
                    {
                        // Long texts shrink to fit their column, at most 8 pt.
                        var fontSize = GetFontSizeTextFit(cellules[i] ?? "", colonnes[i] - 4, 8);
                        table_parties.AddCell(new Cell().SetPadding(1).SetBorder(Border.NO_BORDER).SetBorderBottom(ligne)
                            .SetVerticalAlignment(VerticalAlignment.MIDDLE).SetTextAlignment(i == 0 || i == 3 ? TextAlignment.CENTER : TextAlignment.LEFT)
                            .SetFontSize(fontSize).Add(new Paragraph(cellules[i] ?? "").SetMargin(0)));
                    }
                }

                string heure = horaire.Key.HasValue ? $"{horaire.Key:HH:mm}" : "";
                CurrentDocument.Add(new Table(1).SetMarginBottom(mmToPoint(3))
                    .AddCell(new Cell().SetPadding(0).SetHeight(mmToPoint(6.5f)).SetBorder(Border.NO_BORDER).SetVerticalAlignment(VerticalAlignment.MIDDLE)
                        .SetFont(font).SetFontSize(10).Add(new Paragraph($"{Resources.PDF_Heure} {heure}").SetMargin(0).SetUnderline()))
                    .AddCell(new Cell().SetPadding(0).SetWidth(mmToPoint(194)).Add(table_parties)));
            }
        }
    }
}
