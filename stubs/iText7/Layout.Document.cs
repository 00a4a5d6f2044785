// Stands in for iText 7's layout API (layout part): the Document that lays block elements out on
// pages and the Canvas that writes one at a fixed place of a page, both through iTextSharp.LGPLv2.Core.
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout.Element;

namespace iText.Layout
{
    /// <summary>
    /// Lays tables out from the top of the page area down, starting new pages as needed. The iTextSharp
    /// document is opened at the first content, so margins set before it apply to the first page;
    /// margins set later apply from the next page on. Default margins are 36 pt, default font
    /// Helvetica 12 pt.
    /// </summary>
    public class Document : RootElement<Document>
    {
        private readonly PdfDocument pdfDocument;
        private readonly PageSize pageSize;
        // Top, right, bottom, left.
        private readonly float[] margins = { 36, 36, 36, 36 };
        private bool breakPending;

        public Document(PdfDocument pdfDoc, PageSize pageSize)
        {
            pdfDocument = pdfDoc;
            this.pageSize = pageSize;
            pdfDoc.Start(pageSize);
        }

        public Document Add(AreaBreak areaBreak)
        {
            // The next content starts a new page (nothing happens if no content follows).
            breakPending = pdfDocument.SharpDocument.IsOpen();
            return this;
        }

        public void SetMargins(float topMargin, float rightMargin, float bottomMargin, float leftMargin)
        {
            margins[0] = topMargin;
            margins[1] = rightMargin;
            margins[2] = bottomMargin;
            margins[3] = leftMargin;
            pdfDocument.SharpDocument.SetMargins(leftMargin, rightMargin, topMargin, bottomMargin);
        }

        public float GetTopMargin() { return margins[0]; }

        public float GetBottomMargin() { return margins[2]; }

        public void Close()
        {
            pdfDocument.Close();
        }

        internal override void AddBlock(IBlockElement element)
        {
            var sharpDocument = pdfDocument.SharpDocument;
            if (!sharpDocument.IsOpen())
                sharpDocument.Open();
            if (breakPending)
            {
                sharpDocument.NewPage();
                breakPending = false;
            }
            float available = pageSize.Width - margins[1] - margins[3];
            sharpDocument.Add(SharpLayout.ToDocumentElement(element, SharpLayout.RootStyle(props), available));
            // As in iText 7, a page holding an added element exists even if the element drew nothing
            // (an empty table), so the document has a page and a following break starts another.
            pdfDocument.SharpWriter.PageEmpty = false;
        }
    }

    /// <summary>Writes block elements into a fixed rectangle of one page (header and footer bands).</summary>
    public class Canvas : RootElement<Canvas>
    {
        private readonly PdfPage page;
        private readonly Rectangle rootArea;

        public Canvas(PdfPage page, Rectangle rootArea)
        {
            this.page = page;
            this.rootArea = rootArea;
        }

        internal override void AddBlock(IBlockElement element)
        {
            var content = page.Document.SharpWriter.DirectContent;
            SharpLayout.WriteAt(element, SharpLayout.RootStyle(props), rootArea.X, rootArea.Y + rootArea.Height, rootArea.Width, content);
        }
    }
}

// Namespaces that PDF2 imports without using any of their types.
namespace iText.Layout.Layout { internal static class NamespaceOnly { } }
namespace iText.Layout.Renderer { internal static class NamespaceOnly { } }
namespace iText.Layout.Splitting { internal static class NamespaceOnly { } }
