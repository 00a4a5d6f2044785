// Stands in for iText 7's layout API (kernel part): colours, standard fonts with their widths,
// page sizes and rectangles, handed on to iTextSharp.LGPLv2.Core.
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace iText.Kernel.Colors
{
    /// <summary>An RGB colour (0-255 components).</summary>
    public class Color
    {
        internal readonly int R, G, B;

        internal Color(int r, int g, int b)
        {
            R = r; G = g; B = b;
        }

        internal iTextSharp.text.BaseColor ToBaseColor()
        {
            return new iTextSharp.text.BaseColor(R, G, B);
        }
    }

    public class DeviceRgb : Color
    {
        public DeviceRgb(System.Drawing.Color color) : base(color.R, color.G, color.B) { }

        internal DeviceRgb(int r, int g, int b) : base(r, g, b) { }
    }

    public static class ColorConstants
    {
        public static readonly Color BLACK = new DeviceRgb(0, 0, 0);
        public static readonly Color GRAY = new DeviceRgb(128, 128, 128);
        public static readonly Color LIGHT_GRAY = new DeviceRgb(192, 192, 192);
        public static readonly Color WHITE = new DeviceRgb(255, 255, 255);
    }
}

namespace iText.Kernel.Font
{
    /// <summary>A standard 14 font (WinAnsi encoding, not embedded), as an iTextSharp BaseFont.</summary>
    public class PdfFont
    {
        internal readonly BaseFont BaseFont;

        internal PdfFont(BaseFont baseFont)
        {
            BaseFont = baseFont;
        }

        /// <summary>Width of the text in points at the given font size.</summary>
        public float GetWidth(string text, float fontSize)
        {
            return BaseFont.GetWidthPoint(text ?? string.Empty, fontSize);
        }
    }

    public static class PdfFontFactory
    {
        private static readonly Dictionary<string, PdfFont> fonts = new Dictionary<string, PdfFont>();

        /// <summary>One of the standard 14 font names, e.g. "Helvetica-Bold".</summary>
        public static PdfFont CreateFont(string fontProgram)
        {
            lock (fonts)
            {
                PdfFont font;
                if (!fonts.TryGetValue(fontProgram, out font))
                {
                    font = new PdfFont(BaseFont.CreateFont(fontProgram, BaseFont.CP1252, BaseFont.NOT_EMBEDDED));
                    fonts[fontProgram] = font;
                }
                return font;
            }
        }
    }
}

namespace iText.Kernel.Geom
{
    /// <summary>A rectangle given by its lower-left corner, width and height, in points.</summary>
    public class Rectangle
    {
        internal readonly float X, Y, Width, Height;

        public Rectangle(float x, float y, float width, float height)
        {
            X = x; Y = y; Width = width; Height = height;
        }

        public float GetWidth() { return Width; }

        public float GetHeight() { return Height; }
    }

    public class PageSize : Rectangle
    {
        public static readonly PageSize A4 = new PageSize(595, 842);
        public static readonly PageSize A5 = new PageSize(420, 595);
        public static readonly PageSize A6 = new PageSize(298, 420);

        internal PageSize(float width, float height) : base(0, 0, width, height) { }

        /// <summary>The same size turned a quarter: width and height swapped (landscape).</summary>
        public PageSize Rotate()
        {
            return new PageSize(Height, Width);
        }
    }
}
