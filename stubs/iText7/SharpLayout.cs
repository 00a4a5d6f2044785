// Stands in for iText 7's layout API (the layout engine behind Document and Canvas): turns the
// element tree into iTextSharp.LGPLv2.Core tables, cells and paragraphs, following iText 7's
// documented defaults: Helvetica 12 pt, font/size/text alignment inherited down the tree, cell
// padding 2 pt and border 0.5 pt black, paragraph margins 4 pt above and below with a leading of
// 1.35 times the font size, column widths in points, a set height being the exact height of the
// box (content that does not fit runs over it rather than being cut).
using System;
using System.Collections.Generic;
using System.Linq;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using iTextSharp.text.pdf;
using PdfFontFactory = iText.Kernel.Font.PdfFontFactory;
using Sharp = iTextSharp.text;

namespace iText.Layout
{
    /// <summary>The inherited properties: font, font size and text alignment.</summary>
    internal struct Style
    {
        internal iText.Kernel.Font.PdfFont Font;
        internal float FontSize;
        internal TextAlignment Align;
    }

    /// <summary>Content laid out in a column, and the space to leave above it.</summary>
    internal sealed class Flow
    {
        internal readonly List<Sharp.IElement> Elements = new List<Sharp.IElement>();
        // iTextSharp starts a cell's first line at the font's ascender and drops the first
        // paragraph's spacing before; iText 7 keeps the paragraph's top margin and centres the
        // glyphs in the leading. The difference is added above the content.
        internal float TopInset;
    }

    internal static class SharpLayout
    {
        private const float CellPadding = 2f;
        private const float CellBorderWidth = 0.5f;
        private const float ParagraphMargin = 4f;
        private const float MultipliedLeading = 1.35f;
        // Ascender plus descender of the standard fonts, per point of font size (Helvetica: 718 + 207).
        private const float GlyphHeight = 0.925f;

        private static readonly Border DefaultCellBorder = new SolidBorder(CellBorderWidth);

        internal static Style RootStyle(Props props)
        {
            return new Style
            {
                Font = props.Font ?? PdfFontFactory.CreateFont("Helvetica"),
                FontSize = props.FontSize ?? 12f,
                Align = props.TextAlignment ?? TextAlignment.LEFT
            };
        }

        /// <summary>A block added to the Document: a table of the available width less its side margins.</summary>
        internal static Sharp.IElement ToDocumentElement(IBlockElement element, Style style, float available)
        {
            float[] m = Margins(element);
            PdfPTable table = ToTable(element, style, available - m[1] - m[3]);
            if (m[1] != 0 || m[3] != 0)
                table = Wrap(table, 0, m[1], 0, m[3], available);
            table.SpacingBefore = m[0];
            table.SpacingAfter = m[2];
            return table;
        }

        /// <summary>A block written by a Canvas, its top-left corner at (x, top) less its margins.</summary>
        internal static void WriteAt(IBlockElement element, Style style, float x, float top, float width, PdfContentByte canvas)
        {
            float[] m = Margins(element);
            PdfPTable table = ToTable(element, style, width - m[1] - m[3]);
            // Rows are written downward from the top with no height limit, so content taller than
            // the area runs past its bottom edge, whereas iText 7's Canvas leaves out the part
            // that does not fit in its area.
            table.WriteSelectedRows(0, -1, x + m[3], top - m[0], canvas);
        }

        private static Props PropsOf(IElement element)
        {
            return ((IPropsHolder)element).Props;
        }

        private static Style Inherit(Style style, Props p)
        {
            if (p.Font != null) style.Font = p.Font;
            if (p.FontSize.HasValue) style.FontSize = p.FontSize.Value;
            if (p.TextAlignment.HasValue) style.Align = p.TextAlignment.Value;
            return style;
        }

        /// <summary>Margins (top, right, bottom, left) with the element's defaults.</summary>
        private static float[] Margins(IElement element)
        {
            Props p = PropsOf(element);
            float def = element is Paragraph ? ParagraphMargin : 0f;
            return new[] { p.Margins[0] ?? def, p.Margins[1] ?? 0f, p.Margins[2] ?? def, p.Margins[3] ?? 0f };
        }

        private static float[] Paddings(Props p, float def)
        {
            return new[] { p.Paddings[0] ?? def, p.Paddings[1] ?? def, p.Paddings[2] ?? def, p.Paddings[3] ?? def };
        }

