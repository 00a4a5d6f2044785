// Stands in for Syncfusion.XlsIO: a workbook and its sheet collection over an EPPlus package.
using OfficeOpenXml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.XlsIO
{
    internal class Workbook : IWorkbook, ICalculationOptions, ITabSheets, IWorksheets
    {
        private ExcelPackage package;

        // False for a workbook read from a stream or from a binary .xls file.
        private readonly bool canSave;

        public Workbook(ExcelPackage package, string fullFileName, bool canSave)
        {
            this.package = package;
            this.FullFileName = fullFileName;
            this.canSave = canSave;
        }

        public string FullFileName { get; private set; }

        public ICalculationOptions CalculationOptions
        {
            get { return this; }
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public ITabSheets TabSheets
        {
            get { return this; }
        }

        public ExcelCalculationMode CalculationMode
        {
            get { return package.Workbook.CalcMode == ExcelCalcMode.Manual ? ExcelCalculationMode.Manual : ExcelCalculationMode.Automatic; }
            set { package.Workbook.CalcMode = value == ExcelCalculationMode.Manual ? ExcelCalcMode.Manual : ExcelCalcMode.Automatic; }
        }

        public int Count
        {
            get { return package.Workbook.Worksheets.Count; }
        }

        public IWorksheet this[int index]
        {
            // By position: EPPlus 4.5 numbers its sheets from 1, or from 0 where the program's
            // configuration sets EPPlus:ExcelPackage.Compatibility.IsWorksheets1Based to false.
            get { return new Worksheet(package.Workbook.Worksheets.ElementAt(index)); }
        }

        public IWorksheet this[string sheetName]
        {
            get
            {
                var sheet = package.Workbook.Worksheets[sheetName];
                return sheet == null ? null : new Worksheet(sheet);
            }
        }

        public IEnumerator<IWorksheet> GetEnumerator()
        {
            return package.Workbook.Worksheets.Select(sheet => (IWorksheet)new Worksheet(sheet)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Save()
        {
            // A binary .xls workbook opened from a file throws here, unlike Syncfusion XlsIO,
            // which can save it back as .xls.
            if (!canSave)
            {
                throw new NotSupportedException("Only a .xlsx or .xlsm workbook opened from a file can be saved.");
            }
            package.Save();
        }

        public void Close()
        {
            if (package != null)
            {
                package.Dispose();
                package = null;
            }
        }
    }
}
