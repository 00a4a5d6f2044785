using iTextSharp.text;
using iTextSharp.text.pdf;
using System;

namespace QuadaVan.Exchange.Export.PDF
{
    // Incorporation of headers and footers from iTextSharp !
    internal class PDFPageHeaderFooter : PdfPageEventHelper
    {
        // On créé un objet PdfTemplate qui va représenter le nombre total de pages
        PdfContentByte cb;
        /// <summary>
        /// Placeholder for the total page count. It is drawn on every page and filled only in
        /// OnCloseDocument.
        /// </summary>
        PdfTemplate template;
        BaseFont bf;

        public string Title { get; set; }
        public PdfPTable Header { get; set; }
        public Paragraph Footer { get; set; }
        public string HeaderLeft { get; set; }
        public string HeaderRight { get; set; }
        public Font Font8 { get; set; }
        public Font FooterFont { get; set; }
        public string FooterLeft { get; set; }

        DateTime PrintTime = DateTime.Now;

        public PDFPageHeaderFooter(PdfPTable tableHeader, string strFooter)
        {
            Header = tableHeader;
            FooterLeft = strFooter;
        }

        // On créer la table du modèle dans le quel on va écrire le nbr total de pages
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            PrintTime = DateTime.Now;
            // CP1252 without embedding, so the footer can only show characters found in
            // Windows-1252.
            bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
            cb = writer.DirectContent;
            template = cb.CreateTemplate(50, 50);
        }

        // On créé l'entête des pages
        public override void OnStartPage(PdfWriter writer, Document doc)
        {
            if (Header != null)
            {
                PdfPTable header = new PdfPTable(1);
                // A4 is 595 pt wide, so this table is 593 pt wide. Placed at x = 2, it ignores the
                // document margins.
                header.TotalWidth = doc.PageSize.Width - 2;
                // Création d'une cellule qui contient la table préparée plutot
                var cell = new PdfPCell(Header);
                cell.Border = 0;
                header.AddCell(cell);
                header.WriteSelectedRows(0, -1, 2, doc.PageSize.Height - 10, writer.DirectContent);
            }
        }

        // On crée le pied de page compteur de pages
        public override void OnEndPage(PdfWriter writer, Document document)
        {

            base.OnEndPage(writer, document);
            int pageN = writer.PageNumber;
            String text = "Page " + pageN + " / ";

            // Measured with the same font and size (8) used below, so the total starts right after
            // "Page n / ".
            float len = bf.GetWidthPoint(text, 8);
            Rectangle pageSize = document.PageSize;
            cb.SetRGBColorFill(100, 100, 100);

            // Pied de page
            cb.BeginText();
            cb.SetFontAndSize(bf, 8);
            // 70 pt from the right edge and 30 pt from the bottom edge, on the same baseline as
            // the left label.
            cb.SetTextMatrix(pageSize.GetRight(70), pageSize.GetBottom(30));
            cb.ShowText(text);
            cb.EndText();
            cb.AddTemplate(template, pageSize.GetRight(70) + len, pageSize.GetBottom(30));

            // FooterLeft
            cb.BeginText();
            cb.SetFontAndSize(bf, 8);
            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, FooterLeft, pageSize.GetLeft(30), pageSize.GetBottom(30), 0);
            cb.EndText();
        }

        // On remplit le template une fois toutes les pages créées
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            base.OnCloseDocument(writer, document);
            template.BeginText();
            template.SetFontAndSize(bf, 8);
            template.SetTextMatrix(0, 0);
            // At close the writer has already moved past the last page, so 1 is subtracted. With 3
            // pages this writes 3.
            template.ShowText("" + (writer.PageNumber - 1));
            template.EndText();
        }
    }

}
