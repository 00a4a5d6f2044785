/*
 * Builds a PDF export for one data object of type T with iText. Execute opens a writer at the path
 * from GetFilePath, picks the page size and asks the subclass to draw the body once per copy.
 * Subclasses supply GetHeader, GetFooter and CreateBody. The nested HeaderFooterHandler calls the
 * first two at the start of every page and draws them inside the document's top and bottom
 * margins. CurrentPdfDocument and CurrentDocument exist only once Execute has created them, so the
 * abstract methods and the font helper must run from within Execute.
 */
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Event;
using iText.Kernel.Pdf.Extgstate;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using QuadaVan.Models;
using System;
using System.IO;

namespace QuadaVan.Exchange.Export.PDF2
{
    /// <summary>
    /// Base for PDF exports; a subclass fixes T and fills in the three abstract drawing methods,
    /// reusing the cached images and unit helpers below.
    /// </summary>
    public abstract class PDFGenericNew<T> : AbstractFileExport
    {

        /// <summary>
        /// Set only by the constructor and read by subclasses while they draw.
        /// </summary>
        protected T Data { get; private set; }

        /// <summary>
        /// Created in Execute; null before it runs.
        /// </summary>
        protected PdfDocument CurrentPdfDocument { get; private set; }

        /// <summary>
        /// Layout document over CurrentPdfDocument, sized from PdfPageSize; the header/footer
        /// handler takes its band heights from this document's margins.
        /// </summary>
        protected Document CurrentDocument { get; private set; }

        /// <summary>
        /// Number of times CreateBody runs; the constructors leave it at 0, so the body is not
        /// drawn unless a caller sets it.
        /// </summary>
        public int NbCopies { get; set; }

        /// <summary>
        /// Set to A4 by the constructor; Execute maps it to an iText page size.
        /// </summary>
        public QuadaVan.Commons.EnumPageFormat PdfPageSize { get; set; }

        private iText.Layout.Element.Image _Imagelogo;
        public iText.Layout.Element.Image ImageLogo
        {
            get
            {
                // Built on first access and cached, so every caller gets the same Image instance
                // at 35 by 35 points; the bitmap resource is re-encoded as JPEG bytes for
                // ImageDataFactory.
                if (_Imagelogo == null)
                {
                    byte[] imageData;
                    using (var ms = new System.IO.MemoryStream())
                    {
                        global::QuadaVan.Properties.Resources.LogoIXTAVIO3.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        imageData = ms.ToArray();
                    }

                    iText.IO.Image.ImageData imageDataBytes = iText.IO.Image.ImageDataFactory.CreateJpeg(imageData);
                    _Imagelogo = new iText.Layout.Element.Image(imageDataBytes);
                    _Imagelogo.ScaleAbsolute(35, 35);
                }
                return _Imagelogo;
            }
        }

        private iText.Layout.Element.Image _ImageCheckBoxChecked;
        public iText.Layout.Element.Image ImageCheckBoxChecked
        {
            get
            {
                // Same lazy pattern as the logo, scaled to 8 by 8 points and centered so it sits
                // in the middle of a table cell.
                if (_ImageCheckBoxChecked == null)
                {
                    byte[] imageData;
                    using (var ms = new System.IO.MemoryStream())
                    {
                        global::QuadaVan.Properties.Resources.CheckBoxTrue32.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        imageData = ms.ToArray();
                    }

                    iText.IO.Image.ImageData imageDataBytes = iText.IO.Image.ImageDataFactory.CreateJpeg(imageData);
                    _ImageCheckBoxChecked = new iText.Layout.Element.Image(imageDataBytes);
                    _ImageCheckBoxChecked.ScaleAbsolute(8, 8);
                    _ImageCheckBoxChecked.SetTextAlignment(TextAlignment.CENTER).SetHorizontalAlignment(HorizontalAlignment.CENTER);
                }
                return _ImageCheckBoxChecked;
            }
        }