        /// <summary>A paragraph drawn as a box: it has a border, a background, rounded corners or a height.</summary>
        private static bool IsBox(Paragraph paragraph)
        {
            Props p = paragraph.props;
            return p.Height.HasValue || p.Background != null || p.Radius != null || p.Borders.Any(b => b != null);
        }

        /// <summary>A block element as an iTextSharp table of the given width (its margins excluded).</summary>
        private static PdfPTable ToTable(IElement element, Style style, float width)
        {
            if (element is Table)
                return ConvertTable((Table)element, style, width);
            if (element is Div)
            {
                var div = (Div)element;
                Style st = Inherit(style, div.props);
                return Box(div.props, width, w => Content(div.Children, st, w));
            }
            if (element is Paragraph)
            {
                var paragraph = (Paragraph)element;
                Style st = Inherit(style, paragraph.props);
                return Box(paragraph.props, width, w =>
                {
                    var flow = new Flow();
                    Sharp.Paragraph sharp = ToParagraph(paragraph, st, false);
                    flow.TopInset = HalfExtraLeading(paragraph, st);
                    sharp.SpacingAfter += flow.TopInset;
                    flow.Elements.Add(sharp);
                    return flow;
                });
            }
            if (element is Image)
                return ImageTable((Image)element, width);
            if (element is LineSeparator)
                return LineTable((LineSeparator)element, width);
            throw new NotSupportedException(element.GetType().Name);
        }

        /// <summary>The children of a cell or a div, laid out in a column of the given width.</summary>
        private static Flow Content(List<IElement> children, Style style, float width)
        {
            var flow = new Flow();
            for (int i = 0; i < children.Count; i++)
            {
                IElement child = children[i];
                var paragraph = child as Paragraph;
                if (paragraph != null && !IsBox(paragraph))
                {
                    Style st = Inherit(style, paragraph.props);
                    Sharp.Paragraph sharp = ToParagraph(paragraph, st, true);
                    float half = HalfExtraLeading(paragraph, st);
                    if (i == 0)
                        flow.TopInset = sharp.SpacingBefore + half;
                    if (i == children.Count - 1)
                        sharp.SpacingAfter += half;
                    flow.Elements.Add(sharp);
                    continue;
                }
                float[] m = Margins(child);
                PdfPTable table = ToTable(child, style, width - m[1] - m[3]);
                if (m.Any(x => x != 0))
                    table = Wrap(table, m[0], m[1], m[2], m[3], width);
                flow.Elements.Add(table);
            }
            return flow;
        }

        /// <summary>Half of what the leading adds to the glyph height: iText 7 puts it above the first line and below the last.</summary>
        private static float HalfExtraLeading(Paragraph paragraph, Style st)
        {
            // An empty paragraph has no line: only its margins take room.
            if (paragraph.Text.Length == 0)
                return 0f;
            float leading = paragraph.props.FixedLeading ?? MultipliedLeading * st.FontSize;
            return (leading - GlyphHeight * st.FontSize) / 2f;
        }

        private static Sharp.Paragraph ToParagraph(Paragraph paragraph, Style st, bool withSpacing)
        {
            Props p = paragraph.props;
            var font = new Sharp.Font(st.Font.BaseFont, st.FontSize, p.Underline ? Sharp.Font.UNDERLINE : Sharp.Font.NORMAL, Sharp.BaseColor.Black);
            var result = new Sharp.Paragraph(paragraph.Text, font);
            if (p.FixedLeading.HasValue)
                result.SetLeading(p.FixedLeading.Value, 0f);
            else
                result.SetLeading(0f, MultipliedLeading);
            result.Alignment = Align(st.Align);
            if (withSpacing)
            {
                float[] m = Margins(paragraph);
                float[] pad = Paddings(p, 0f);
                result.SpacingBefore = m[0] + pad[0];
                result.SpacingAfter = m[2] + pad[2];
                result.IndentationRight = m[1] + pad[1];
                result.IndentationLeft = m[3] + pad[3];
            }
            return result;
        }

        private static PdfPTable NewTable(float width)
        {
            var table = new PdfPTable(1) { TotalWidth = Math.Max(width, 0.01f), LockedWidth = true, HorizontalAlignment = Sharp.Element.ALIGN_LEFT };
            table.DefaultCell.Border = Sharp.Rectangle.NO_BORDER;
            return table;
        }

