// Stands in for Syncfusion.XlsIO: the enumerations the callers name.
using System;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// How a stream is read: Automatic tells the format (.xlsx/.xlsm or binary .xls) from its content.
    /// </summary>
    public enum ExcelOpenType
    {
        Automatic
    }

    public enum ExcelCalculationMode
    {
        Manual,
        Automatic
    }

    public enum ExcelPageOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// None: the first row of the range is data, and the columns are named Column1..ColumnN.
    /// </summary>
    [Flags]
    public enum ExcelExportDataTableOptions
    {
        None = 0
    }
}
