using iTextSharp.text;
using iTextSharp.text.pdf;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Properties;
using System;
using System.Drawing.Imaging;
using System.IO;

namespace QuadaVan.Exchange.Export.PDF
{
    /// <summary>
    /// Base class for a PDF file generator.<BR/>
    /// Define header and footer for each page of the document.
    /// </summary>
    /// <typeparam name="T">The data type used for extraction</typeparam>
    public abstract class PDFGeneric<T> : AbstractFileExport
    {
        // Default top margin is 10 mm
        private static float defaultMarginTop = 10f;

        /// <summary>
        /// The actual data used to extract the data and create the file
        /// </summary>
        protected T Data { get; private set; }

        /// <summary>
        /// The PDF document to edit
        /// </summary>
        protected iTextSharp.text.Document Document { get; private set; }

        /// <summary>
        /// Add headers to every page
        /// </summary>
        /// <returns>The PdfPTable that will be add as header for every page</returns>
        protected abstract PdfPTable GetHeader();

        /// <summary>
        /// Given the footer of every page
        /// </summary>
        /// <returns></returns>
        protected abstract string GetFooterLabel();

        /// <summary>
        /// Create the body of the PDF document
        /// </summary>
        protected abstract void CreateBody();

        /// <summary>
        /// The image CheckBox Checked for in-place changes
        /// </summary>
        private static iTextSharp.text.Image _checkBoxChecked;
        /// <summary>
        /// Created on first use and then shared by every cell and every document, so any later
        /// change to this image object (scale, position) shows up wherever it is used.
        /// </summary>
        private static iTextSharp.text.Image CheckBoxChecked {
            get {
                if (_checkBoxChecked == null)
                {
                    // Check Box Checked
                    _checkBoxChecked = iTextSharp.text.Image.GetInstance(Resources.CheckBoxTrue32, ImageFormat.Png);
                    // 8 x 8 points is about 2.8 mm square, whatever the pixel size of the
                    // resource.
                    _checkBoxChecked.ScaleAbsoluteHeight(8);
                    _checkBoxChecked.ScaleAbsoluteWidth(8);
                }
                return _checkBoxChecked;
            }
        }

        /// <summary>
        /// The image CheckBox Unchecked for in-place changes
        /// </summary>
        private static iTextSharp.text.Image _checkBoxUnChecked;
        /// <summary>
        /// Same lazy, shared pattern as CheckBoxChecked. All four box images are scaled to 8 x 8
        /// points, so ticked and unticked cells keep the same size.
        /// </summary>
        private static iTextSharp.text.Image CheckBoxUnChecked
        {
            get
            {
                if (_checkBoxUnChecked == null)
                {
                    // Check Box UnChecked
                    _checkBoxUnChecked = iTextSharp.text.Image.GetInstance(Resources.CheckBoxFalse32, ImageFormat.Png);
                    _checkBoxUnChecked.ScaleAbsoluteHeight(8);
                    _checkBoxUnChecked.ScaleAbsoluteWidth(8);
                }
                return _checkBoxUnChecked;
            }
        }

        /// <summary>
        /// The image RadioBox Checked for in-place changes
        /// </summary>
        private static iTextSharp.text.Image _radioBoxChecked;
        private static iTextSharp.text.Image RadioBoxChecked
        {
            get
            {
                if (_radioBoxChecked == null)
                {
                    // Radio Box Checked
                    _radioBoxChecked = iTextSharp.text.Image.GetInstance(Resources.RadioBoxTrue32, ImageFormat.Png);
                    _radioBoxChecked.ScaleAbsoluteHeight(8);
                    _radioBoxChecked.ScaleAbsoluteWidth(8);
                }
                return _radioBoxChecked;
            }
        }

