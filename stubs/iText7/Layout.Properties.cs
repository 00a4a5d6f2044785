// Stands in for iText 7's layout API (layout.properties and layout.borders parts): alignments,
// unit values, border radius and solid borders, as read by the iTextSharp conversion.
using iText.Kernel.Colors;

namespace iText.Layout.Properties
{
    public enum TextAlignment { LEFT, CENTER, RIGHT }

    public enum VerticalAlignment { TOP, MIDDLE, BOTTOM }

    public enum HorizontalAlignment { LEFT, CENTER, RIGHT }

    public enum AreaBreakType { NEXT_PAGE }

    /// <summary>A length in points or in percent of the available width.</summary>
    public class UnitValue
    {
        internal const int POINT = 1;
        public const int PERCENT = 2;

        internal readonly int UnitType;
        internal readonly float Value;

        public UnitValue(int unitType, float value)
        {
            UnitType = unitType;
            Value = value;
        }

        public static UnitValue CreatePercentValue(float value)
        {
            return new UnitValue(PERCENT, value);
        }

        internal float Resolve(float available)
        {
            return UnitType == PERCENT ? available * Value / 100f : Value;
        }
    }

    public class BorderRadius
    {
        internal readonly float Radius;

        public BorderRadius(float radius)
        {
            Radius = radius;
        }
    }
}

namespace iText.Layout.Borders
{
    public abstract class Border
    {
        /// <summary>No border: as in iText 7, a null border.</summary>
        public static readonly Border NO_BORDER = null;

        internal readonly Color Color;
        internal readonly float Width;

        internal Border(Color color, float width)
        {
            Color = color;
            Width = width;
        }
    }

    public class SolidBorder : Border
    {
        public SolidBorder(float width) : base(ColorConstants.BLACK, width) { }

        public SolidBorder(Color color, float width) : base(color, width) { }
    }
}
