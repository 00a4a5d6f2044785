// Bridges EPPlus 5's ExcelRangeBase.EntireColumn (an ExcelRangeColumn whose Range covers the whole
// columns of the range) onto EPPlus 4.5.3.3.
using OfficeOpenXml;

namespace OfficeOpenXml
{
    /// <summary>
    /// The whole columns of a range.
    /// </summary>
    public class ExcelRangeColumn
    {
        internal ExcelRangeColumn(ExcelRangeBase range)
        {
            Range = range.Worksheet.Cells[1, range.Start.Column, ExcelPackage.MaxRows, range.End.Column];
        }

        public ExcelRangeBase Range { get; }
    }
}

public static class ExcelRangeEntireColumnCompat
{
    extension(ExcelRangeBase range)
    {
        public ExcelRangeColumn EntireColumn => new ExcelRangeColumn(range);
    }
}