        /// <summary>A borderless one-cell table whose paddings are the margins of the element inside it.</summary>
        private static PdfPTable Wrap(PdfPTable inner, float top, float right, float bottom, float left, float width)
        {
            PdfPTable table = NewTable(width);
            var cell = new PdfPCell { Border = Sharp.Rectangle.NO_BORDER, PaddingTop = top, PaddingRight = right, PaddingBottom = bottom, PaddingLeft = left };
            cell.AddElement(inner);
            table.AddCell(cell);
            return table;
        }

        /// <summary>
        /// A div or a decorated paragraph: a one-cell table carrying its borders, background,
        /// padding and height (no padding and no border unless set).
        /// </summary>
        private static PdfPTable Box(Props p, float width, Func<float, Flow> content)
        {
            PdfPTable table = NewTable(width);
            var cell = new PdfPCell();
            SetUpCell(cell, p, width, 0f, null, null, content);
            table.AddCell(cell);
            return table;
        }

        private static PdfPTable ConvertTable(Table table, Style parent, float available)
        {
            Style st = Inherit(parent, table.props);
            int columns = table.NumColumns;
            List<Placed> places = Place(table);
            int rows = places.Count == 0 ? 0 : places.Max(x => x.Row + x.Cell.Rowspan);

            float[] widths = table.PointColumnWidths != null ? (float[])table.PointColumnWidths.Clone() : AutoWidths(table, places, st, available);
            float total = widths.Sum();
            float target = table.props.Width != null ? table.props.Width.Resolve(available) : (total > available && available > 0 ? available : total);
            if (total <= 0)
            {
                for (int i = 0; i < columns; i++) widths[i] = target / columns;
            }
            else if (Math.Abs(target - total) > 0.001f)
            {
                for (int i = 0; i < columns; i++) widths[i] = widths[i] * target / total;
            }

            var result = new PdfPTable(columns) { LockedWidth = true, HorizontalAlignment = Align(table.props.HorizontalAlignment) };
            result.SetTotalWidth(widths.Select(w => Math.Max(w, 0.01f)).ToArray());
            result.DefaultCell.Border = Sharp.Rectangle.NO_BORDER;
            result.DefaultCell.Padding = 0f;

            // The table's own borders collapse with the borders of the cells on its edges.
            var tableBorders = new Border[4];
            for (int i = 0; i < 4; i++)
                tableBorders[i] = table.props.BorderSet[i] ? table.props.Borders[i] : null;

            foreach (Placed placed in places)
            {
                Cell cell = placed.Cell;
                int lastColumn = Math.Min(placed.Column + cell.Colspan, columns);
                float width = 0f;
                for (int i = placed.Column; i < lastColumn; i++) width += widths[i];
                var edges = new[] { placed.Row == 0, lastColumn == columns, placed.Row + cell.Rowspan >= rows, placed.Column == 0 };
                var collapse = new Border[4];
                for (int i = 0; i < 4; i++)
                    collapse[i] = edges[i] ? tableBorders[i] : null;

                Style cellStyle = Inherit(st, cell.props);
                var sharpCell = new PdfPCell { Colspan = cell.Colspan, Rowspan = cell.Rowspan };
                SetUpCell(sharpCell, cell.props, width, CellPadding, DefaultCellBorder, collapse, w => Content(cell.Children, cellStyle, w));
                result.AddCell(sharpCell);
            }
            result.CompleteRow();
            return result;
        }

        private struct Placed
        {
            internal Cell Cell;
            internal int Row, Column;
        }

        /// <summary>Cells fill the next free place, left to right then top to bottom, skipping places taken by row spans.</summary>
        private static List<Placed> Place(Table table)
        {
            var result = new List<Placed>();
            var taken = new List<bool[]>();
            int columns = table.NumColumns, row = 0, column = 0;
            Func<int, bool[]> rowOf = r =>
            {
                while (taken.Count <= r) taken.Add(new bool[columns]);
                return taken[r];
            };
            foreach (Cell cell in table.Cells)
            {
                while (true)
                {
                    if (column >= columns) { row++; column = 0; continue; }
                    if (rowOf(row)[column]) { column++; continue; }
                    break;
                }
                result.Add(new Placed { Cell = cell, Row = row, Column = column });
                for (int r = row; r < row + cell.Rowspan; r++)
                    for (int c = column; c < Math.Min(column + cell.Colspan, columns); c++)
                        rowOf(r)[c] = true;
                column += cell.Colspan;
            }
            return result;
        }