        private iText.Layout.Element.Image _ImageCheckBoxUnChecked;
        public iText.Layout.Element.Image ImageCheckBoxUnChecked
        {
            get
            {
                // Unchecked counterpart of ImageCheckBoxChecked, built and cached the same way.
                if (_ImageCheckBoxUnChecked == null)
                {
                    byte[] imageData;
                    using (var ms = new System.IO.MemoryStream())
                    {
                        global::QuadaVan.Properties.Resources.CheckBoxFalse32.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        imageData = ms.ToArray();
                    }

                    iText.IO.Image.ImageData imageDataBytes = iText.IO.Image.ImageDataFactory.CreateJpeg(imageData);
                    _ImageCheckBoxUnChecked = new iText.Layout.Element.Image(imageDataBytes);
                    _ImageCheckBoxUnChecked.ScaleAbsolute(8, 8);
                    _ImageCheckBoxUnChecked.SetTextAlignment(TextAlignment.CENTER).SetHorizontalAlignment(HorizontalAlignment.CENTER);
                }
                return _ImageCheckBoxUnChecked;
            }
        }

        /// <summary>
        /// Registered for START_PAGE, so it runs as each new page begins and draws the subclass
        /// header and footer on it.
        /// </summary>
        public class HeaderFooterHandler : AbstractPdfDocumentEventHandler
        {
            private PDFGenericNew<T> _pdf;
            private Document _doc;

            public HeaderFooterHandler(PDFGenericNew<T> pdf)
            {
                this._pdf = pdf;
                // Reads CurrentDocument at construction, so the handler must be built after
                // Execute has created the document, as Execute does.
                this._doc = pdf.CurrentDocument;
            }

            protected override void OnAcceptedEvent(AbstractPdfDocumentEvent @event)
            {
                PdfDocumentEvent docEvent = (PdfDocumentEvent)@event;

                PdfDocument pdfDoc = docEvent.GetDocument();
                PdfPage page = docEvent.GetPage();
                iText.Kernel.Geom.Rectangle pageSize = page.GetPageSize();
                // Header and footer heights come from the document margins, so body content laid
                // out inside the margins does not overlap the bands.
                float headerHeight = _doc.GetTopMargin();
                float footerHeight = _doc.GetBottomMargin();

                //Header
                Cell header = _pdf.GetHeader();
                if (header != null)
                {
                    // PDF coordinates start at the bottom left, so the header band runs from page
                    // height minus top margin up to the top edge; on A4 (842 pt high) with a 36 pt
                    // margin it spans 806 to 842.
                    iText.Layout.Canvas canvasTop = new iText.Layout.Canvas(page, new iText.Kernel.Geom.Rectangle(0, pageSize.GetHeight() - headerHeight, pageSize.GetWidth(), headerHeight));
                    // mmToPoint(5) adds about 14.17 points of space above the header cell.
                    canvasTop.Add(new Table(1).SetPadding(0).SetMargin(0).SetMarginTop(_pdf.mmToPoint(5)).AddCell(header.SetWidth(pageSize.GetWidth()).SetHeight(headerHeight).SetPadding(0).SetMargin(0)));
                }

                //Footer
                Cell footer = _pdf.GetFooter(pdfDoc, page);
                // GetFooter also receives the document and current page, which GetHeader does not;
                // a null cell leaves the band empty.
                if (footer != null)
                {
                    // The footer band runs from y = 0 up to the bottom margin.
                    iText.Layout.Canvas canvasBottom = new iText.Layout.Canvas(page, new iText.Kernel.Geom.Rectangle(0, 0, pageSize.GetWidth(), footerHeight));
                    canvasBottom.Add(new Table(1).SetPadding(0).SetMargin(0).SetMarginBottom(_pdf.mmToPoint(5)).AddCell(footer.SetWidth(pageSize.GetWidth()).SetHeight(footerHeight).SetPadding(0).SetMargin(0)));
                }              
            }

        }

        public PDFGenericNew(string pPdfFileName, T pData)
            : this(null, pPdfFileName, pData) { }

        /// <summary>
        /// The two-argument overload passes a null context to the base.
        /// </summary>
        public PDFGenericNew(miteroEntities pDbContext, string pPdfFileName, T pData)
            : base(pDbContext, pPdfFileName)
        {
            Data = pData;
            this.PdfPageSize = global::QuadaVan.Commons.EnumPageFormat.A4;
        }

