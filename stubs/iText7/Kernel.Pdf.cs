// Stands in for iText 7's layout API (kernel.pdf part): the writer, the PDF document with its
// START_PAGE event, and pages. The file is written by an iTextSharp.LGPLv2.Core Document and
// PdfWriter, created when the layout Document gives the page size and opened at the first content.
using System.Collections.Generic;
using System.IO;
using iText.Kernel.Pdf.Event;

namespace iText.Kernel.Pdf
{
    public class WriterProperties
    {
        internal bool FullCompression;

        /// <summary>Object and cross-reference streams (PDF 1.5).</summary>
        public WriterProperties SetFullCompressionMode(bool fullCompressionMode)
        {
            FullCompression = fullCompressionMode;
            return this;
        }
    }

    public class PdfWriter
    {
        internal readonly string Path;
        internal readonly WriterProperties Properties;

        public PdfWriter(string filename, WriterProperties properties)
        {
            Path = filename;
            Properties = properties ?? new WriterProperties();
        }
    }

    public class PdfPage
    {
        internal readonly int Number;
        private readonly Geom.Rectangle size;
        internal readonly PdfDocument Document;

        internal PdfPage(PdfDocument document, int number, Geom.Rectangle size)
        {
            Document = document;
            Number = number;
            this.size = size;
        }

        public Geom.Rectangle GetPageSize() { return size; }
    }

    public class PdfDocument
    {
        private readonly PdfWriter writer;
        private readonly Dictionary<string, List<AbstractPdfDocumentEventHandler>> handlers = new Dictionary<string, List<AbstractPdfDocumentEventHandler>>();
        private Geom.PageSize pageSize;
        private FileStream stream;

        internal iTextSharp.text.Document SharpDocument { get; private set; }
        internal iTextSharp.text.pdf.PdfWriter SharpWriter { get; private set; }

        public PdfDocument(PdfWriter writer)
        {
            this.writer = writer;
        }

        public void AddEventHandler(string type, AbstractPdfDocumentEventHandler handler)
        {
            List<AbstractPdfDocumentEventHandler> list;
            if (!handlers.TryGetValue(type, out list))
                handlers[type] = list = new List<AbstractPdfDocumentEventHandler>();
            list.Add(handler);
        }

        /// <summary>Helvetica, as in iText 7.</summary>
        public Font.PdfFont GetDefaultFont()
        {
            return Font.PdfFontFactory.CreateFont("Helvetica");
        }

        public int GetPageNumber(PdfPage page)
        {
            return page.Number;
        }

        /// <summary>Creates the iTextSharp document and writer (not yet opened) for this page size.</summary>
        internal void Start(Geom.PageSize size)
        {
            pageSize = size;
            SharpDocument = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(size.Width, size.Height), 36, 36, 36, 36);
            stream = new FileStream(writer.Path, FileMode.Create, FileAccess.Write);
            SharpWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(SharpDocument, stream);
            if (writer.Properties.FullCompression)
                SharpWriter.SetFullCompression();
            SharpWriter.PageEvent = new PageEvents(this);
        }

        /// <summary>Writes the end of the file and closes it.</summary>
        internal void Close()
        {
            try
            {
                // With nothing added this fails, as iText 7 does, with "the document has no pages":
                // no page was started, so no START_PAGE handler may draw one.
                if (!SharpDocument.IsOpen())
                {
                    SharpWriter.PageEvent = null;
                    SharpDocument.Open();
                }
                SharpDocument.Close();
            }
            finally
            {
                stream.Dispose();
            }
        }

        private void FireStartPage(int pageNumber)
        {
            List<AbstractPdfDocumentEventHandler> list;
            if (!handlers.TryGetValue(PdfDocumentEvent.START_PAGE, out list))
                return;
            var page = new PdfPage(this, pageNumber, pageSize);
            foreach (var handler in list)
                handler.Dispatch(new PdfDocumentEvent(PdfDocumentEvent.START_PAGE, this, page));
        }

        private sealed class PageEvents : iTextSharp.text.pdf.PdfPageEventHelper
        {
            private readonly PdfDocument document;

            internal PageEvents(PdfDocument document)
            {
                this.document = document;
            }

            public override void OnStartPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document doc)
            {
                document.FireStartPage(writer.PageNumber);
            }
        }
    }
}

namespace iText.Kernel.Pdf.Event
{
    public abstract class AbstractPdfDocumentEvent
    {
        internal readonly string Type;

        internal AbstractPdfDocumentEvent(string type)
        {
            Type = type;
        }
    }

    public class PdfDocumentEvent : AbstractPdfDocumentEvent
    {
        /// <summary>Fired when a page starts, before its content is laid out.</summary>
        public const string START_PAGE = "StartPdfPage";

        private readonly PdfDocument document;
        private readonly PdfPage page;

        internal PdfDocumentEvent(string type, PdfDocument document, PdfPage page) : base(type)
        {
            this.document = document;
            this.page = page;
        }

        public PdfDocument GetDocument() { return document; }

        public PdfPage GetPage() { return page; }
    }

    public abstract class AbstractPdfDocumentEventHandler
    {
        protected abstract void OnAcceptedEvent(AbstractPdfDocumentEvent @event);

        internal void Dispatch(AbstractPdfDocumentEvent @event)
        {
            OnAcceptedEvent(@event);
        }
    }
}

namespace iText.Kernel.Pdf.Canvas.Draw
{
    public interface ILineDrawer { }

    public class SolidLine : ILineDrawer
    {
        internal readonly float LineWidth;
        internal Colors.Color Color = Colors.ColorConstants.BLACK;

        public SolidLine(float lineWidth)
        {
            LineWidth = lineWidth;
        }

        public void SetColor(Colors.Color color)
        {
            Color = color;
        }
    }
}

// Namespaces that PDF2 imports without using any of their types.
namespace iText.Kernel.Pdf.Extgstate { internal static class NamespaceOnly { } }
namespace iText.Kernel.Pdf.Xobject { internal static class NamespaceOnly { } }
