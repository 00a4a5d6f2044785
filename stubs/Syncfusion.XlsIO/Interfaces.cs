// Stands in for Syncfusion.XlsIO: the interfaces of its object model that the callers use.
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Syncfusion.XlsIO
{
    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        /// <summary>
        /// Opens a file for reading and writing; Save writes it back to the same path.
        /// </summary>
        IWorkbook Open(string fileName);

        /// <summary>
        /// Reads the whole stream; the stream may be closed afterwards.
        /// </summary>
        IWorkbook Open(Stream stream, ExcelOpenType openType);
    }

    public interface IWorkbook
    {
        ICalculationOptions CalculationOptions { get; }
        IWorksheets Worksheets { get; }
        ITabSheets TabSheets { get; }

        /// <summary>
        /// The path the workbook was opened from; null for a stream.
        /// </summary>
        string FullFileName { get; }

        /// <summary>
        /// Writes the workbook back to the file it was opened from.
        /// </summary>
        void Save();

        void Close();
    }

    public interface ICalculationOptions
    {
        ExcelCalculationMode CalculationMode { get; set; }
    }

    public interface ITabSheets
    {
        int Count { get; }
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        /// <summary>
        /// Zero-based.
        /// </summary>
        IWorksheet this[int index] { get; }

        /// <summary>
        /// Null when the workbook has no sheet of that name.
        /// </summary>
        IWorksheet this[string sheetName] { get; }
    }

    public interface IWorksheet
    {
        /// <summary>
        /// The whole sheet; its [row, column] indexer (1-based) gives one cell.
        /// </summary>
        IRange Range { get; }

        /// <summary>
        /// From the first to the last cell that holds something.
        /// </summary>
        IRange UsedRange { get; }

        IPageSetup PageSetup { get; }

        void Unprotect(string password);

        DataTable ExportDataTable(IRange dataRange, ExcelExportDataTableOptions options);
    }

    public interface IPageSetup
    {
        ExcelPageOrientation Orientation { get; set; }
    }

    public interface IRange
    {
        /// <summary>
        /// One cell, 1-based, counted from the sheet's first row and column.
        /// </summary>
        IRange this[int row, int column] { get; }

        /// <summary>
        /// Set as text: a leading apostrophe, Excel's text marker, is not stored but marks the
        /// cell (quote prefix); an empty string empties the cell.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Set as the value itself: a string stays text, numbers and dates are stored as such,
        /// null empties the cell.
        /// </summary>
        object Value2 { get; set; }
    }
}
