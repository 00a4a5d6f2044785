namespace QuadaVan.Exchange.Export.Xls
{
    using QuadaVan.Commons;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Base of the Excel exports: prepares the file, opens the workbook, lets the subclass set up
    /// the sheet, writes one item after another below the header rows, finalises, then saves the
    /// workbook to the file it was opened from and returns that path.
    /// </summary>
    public abstract class ExportXlsGeneric<T> : AbstractFileExport
    {
        private IEnumerable<T> dataToExport;

        /// <summary>
        /// The sheet WriteItem writes into; set by PrepareWorkSheet.
        /// </summary>
        protected IWorksheet CurrentWorksheet { get; set; }

        protected ExportXlsGeneric(string pFileName, IEnumerable<T> pDataToExport)
            : base(null, pFileName)
        {
            this.dataToExport = pDataToExport;
        }

        protected abstract void PrepareExcelFile();

        protected abstract IWorkbook GetCurrentWorkBook(IApplication xlsApplication);

        /// <summary>
        /// Returns the number of header rows: the first item is written on the row after them.
        /// </summary>
        protected abstract int PrepareWorkSheet(IWorkbook workBook);

        protected abstract void WriteItem(int rowIndex, T itemToWrite);

        protected abstract void FinalizeExport(IWorkbook workBook);

        protected override WorkDone<string> Execute()
        {
            IWorkbook workBook = null;
            try
            {
                PrepareExcelFile();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    workBook = GetCurrentWorkBook(excelEngine.Excel);
                    int rowIndex = PrepareWorkSheet(workBook) + 1;
                    foreach (T item in dataToExport)
                    {
                        WriteItem(rowIndex, item);
                        rowIndex++;
                    }
                    FinalizeExport(workBook);
                    workBook.Save();
                    return WorkDone<string>.BuildOk(workBook.FullFileName);
                }
            }
            catch (Exception e)
            {
                return WorkDone<string>.BuildError(WorkDoneStatus.GENERIC_ERROR, e);
            }
            finally
            {
                if (workBook != null)
                {
                    workBook.Close();
                }
            }
        }

        /// <summary>
        /// Text is written as text: a leading apostrophe, Excel's text marker, is not written but
        /// marks the cell. Numbers and dates are written as they are; null empties the cell.
        /// </summary>
        protected void SetCellValue(IRange cell, object value)
        {
            var text = value as string;
            if (text != null && text.StartsWith("'"))
            {
                cell.Value = text;
            }
            else
            {
                cell.Value2 = value;
            }
        }
    }
}
