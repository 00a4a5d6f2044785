// Stands in for iText 7's layout API (layout and layout.element parts): the element tree that PDF2
// builds. Each element only records its properties and children; iText.Layout.SharpLayout turns
// the tree into iTextSharp.LGPLv2.Core tables, cells and paragraphs when it is added to a Document
// or a Canvas.
using System.Collections.Generic;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace iText.Layout
{
    /// <summary>The properties set on an element; null means "not set" (inherited or default).</summary>
    internal sealed class Props
    {
        internal PdfFont Font;
        internal float? FontSize;
        internal TextAlignment? TextAlignment;
        internal HorizontalAlignment? HorizontalAlignment;
        internal VerticalAlignment? VerticalAlignment;
        internal Color Background;
        // Top, right, bottom, left; a side is set when its flag is true (a null border is "none").
        internal readonly Border[] Borders = new Border[4];
        internal readonly bool[] BorderSet = new bool[4];
        internal BorderRadius Radius;
        internal bool Underline;
        internal readonly float?[] Margins = new float?[4];
        internal readonly float?[] Paddings = new float?[4];
        internal float? Height;
        internal UnitValue Width;
        internal float? FixedLeading;
    }

    internal interface IPropsHolder
    {
        Props Props { get; }
    }

    public abstract class ElementPropertyContainer<T> : IPropsHolder where T : ElementPropertyContainer<T>
    {
        internal readonly Props props = new Props();

        Props IPropsHolder.Props { get { return props; } }

        public T SetFont(PdfFont font) { props.Font = font; return (T)this; }

        public T SetFontSize(float fontSize) { props.FontSize = fontSize; return (T)this; }

        public T SetTextAlignment(TextAlignment alignment) { props.TextAlignment = alignment; return (T)this; }

        public T SetHorizontalAlignment(HorizontalAlignment alignment) { props.HorizontalAlignment = alignment; return (T)this; }

        public T SetBackgroundColor(Color color) { props.Background = color; return (T)this; }

        public T SetBorder(Border border)
        {
            for (int i = 0; i < 4; i++) SetSide(i, border);
            return (T)this;
        }

        public T SetBorderTop(Border border) { SetSide(0, border); return (T)this; }

        public T SetBorderRight(Border border) { SetSide(1, border); return (T)this; }

        public T SetBorderBottom(Border border) { SetSide(2, border); return (T)this; }

        public T SetBorderLeft(Border border) { SetSide(3, border); return (T)this; }

        public T SetBorderRadius(BorderRadius radius) { props.Radius = radius; return (T)this; }

        public T SetUnderline() { props.Underline = true; return (T)this; }

        private void SetSide(int side, Border border)
        {
            props.Borders[side] = border;
            props.BorderSet[side] = true;
        }
    }

    public abstract class RootElement<T> : ElementPropertyContainer<T> where T : RootElement<T>
    {
        public T Add(IBlockElement element)
        {
            AddBlock(element);
            return (T)this;
        }

        internal abstract void AddBlock(IBlockElement element);
    }
}

namespace iText.Layout.Element
{
    public interface IElement { }

    public interface IBlockElement : IElement { }

    public abstract class AbstractElement<T> : ElementPropertyContainer<T>, IElement where T : AbstractElement<T> { }

    public abstract class BlockElement<T> : AbstractElement<T>, IBlockElement where T : BlockElement<T>
    {
        public T SetMargin(float margin)
        {
            for (int i = 0; i < 4; i++) props.Margins[i] = margin;
            return (T)this;
        }

        public T SetMarginTop(float margin) { props.Margins[0] = margin; return (T)this; }

        public T SetMarginRight(float margin) { props.Margins[1] = margin; return (T)this; }

        public T SetMarginBottom(float margin) { props.Margins[2] = margin; return (T)this; }

        public T SetMarginLeft(float margin) { props.Margins[3] = margin; return (T)this; }

        public T SetPadding(float padding)
        {
            for (int i = 0; i < 4; i++) props.Paddings[i] = padding;
            return (T)this;
        }

        public T SetPaddingRight(float padding) { props.Paddings[1] = padding; return (T)this; }

        public T SetHeight(float height) { props.Height = height; return (T)this; }

        public T SetWidth(float width) { props.Width = new UnitValue(UnitValue.POINT, width); return (T)this; }

        public T SetWidth(UnitValue width) { props.Width = width; return (T)this; }

        public T SetVerticalAlignment(VerticalAlignment alignment) { props.VerticalAlignment = alignment; return (T)this; }
    }

    /// <summary>A block of text; "\n" starts a new line.</summary>
    public class Paragraph : BlockElement<Paragraph>
    {
        internal readonly string Text;

        public Paragraph(string text)
        {
            // A null text becomes an empty paragraph in this stub, whereas iText 7 rejects null
            // text with an argument exception.
            Text = text ?? string.Empty;
        }

        public Paragraph SetFixedLeading(float leading)
        {
            props.FixedLeading = leading;
            return this;
        }
    }

    public class Div : BlockElement<Div>
    {
        internal readonly List<IElement> Children = new List<IElement>();

        public Div Add(IBlockElement element)
        {
            Children.Add(element);
            return this;
        }
    }

    public class Cell : BlockElement<Cell>
    {
        internal readonly int Rowspan, Colspan;
        internal readonly List<IElement> Children = new List<IElement>();

        public Cell() : this(1, 1) { }

        public Cell(int rowspan, int colspan)
        {
            Rowspan = rowspan < 1 ? 1 : rowspan;
            Colspan = colspan < 1 ? 1 : colspan;
        }

        public Cell Add(IBlockElement element)
        {
            Children.Add(element);
            return this;
        }

        public Cell Add(Image element)
        {
            Children.Add(element);
            return this;
        }
    }

    public class Table : BlockElement<Table>
    {
        // Column widths in points, or null for a table whose widths come from its content.
        internal readonly float[] PointColumnWidths;
        internal readonly int NumColumns;
        internal readonly List<Cell> Cells = new List<Cell>();

        public Table(float[] pointColumnWidths)
        {
            PointColumnWidths = (float[])pointColumnWidths.Clone();
            NumColumns = pointColumnWidths.Length;
        }

        public Table(int numColumns)
        {
            NumColumns = numColumns;
        }

        public Table AddCell(Cell cell)
        {
            Cells.Add(cell);
            return this;
        }

        public Table AddCell(string content)
        {
            return AddCell(new Cell().Add(new Paragraph(content)));
        }
    }

    public class Image : AbstractElement<Image>
    {
        internal readonly iText.IO.Image.ImageData Data;
        internal float? ScaledWidth, ScaledHeight;

        public Image(iText.IO.Image.ImageData data)
        {
            Data = data;
        }

        public Image ScaleAbsolute(float width, float height)
        {
            ScaledWidth = width;
            ScaledHeight = height;
            return this;
        }
    }

    public class AreaBreak : AbstractElement<AreaBreak>
    {
        public AreaBreak(AreaBreakType areaBreakType) { }
    }

    public class LineSeparator : BlockElement<LineSeparator>
    {
        internal readonly iText.Kernel.Pdf.Canvas.Draw.ILineDrawer LineDrawer;

        public LineSeparator(iText.Kernel.Pdf.Canvas.Draw.ILineDrawer lineDrawer)
        {
            LineDrawer = lineDrawer;
        }
    }
}