        /// <summary>
        /// The image RadioBox Unchecked for in-place changes
        /// </summary>
        private static iTextSharp.text.Image _radioBoxUnChecked;
        private static iTextSharp.text.Image RadioBoxUnChecked
        {
            get
            {
                if (_radioBoxUnChecked == null)
                {
                    // Radio Box UnChecked
                    _radioBoxUnChecked = iTextSharp.text.Image.GetInstance(Resources.RadioBoxFalse32, ImageFormat.Png);
                    _radioBoxUnChecked.ScaleAbsoluteHeight(8);
                    _radioBoxUnChecked.ScaleAbsoluteWidth(8);
                }
                return _radioBoxUnChecked;
            }
        }

        /// <summary>
        /// The image IXTAVIO logo for in-place changes
        /// </summary>
        private static iTextSharp.text.Image _Imagelogo;
        /// <summary>
        /// Same lazy, shared pattern. 48 x 48 points is about 16.9 mm square.
        /// </summary>
        private static iTextSharp.text.Image ImageLogo
        {
            get
            {
                if (_Imagelogo == null)
                {
                    // Logo IXTAVIO 48 x 48
                    _Imagelogo = iTextSharp.text.Image.GetInstance(Resources.LogoIXTAVIO3, ImageFormat.Jpeg);
                    _Imagelogo.ScaleAbsoluteHeight(48);
                    _Imagelogo.ScaleAbsoluteWidth(48);
                }
                return _Imagelogo;
            }
        }
        #region Colors

        /// <summary>
        /// Components run from 0 to 255. These are shared static objects used by every subclass.
        /// </summary>
        protected static BaseColor GrisFonce = new BaseColor(128, 128, 128);
        protected static BaseColor GrisClair = new BaseColor(232, 232, 232);
        protected static BaseColor White = new BaseColor(255, 255, 255);

        #endregion
        #region Fonts