        /// <summary>Column widths of a table made with a column count: the widths its cells ask for.</summary>
        private static float[] AutoWidths(Table table, List<Placed> places, Style st, float available)
        {
            int columns = table.NumColumns;
            var widths = new float[columns];
            foreach (Placed placed in places.Where(x => x.Cell.Colspan == 1))
                widths[placed.Column] = Math.Max(widths[placed.Column], PreferredWidth(placed.Cell, st, available));
            foreach (Placed placed in places.Where(x => x.Cell.Colspan > 1))
            {
                int last = Math.Min(placed.Column + placed.Cell.Colspan, columns);
                float have = 0f;
                for (int i = placed.Column; i < last; i++) have += widths[i];
                float need = PreferredWidth(placed.Cell, st, available);
                if (need > have)
                    for (int i = placed.Column; i < last; i++) widths[i] += (need - have) / (last - placed.Column);
            }
            return widths;
        }

        /// <summary>The width an element asks for when nothing constrains it, margins included.</summary>
        private static float PreferredWidth(IElement element, Style style, float available)
        {
            Props p = PropsOf(element);
            Style st = Inherit(style, p);
            float[] m = Margins(element);
            float sides = m[1] + m[3];
            if (element is Cell)
            {
                var cell = (Cell)element;
                if (p.Width != null) return p.Width.Resolve(available);
                float[] pad = Paddings(p, CellPadding);
                return (cell.Children.Count == 0 ? 0f : cell.Children.Max(c => PreferredWidth(c, st, available))) + pad[1] + pad[3];
            }
            if (element is Paragraph)
            {
                float[] pad = Paddings(p, 0f);
                float text = ((Paragraph)element).Text.Split('\n').Max(line => st.Font.GetWidth(line, st.FontSize));
                return text + pad[1] + pad[3] + sides + 1f;
            }
            if (element is Table)
            {
                var table = (Table)element;
                if (p.Width != null) return p.Width.Resolve(available) + sides;
                if (table.PointColumnWidths != null) return table.PointColumnWidths.Sum() + sides;
                return AutoWidths(table, Place(table), st, available).Sum() + sides;
            }
            if (element is Div)
            {
                var div = (Div)element;
                float[] pad = Paddings(p, 0f);
                return (div.Children.Count == 0 ? 0f : div.Children.Max(c => PreferredWidth(c, st, available))) + pad[1] + pad[3] + sides;
            }
            if (element is Image)
            {
                var image = (Image)element;
                return image.ScaledWidth ?? image.Data.GetSharpImage().Width;
            }
            return 0f;
        }

        /// <summary>
        /// Sets paddings, borders, background, rounded corners, vertical alignment and content of a cell.
        /// With a height, the cell has exactly that height and its content is drawn by a cell event,
        /// running over the bottom if it does not fit.
        /// </summary>
        private static void SetUpCell(PdfPCell cell, Props p, float width, float defaultPadding, Border defaultBorder, Border[] collapse, Func<float, Flow> content)
        {
            float[] pad = Paddings(p, defaultPadding);
            cell.PaddingTop = pad[0];
            cell.PaddingRight = pad[1];
            cell.PaddingBottom = pad[2];
            cell.PaddingLeft = pad[3];
            cell.UseAscender = true;
            cell.UseDescender = true;
            cell.VerticalAlignment = Align(p.VerticalAlignment ?? VerticalAlignment.TOP);

            var borders = new Border[4];
            for (int i = 0; i < 4; i++)
            {
                borders[i] = p.BorderSet[i] ? p.Borders[i] : defaultBorder;
                if (collapse != null && collapse[i] != null && (borders[i] == null || collapse[i].Width > borders[i].Width))
                    borders[i] = collapse[i];
            }

            var events = new List<IPdfPCellEvent>();
            if (p.Radius != null && p.Radius.Radius > 0)
            {
                cell.Border = Sharp.Rectangle.NO_BORDER;
                events.Add(new RoundedBoxEvent(p.Radius.Radius, p.Background, borders));
            }
            else
            {
                SetBorders(cell, borders);
                if (p.Background != null)
                    cell.BackgroundColor = p.Background.ToBaseColor();
            }

            if (p.Height.HasValue)
            {
                cell.FixedHeight = p.Height.Value;
                events.Add(new OverflowContentEvent(content, pad, p.VerticalAlignment ?? VerticalAlignment.TOP));
            }
            else
            {
                Flow flow = content(width - pad[1] - pad[3]);
                cell.PaddingTop = Math.Max(0f, pad[0] + flow.TopInset);
                foreach (Sharp.IElement element in flow.Elements)
                    cell.AddElement(element);
            }

            if (events.Count == 1)
                cell.CellEvent = events[0];
            else if (events.Count > 1)
                cell.CellEvent = new CellEvents(events);
        }

