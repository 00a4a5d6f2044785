// Stands in for Syncfusion.XlsIO: a worksheet and its cell ranges over EPPlus.
using OfficeOpenXml;
using System;
using System.Data;
using System.Globalization;

namespace Syncfusion.XlsIO
{
    internal class Worksheet : IWorksheet, IPageSetup
    {
        private readonly ExcelWorksheet sheet;

        public Worksheet(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public IRange Range
        {
            get { return new Range(sheet, sheet.Cells); }
        }

        public IRange UsedRange
        {
            // Dimension is null when the sheet holds nothing.
            get { return new Range(sheet, sheet.Dimension); }
        }

        public IPageSetup PageSetup
        {
            get { return this; }
        }

        public ExcelPageOrientation Orientation
        {
            get { return sheet.PrinterSettings.Orientation == eOrientation.Landscape ? ExcelPageOrientation.Landscape : ExcelPageOrientation.Portrait; }
            set { sheet.PrinterSettings.Orientation = value == ExcelPageOrientation.Landscape ? eOrientation.Landscape : eOrientation.Portrait; }
        }

        public void Unprotect(string password)
        {
            sheet.Protection.IsProtected = false;
        }

        /// <summary>
        /// One row per row of the range, the first one included; columns Column1..ColumnN of
        /// cell values, DBNull for an empty cell.
        /// </summary>
        public DataTable ExportDataTable(IRange dataRange, ExcelExportDataTableOptions options)
        {
            var table = new DataTable();
            var address = ((Range)dataRange).Address;
            if (address == null)
            {
                return table;
            }
            for (int column = address.Start.Column; column <= address.End.Column; column++)
            {
                table.Columns.Add("Column" + (column - address.Start.Column + 1), typeof(object));
            }
            for (int row = address.Start.Row; row <= address.End.Row; row++)
            {
                var values = new object[table.Columns.Count];
                for (int column = address.Start.Column; column <= address.End.Column; column++)
                {
                    values[column - address.Start.Column] = sheet.Cells[row, column].Value ?? DBNull.Value;
                }
                table.Rows.Add(values);
            }
            return table;
        }
    }

    internal class Range : IRange
    {
        private readonly ExcelWorksheet sheet;

        public Range(ExcelWorksheet sheet, ExcelAddressBase address)
        {
            this.sheet = sheet;
            this.Address = address;
        }

        /// <summary>
        /// Null for the used range of an empty sheet.
        /// </summary>
        internal ExcelAddressBase Address { get; private set; }

        private ExcelRange Cells
        {
            get { return sheet.Cells[Address.Address]; }
        }

        public IRange this[int row, int column]
        {
            get { return new Range(sheet, sheet.Cells[row, column]); }
        }

        public string Value
        {
            get { return Convert.ToString(Cells.Value, CultureInfo.CurrentCulture); }
            set
            {
                if (!string.IsNullOrEmpty(value) && value[0] == '\'')
                {
                    Cells.Value = value.Substring(1);
                    Cells.Style.QuotePrefix = true;
                }
                else
                {
                    Cells.Value = string.IsNullOrEmpty(value) ? null : value;
                }
            }
        }

        public object Value2
        {
            get { return Cells.Value; }
            set
            {
                if (value is DateTime)
                {
                    SetDate((DateTime)value);
                }
                else
                {
                    Cells.Value = value;
                }
            }
        }

        /// <summary>
        /// A cell with no number format gets Excel's short date (with the time when there is one),
        /// shown in the reader's own date format.
        /// </summary>
        private void SetDate(DateTime date)
        {
            Cells.Value = date;
            if (Cells.Style.Numberformat.Format == "General")
            {
                Cells.Style.Numberformat.Format = date.TimeOfDay == TimeSpan.Zero ? "mm-dd-yy" : "m/d/yy h:mm";
            }
        }
    }
}