        protected override global::QuadaVan.Commons.WorkDone<string> Execute()
        {
            try
            {
                string filePath = GetFilePath(MiteroTools.PDF_EXTENSION);
                iText.Kernel.Pdf.PdfWriter writer = new iText.Kernel.Pdf.PdfWriter(filePath, new WriterProperties().SetFullCompressionMode(true));
                this.CurrentPdfDocument = new iText.Kernel.Pdf.PdfDocument(writer);

                PageSize pageSize;

                // A5H is A5 rotated to landscape; A4 and any value not listed fall back to A4.
                switch (this.PdfPageSize)
                {
                    case global::QuadaVan.Commons.EnumPageFormat.A5H:
                        pageSize = PageSize.A5.Rotate();
                        break;

                    case global::QuadaVan.Commons.EnumPageFormat.A6:
                        pageSize = PageSize.A6;
                        break;

                    case global::QuadaVan.Commons.EnumPageFormat.A4:
                    default:
                        pageSize = PageSize.A4;
                        break;
                }
                this.CurrentDocument = new Document(this.CurrentPdfDocument, pageSize);
                // The handler is registered only after CurrentDocument is set, because its
                // constructor reads it.
                CurrentPdfDocument.AddEventHandler(PdfDocumentEvent.START_PAGE, new HeaderFooterHandler(this));

                // Each copy starts on a new page, since the break is added before every copy after
                // the first. With NbCopies = 3, CreateBody runs three times with two breaks; with
                // 0 it never runs.
                for (int document = 0; document < NbCopies; document++)
                {
                    if (document >= 1)
                    {
                        CurrentDocument.Add(new AreaBreak(iText.Layout.Properties.AreaBreakType.NEXT_PAGE));
                    }
                    CreateBody();
                }

                // Closing the layout document also closes the PdfDocument and finishes the file;
                // the path is returned only after this succeeds.
                CurrentDocument.Close();
                return global::QuadaVan.Commons.WorkDone<string>.BuildOk(filePath);
            }
            catch (Exception ex)
            {
                // Any exception, whether from opening the file or from subclass drawing, becomes
                // an error result carrying its message.
                return global::QuadaVan.Commons.WorkDone<string>.BuildError(global::QuadaVan.Commons.WorkDoneStatus.GENERIC_ERROR, string.Format(global::QuadaVan.Properties.Resources.PDF_Export_Error, ex.Message));
            }
        }

        /// <summary>
        /// Called by the handler at the start of each page; returning null draws no header.
        /// </summary>
        protected abstract iText.Layout.Element.Cell GetHeader();

        protected abstract iText.Layout.Element.Cell GetFooter(iText.Kernel.Pdf.PdfDocument pdfDoc, iText.Kernel.Pdf.PdfPage pdfPage);

        /// <summary>
        /// Called once per copy and draws into CurrentDocument.
        /// </summary>
        protected abstract void CreateBody();

        protected iText.Layout.Element.Cell CreateCenterTextCell(string text, int rowspan = 1, int colspan = 1)
        {
            // Rowspan and colspan go straight to the Cell constructor; the defaults give a single
            // cell.
            Cell cell = new Cell(rowspan, colspan);
            Paragraph MesParagraph = new Paragraph(text);
            // A fixed 9 point leading keeps line spacing the same whatever the font size.
            MesParagraph.SetFixedLeading((float)9.0);
            cell.SetTextAlignment(TextAlignment.CENTER);
            cell.SetVerticalAlignment(VerticalAlignment.MIDDLE);
            cell.Add(MesParagraph);
            return cell;

        }

        /// <summary>
        /// Permet de convertir une valeur en mm en point
        /// </summary>
        protected float mmToPoint(float mm)
        {
            // Divides 72 points per inch by 25.4 mm per inch: 5 mm gives 5 * 72 / 25.4 ≈ 14.17
            // points, and 210 mm gives about 595.3.
            float point = (mm * 72) / (float)25.4;

            return point;
        }

        protected float GetFontSizeTextFit(string text, float maxWidth, float startSize = 10f)
        {
            // Uses the document's default font, so it needs CurrentPdfDocument from Execute and
            // may not match a font that a cell sets.
            PdfFont pdfFont = this.CurrentPdfDocument.GetDefaultFont();
            float fontSize = startSize;
            float width = pdfFont.GetWidth(text, fontSize);
            // Each measurement is written to the console.
            System.Console.WriteLine($"Size of '{text}' with font size {fontSize} = {width} [{maxWidth}]");
            // Shrinks the size by 0.5 while the text is too wide. The size check comes before the
            // step, so text that never fits ends at 3.5: starting from 10 it tries 9.5 and so on
            // down to 4.0, then steps to 3.5 and stops.
            while ((width > maxWidth) && fontSize >= 4f)
            {
                fontSize -= 0.5F;
                width = pdfFont.GetWidth(text, fontSize);
                System.Console.WriteLine($"Size of '{text}' with font size {fontSize} = {width} [{maxWidth}]");
            }
            return fontSize;
        }
    }

}