        private static void SetBorders(PdfPCell cell, Border[] borders)
        {
            cell.UseVariableBorders = true;
            int mask = 0;
            int[] sides = { Sharp.Rectangle.TOP_BORDER, Sharp.Rectangle.RIGHT_BORDER, Sharp.Rectangle.BOTTOM_BORDER, Sharp.Rectangle.LEFT_BORDER };
            for (int i = 0; i < 4; i++)
            {
                Border b = borders[i];
                float w = b == null ? 0f : b.Width;
                Sharp.BaseColor color = b == null ? null : b.Color.ToBaseColor();
                switch (i)
                {
                    case 0: cell.BorderWidthTop = w; cell.BorderColorTop = color; break;
                    case 1: cell.BorderWidthRight = w; cell.BorderColorRight = color; break;
                    case 2: cell.BorderWidthBottom = w; cell.BorderColorBottom = color; break;
                    default: cell.BorderWidthLeft = w; cell.BorderColorLeft = color; break;
                }
                if (w > 0) mask |= sides[i];
            }
            cell.Border = mask;
        }

        private static PdfPTable ImageTable(Image image, float width)
        {
            Sharp.Image sharp = image.Data.GetSharpImage();
            if (image.ScaledWidth.HasValue)
                sharp.ScaleAbsolute(image.ScaledWidth.Value, image.ScaledHeight.Value);
            PdfPTable table = NewTable(width);
            var cell = new PdfPCell(sharp, false)
            {
                Border = Sharp.Rectangle.NO_BORDER,
                Padding = 0f,
                HorizontalAlignment = Align(image.props.HorizontalAlignment)
            };
            table.AddCell(cell);
            return table;
        }

        private static PdfPTable LineTable(LineSeparator separator, float width)
        {
            // Any drawer other than a solid line becomes a plain 1 pt black line here, whereas
            // iText 7 lets the drawer paint its own pattern, such as dots or dashes.
            var line = separator.LineDrawer as iText.Kernel.Pdf.Canvas.Draw.SolidLine;
            float lineWidth = line == null ? 1f : line.LineWidth;
            PdfPTable table = NewTable(separator.props.Width != null ? separator.props.Width.Resolve(width) : width);
            table.HorizontalAlignment = Align(separator.props.HorizontalAlignment);
            var cell = new PdfPCell { Border = Sharp.Rectangle.BOTTOM_BORDER, BorderWidthBottom = lineWidth, Padding = 0f, FixedHeight = lineWidth };
            cell.BorderColorBottom = (line == null ? iText.Kernel.Colors.ColorConstants.BLACK : line.Color).ToBaseColor();
            table.AddCell(cell);
            return table;
        }

        private static int Align(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.CENTER: return Sharp.Element.ALIGN_CENTER;
                case TextAlignment.RIGHT: return Sharp.Element.ALIGN_RIGHT;
                default: return Sharp.Element.ALIGN_LEFT;
            }
        }