        /// <summary>
        /// Font objects are shared static instances. Changing a property of one (size, colour,
        /// style) changes it for every subclass and every document created afterwards. Sizes are in
        /// points.
        /// </summary>
        protected static Font Font13 = FontFactory.GetFont(FontFactory.HELVETICA, 13, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font12 = FontFactory.GetFont(FontFactory.HELVETICA, 12, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font10 = FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font8 = FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font7 = FontFactory.GetFont(FontFactory.HELVETICA, 8, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font6 = FontFactory.GetFont(FontFactory.HELVETICA, 6, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font5 = FontFactory.GetFont(FontFactory.HELVETICA, 5, Font.ITALIC, BaseColor.BLACK);
        protected static Font Font4 = FontFactory.GetFont(FontFactory.HELVETICA, 4, Font.NORMAL, BaseColor.BLACK);
        protected static Font Font3 = FontFactory.GetFont(FontFactory.HELVETICA, 3, Font.NORMAL, BaseColor.BLACK);

        // Fonts en gras
        protected static Font FontBold15 = FontFactory.GetFont(FontFactory.HELVETICA, 15, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold12 = FontFactory.GetFont(FontFactory.HELVETICA, 12, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold10 = FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold8 = FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold7 = FontFactory.GetFont(FontFactory.HELVETICA, 8, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold6 = FontFactory.GetFont(FontFactory.HELVETICA, 6, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold5 = FontFactory.GetFont(FontFactory.HELVETICA, 5, Font.BOLD, BaseColor.BLACK);
        protected static Font FontBold4 = FontFactory.GetFont(FontFactory.HELVETICA, 4, Font.BOLD, BaseColor.BLACK);

        // Fonts soulignées
        protected static Font FontUnderline10 = FontFactory.GetFont(FontFactory.HELVETICA, 10, Font.BOLDITALIC, BaseColor.BLACK);

        #endregion

        /// <summary>
        /// Number of copies to print
        /// </summary>
        public int NbCopies { get; set; }

        /// <summary>
        /// Create a new <see cref="PDFGeneric"/>
        /// </summary>
        /// <param name="pPdfFileName">The path of the created PDF document</param>
        /// <param name="pData">The data used for table</param>
        public PDFGeneric(string pPdfFileName, T pData) : this(null, pPdfFileName, pData)
        {
        }
        /// <summary>
        /// Create a new <see cref="PDFGeneric"/>
        /// </summary>
        /// <param name="pDbContext">Database context used for storage search and exchanges</param>
        /// <param name="pPdfFileName">The path of the created PDF document</param>
        /// <param name="pData">The data used for table</param>
        public PDFGeneric(miteroEntities pDbContext, string pPdfFileName, T pData) : base(pDbContext, pPdfFileName)
        {
            // Set only here. The setter is private, so subclasses can read the data but cannot
            // replace it.
            this.Data = pData;
        }
        /// <summary>
        /// Converts a dimension in millimeters to points
        /// </summary>
        /// <param name="pMM">Dimension to convert in mm</param>
        /// <returns>The dimension in points</returns>
        private static float GetPointForMM (float pMM)
        {
            // 1 Point = 1/72 Inch
            // 1 Inch = 25.4 mm
            // =>
            // 1 mm = 72 / 25.4 Points
            return pMM * 72f / 25.4f;
        }

        /// <summary>
        /// Get top margin of the output PDF document
        /// </summary>
        /// <returns>an float in mm</returns>
        protected virtual float GetMarginTop()
        {
            // This value is in millimetres, and Execute converts it. The header table is drawn
            // from 10 points below the top edge regardless of this margin, so an override must
            // leave room for the whole header. The default 10 mm is 28.35 pt, which leaves about
            // 18 pt of header above the body.
            return defaultMarginTop;
        }
        /// <summary>
        /// Writes NbCopies copies of the body into one file, each starting on a new page. Returns
        /// the file path on success, or an error carrying the exception message on any failure.
        /// </summary>
        protected override WorkDone<string> Execute()
        {
            try
            {
                // Build the PDF Document
                
                var outputPdfPath = GetFilePath(MiteroTools.PDF_EXTENSION);

                // FileMode.Create overwrites an existing file of the same name. The Document is
                // disposed inside this block, so closing it happens while the stream is still
                // open. Closing writes the end of the file and fires OnCloseDocument.
                using (var fileStream = new FileStream(outputPdfPath, FileMode.Create))
                {
                    // MarginTop is defined in the class => using it!
                    float marginTop = GetMarginTop();

                    // Create the document with it's margins
                    using (Document = new iTextSharp.text.Document(PageSize.A4, GetPointForMM(10f), GetPointForMM(10f), GetPointForMM(marginTop), GetPointForMM(10f)))
                    {
                        PdfWriter writer = PdfWriter.GetInstance(Document, fileStream);

                        // The Table used for the document header and the label used for the footer
                        PdfPTable headerTable = GetHeader();
                        // GetHeader and GetFooterLabel are called only once. The same table and
                        // label are drawn on every page, including every copy.
                        string strFooter = GetFooterLabel();

                        // What about the header / footer?
                        PDFPageHeaderFooter PageEvent;
                        // The page events must be attached before Document.Open. OnOpenDocument
                        // creates the font and the page-count template that OnEndPage draws with.
                        writer.PageEvent = PageEvent = new PDFPageHeaderFooter(headerTable, strFooter);

                        // We open the document now!
                        Document.Open();

                        // Create every copy of the first page
                        for (int copyIndex = 0; copyIndex < this.NbCopies; copyIndex++)
                        {
                            // The first copy uses the page opened by Document.Open, and each later
                            // copy forces a page break, so copies never share a page. With
                            // NbCopies at 0 (the int default) or negative, CreateBody is never
                            // called.
                            if (copyIndex >= 1)
                            {
                                // Insert a new page for every copy after the first
                                Document.NewPage();
                            }
                            // Create the body
                            this.CreateBody();
                        }
                    }
                }
                // The path is returned only after the document and the stream are closed.
                return WorkDone<string>.BuildOk(outputPdfPath);
            }
            catch (Exception e)
            {
                // Any exception becomes a GENERIC_ERROR result, including one from CreateBody or
                // from closing the document. The file already created at outputPdfPath is left in
                // place.
                return WorkDone<string>.BuildError(WorkDoneStatus.GENERIC_ERROR,
                    string.Format(Resources.PDF_Export_Error, e.Message));
            }
        }

        /// <summary>
        /// Create a cell for a table
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="fontText">Font for the text</param>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        /// <returns></returns>
        protected static PdfPCell CreateCellText(string text, Font fontText, int rowSpan = 1, int colSpan = 1, double up = 0, double bottom = 0, double left = 0, double right = 0, BaseColor bc = null)
        {
            Chunk textElement = new Chunk(text, fontText);

            Paragraph textParagraph = new Paragraph(text, fontText);

            // A cell built from a Paragraph is laid out in text mode, so the alignment set later
            // on the cell applies to its text.
            PdfPCell cell = new PdfPCell(textParagraph);

            SetCellStyle(cell, rowSpan, colSpan, up, bottom, left, right, bc);
            
            // Padding grows by the bottom border width. With bottom = 1, the text keeps 1 point
            // more space above the bottom edge, so a thicker bottom border does not crowd it.
            cell.PaddingBottom += (float)bottom;
            return cell;
        }

        /// <summary>
        /// Change the style of a cell before adding it into the table
        /// </summary>
        /// <param name="cell">The cell to change</param>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        private static void SetCellStyle(PdfPCell cell, int rowSpan, int colSpan, double up, double bottom, double left, double right, BaseColor bc)
        {
            // A null cell is ignored rather than throwing.
            if (cell != null) // Check mandatory
            {
                // Spans count cells, so 1 means no merge. Border sizes are widths in points, and 0
                // hides that side.
                cell.Rowspan = rowSpan;
                cell.Colspan = colSpan;
                cell.BorderWidthTop = (float)up;
                cell.BorderWidthBottom = (float)bottom;
                cell.BorderWidthLeft = (float)left;
                cell.BorderWidthRight = (float)right;
                cell.BorderColorTop = bc;
                cell.BorderColorBottom = bc;
                cell.BorderColorLeft = bc;
                cell.BorderColorRight = bc;
            }
        }

        /// <summary>
        /// Create a cell for a table, and align it to left
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="fontText">Font for the text</param>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        /// <returns></returns>
        protected static PdfPCell CreateCellTextLeft(string text, Font fontText, int rowSpan, int colSpan, double up, double bottom, double left, double right, BaseColor bc)
        {
            PdfPCell result = CreateCellText(text, fontText, rowSpan, colSpan, up, bottom, left, right, bc);
            // Set after CreateCellText, so it overrides the cell's defaults. AddCellWithBorder
            // would centre it again.
            result.HorizontalAlignment = Element.ALIGN_LEFT;
            result.VerticalAlignment = Element.ALIGN_MIDDLE;
            return result;
        }

        /// <summary>
        /// Create a cell for a table, and align it to middle
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="fontText">Font for the text</param>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        /// <returns></returns>
        protected static PdfPCell CreateCellTextMid(string text, Font fontText, int rowSpan = 1, int colSpan = 1, double up = 0, double bottom = 0, double left = 0, double right = 0, BaseColor bc = null)
        {
            PdfPCell result = CreateCellText(text, fontText, rowSpan, colSpan, up, bottom, left, right, bc);
            result.HorizontalAlignment = Element.ALIGN_CENTER;
            result.VerticalAlignment = Element.ALIGN_MIDDLE;
            return result;
        }

        /// <summary>
        /// Create a table cell with CheckBox (box ticked or not ticked)
        /// </summary>
        /// <param name="blChecked">Initial state of the check box</param>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        /// <returns>The PdfPCell with a check box</returns>
        protected static PdfPCell CreateCellCheckBox(bool blChecked, int rowSpan, int colSpan, double up, double bottom, double left, double right, BaseColor bc)
        {
            // Check box checked known as "CheckBoxTrue32.png"
            iTextSharp.text.Image img = blChecked ? CheckBoxChecked : CheckBoxUnChecked;
            // Because the image is shared, every check box cell refers to the same image object at
            // its 8 x 8 point size.
            PdfPCell cell = new PdfPCell(img);
            SetCellStyle(cell, rowSpan, colSpan, up, bottom, left, right, bc);
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            return cell;
        }
        /// <summary>
        /// Create a table cell with a RadioButton (selected or not)
        /// </summary>
        /// <param name="blChecked">Initial state of the check box</param>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        /// <returns>The PdfPCell with a Radio Button</returns>
        protected static PdfPCell CreateCellRadioBox(bool blChecked, int rowSpan, int colSpan, double up, double bottom, double left, double right, BaseColor bc)
        {
            // Radio box checked known as "RadioBoxTrue32.png"
            iTextSharp.text.Image img = blChecked? RadioBoxChecked : RadioBoxUnChecked;
            PdfPCell cell = new PdfPCell(img);
            SetCellStyle(cell, rowSpan, colSpan, up, bottom, left, right, bc);
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            return cell;
        }

        /// <summary>
        /// Create a table cell for IXTAVIO logo
        /// </summary>
        /// <param name="rowSpan">The number of the cell to fusion into one (for rows)</param>
        /// <param name="colSpan">The number of the cell to fusion into one (for columns)</param>
        /// <param name="up">Size of the upper border</param>
        /// <param name="bottom">Size of the bottom border</param>
        /// <param name="left">Size of the left border</param>
        /// <param name="right">Size of the right border</param>
        /// <param name="bc">Color of the borders</param>
        /// <returns>The PdfPCell with IXTAVIO logo</returns>
        protected static PdfPCell CreateCellImageLogo(int rowSpan = 1, int colSpan = 1, double up = 0, double bottom = 0, double left = 0, double right = 0, BaseColor bc = null)
        {
            // Logo IXTAVIO at the right of cell
            iTextSharp.text.Image img = ImageLogo;

            PdfPCell cell = new PdfPCell(img);
            SetCellStyle(cell, rowSpan, colSpan, up, bottom, left, right, bc);
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            // 4 points on every side, so the cell needs at least 56 x 56 points (48 + 2 x 4) to
            // show the whole logo.
            cell.Padding = 4;
            return cell;
        }

        /// <summary>
        /// Add a cell into a table without border
        /// </summary>
        /// <param name="table"></param>
        /// <param name="cell"></param>
        protected static void AddCellWithoutBorder(PdfPTable table, PdfPCell cell)
        {
            // All widths are 0, so no border is drawn whatever colour is set. This replaces the
            // borders chosen in the Create methods.
            cell.BorderColorTop = cell.BorderColorLeft = cell.BorderColorBottom = cell.BorderColorRight = BaseColor.GRAY;
            cell.BorderWidthRight = cell.BorderWidthLeft = cell.BorderWidthBottom = cell.BorderWidthTop = 0;
            table.AddCell(cell);
        }
        /// <summary>
        /// Add a cell into a table with a border
        /// </summary>
        /// <param name="table"></param>
        /// <param name="cell"></param>
        protected static void AddCellWithBorder(PdfPTable table, PdfPCell cell)
        {
            // Overwrites whatever borders the Create methods set: every side becomes 0.5 pt black.
            cell.BorderColorTop = cell.BorderColorLeft = cell.BorderColorBottom = cell.BorderColorRight = BaseColor.BLACK;
            cell.BorderWidthRight = cell.BorderWidthLeft = cell.BorderWidthBottom = cell.BorderWidthTop = 0.5f;
            // Alignment is reset to centre too, so a cell from CreateCellTextLeft loses its left
            // alignment when added this way.
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            table.AddCell(cell);
        }

    }

}
