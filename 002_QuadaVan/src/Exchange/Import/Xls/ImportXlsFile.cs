/*
 * Base for spreadsheet imports built on Syncfusion XlsIO. It opens the file, exports the used
 * range of the first worksheet to a DataTable and hands that table to the subclass's
 * ImportDataSheet, which turns the rows into results of type T. Any exception raised while
 * opening, exporting or importing comes back as a GENERIC_ERROR WorkDone instead of propagating.
 * The workbook is closed in the finally block whether or not the import succeeded, and the
 * database context is kept by ExchangeAbstract for subclasses to use.
 */
using Syncfusion.XlsIO;
using QuadaVan.Commons;
using QuadaVan.Exchange.Models;
using QuadaVan.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace QuadaVan.Exchange.Import.Xls
{
    public abstract class ImportXlsFile<T> : ExchangeAbstract, IFileImport<T>
    {
        public ImportXlsFile(miteroEntities pDbContext) : base(pDbContext)
        {
        }
        /// <summary>
        /// Called only after the exported table has passed
        /// MiteroTools.DataTableIsNotNullAndNotEmpty.
        /// </summary>
        protected abstract WorkDone<IEnumerable<T>> ImportDataSheet(DataTable dtData);
        public WorkDone<IEnumerable<T>> ExecuteImport(string fileName)
        {
            WorkDone<IEnumerable<T>> output = null;
            IApplication application = null;
            IWorkbook workbook = null;
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    application = excelEngine.Excel;

                    // FileShare.ReadWrite lets the file be read even while another process holds
                    // it open for writing.
                    using (FileStream inputStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        workbook = application.Workbooks.Open(
                                    inputStream,
                                    ExcelOpenType.Automatic);
                        // A workbook without tab sheets becomes an error result carrying
                        // XLS_Sheet_NotFound. Only the first worksheet is read, and any further
                        // sheets are ignored.
                        if (workbook.TabSheets.Count <= 0)
                        {
                            throw new Exception(Properties.Resources.XLS_Sheet_NotFound);
                        }
                        var xlSheetCell = workbook.Worksheets[0];
                        var dtData = xlSheetCell.ExportDataTable(xlSheetCell.UsedRange, ExcelExportDataTableOptions.None);
                        if (!MiteroTools.DataTableIsNotNullAndNotEmpty(dtData))
                        {
                            throw new Exception(Properties.Resources.XLS_ExportDataTable_Empty);
                        }
                        output = ImportDataSheet(dtData);
                    }
                }
                return output;
            }
            catch (Exception e)
            {
                return WorkDone<IEnumerable<T>>.BuildError(WorkDoneStatus.GENERIC_ERROR, e);
            }
            finally
            {
                if (workbook != null)
                {
                    workbook.Close();
                    workbook = null;
                }
                if (application != null)
                {
                    application = null;
                }
            }
        }

        /// <summary>
        /// Returns exactly what the one-argument overload returns.
        /// </summary>
        public WorkDone<IEnumerable<T>> ExecuteImport(string fileName, BackgroundWorker worker)
        {
            var output = ExecuteImport(fileName);
            return output;
        }
    }
}