        private static int Align(HorizontalAlignment? alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.CENTER: return Sharp.Element.ALIGN_CENTER;
                case HorizontalAlignment.RIGHT: return Sharp.Element.ALIGN_RIGHT;
                default: return Sharp.Element.ALIGN_LEFT;
            }
        }

        private static int Align(VerticalAlignment alignment)
        {
            switch (alignment)
            {
                case VerticalAlignment.MIDDLE: return Sharp.Element.ALIGN_MIDDLE;
                case VerticalAlignment.BOTTOM: return Sharp.Element.ALIGN_BOTTOM;
                default: return Sharp.Element.ALIGN_TOP;
            }
        }

        /// <summary>Draws the content of a fixed-height cell from its top (or centred/bottom when it fits).</summary>
        private sealed class OverflowContentEvent : IPdfPCellEvent
        {
            private readonly Func<float, Flow> content;
            private readonly float[] pad;
            private readonly VerticalAlignment alignment;

            internal OverflowContentEvent(Func<float, Flow> content, float[] pad, VerticalAlignment alignment)
            {
                this.content = content;
                this.pad = pad;
                this.alignment = alignment;
            }

            public void CellLayout(PdfPCell cell, Sharp.Rectangle position, PdfContentByte[] canvases)
            {
                float width = position.Width - pad[1] - pad[3];
                PdfPTable table = NewTable(width);
                var inner = new PdfPCell { Border = Sharp.Rectangle.NO_BORDER, Padding = 0f, UseAscender = true, UseDescender = true };
                Flow flow = content(width);
                inner.PaddingTop = Math.Max(0f, flow.TopInset);
                foreach (Sharp.IElement element in flow.Elements)
                    inner.AddElement(element);
                table.AddCell(inner);
                float height = table.CalculateHeights(true);
                float room = position.Height - pad[0] - pad[2];
                float offset = 0f;
                if (alignment == VerticalAlignment.MIDDLE) offset = Math.Max(0f, (room - height) / 2f);
                else if (alignment == VerticalAlignment.BOTTOM) offset = Math.Max(0f, room - height);
                table.WriteSelectedRows(0, -1, position.Left + pad[3], position.Top - pad[0] - offset, canvases[PdfPTable.TEXTCANVAS]);
            }
        }

        /// <summary>Background and border with rounded corners; thicker sides are drawn over the outline.</summary>
        private sealed class RoundedBoxEvent : IPdfPCellEvent
        {
            private readonly float radius;
            private readonly iText.Kernel.Colors.Color background;
            private readonly Border[] borders;

            internal RoundedBoxEvent(float radius, iText.Kernel.Colors.Color background, Border[] borders)
            {
                this.radius = radius;
                this.background = background;
                this.borders = borders;
            }

            public void CellLayout(PdfPCell cell, Sharp.Rectangle position, PdfContentByte[] canvases)
            {
                float x = position.Left, y = position.Bottom, w = position.Width, h = position.Height;
                if (background != null)
                {
                    PdfContentByte back = canvases[PdfPTable.BACKGROUNDCANVAS];
                    back.SaveState();
                    back.SetColorFill(background.ToBaseColor());
                    back.RoundRectangle(x, y, w, h, radius);
                    back.Fill();
                    back.RestoreState();
                }
                // The whole rounded outline is stroked with the width and colour of the thinnest
                // bordered side, even when only some sides have a border, whereas iText 7 draws
                // only the sides that have a border, each in its own colour.
                Border[] sides = borders.Where(b => b != null && b.Width > 0).ToArray();
                if (sides.Length == 0)
                    return;
                float thin = sides.Min(b => b.Width);
                PdfContentByte lines = canvases[PdfPTable.LINECANVAS];
                lines.SaveState();
                lines.SetLineWidth(thin);
                lines.SetColorStroke(sides.First(b => b.Width == thin).Color.ToBaseColor());
                lines.RoundRectangle(x, y, w, h, radius);
                lines.Stroke();
                // Top, right, bottom, left: straight parts between the corners.
                float[][] segments =
                {
                    new[] { x + radius, y + h, x + w - radius, y + h },
                    new[] { x + w, y + h - radius, x + w, y + radius },
                    new[] { x + radius, y, x + w - radius, y },
                    new[] { x, y + h - radius, x, y + radius }
                };
                for (int i = 0; i < 4; i++)
                {
                    Border b = borders[i];
                    if (b == null || b.Width <= thin)
                        continue;
                    lines.SetLineWidth(b.Width);
                    lines.SetColorStroke(b.Color.ToBaseColor());
                    lines.MoveTo(segments[i][0], segments[i][1]);
                    lines.LineTo(segments[i][2], segments[i][3]);
                    lines.Stroke();
                }
                lines.RestoreState();
            }
        }

        private sealed class CellEvents : IPdfPCellEvent
        {
            private readonly List<IPdfPCellEvent> events;

            internal CellEvents(List<IPdfPCellEvent> events)
            {
                this.events = events;
            }

            public void CellLayout(PdfPCell cell, Sharp.Rectangle position, PdfContentByte[] canvases)
            {
                foreach (IPdfPCellEvent e in events)
                    e.CellLayout(cell, position, canvases);
            }
        }
    }
}
