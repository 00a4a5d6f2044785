/*
 * Spreadsheet export that works on a copy of a template workbook instead of a new one.
 * PrepareExcelFile copies the template to a path that GetFilePath builds from the template's
 * extension. GetCurrentWorkBook opens that copy with automatic calculation. PrepareWorkSheet
 * selects the "Liste des parties" sheet and unprotects every sheet. templateCopyFilePath is set
 * only in PrepareExcelFile, so PrepareExcelFile must run before GetCurrentWorkBook opens the copy.
 */
namespace QuadaVan.Exchange.Export.Xls
{
    using QuadaVan.Properties;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;

    public abstract class ExportXlsTemplate<T> : ExportXlsGeneric<T>
    {
        private static string partiesSheetName = "Liste des parties";

        private string templateFilePath;
        private string templateCopyFilePath;

        public ExportXlsTemplate(string pTemplateFilePath, string pFileName, IEnumerable<T> pDataToExport)
            : base(pFileName, pDataToExport)
        {
            this.templateFilePath = pTemplateFilePath;
        }



        protected override void PrepareExcelFile()
        {
            this.templateCopyFilePath = this.GetFilePath(Path.GetExtension(this.templateFilePath));
            // Overwrite is true, so an earlier copy at the same path is replaced, and the workbook
            // that is opened and written is the copy, not the template.
            File.Copy(this.templateFilePath, this.templateCopyFilePath, true);
        }

        protected override IWorkbook GetCurrentWorkBook(IApplication xlsApplication)
        {
        
            var currentWorkbook = xlsApplication.Workbooks.Open(this.templateCopyFilePath);
            currentWorkbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;
            return currentWorkbook;
        }

        protected override int PrepareWorkSheet(IWorkbook workBook)
        {
            CurrentWorksheet = workBook.Worksheets[partiesSheetName];
            if (CurrentWorksheet == null)
            {
                // A template without this sheet stops the export with an exception whose message
                // is formatted from a resource string and the sheet name.
                throw new Exception(string.Format(Resources.XLS_SheetName_NotFound, partiesSheetName));
            }
            foreach (var ws in workBook.Worksheets)
            {
                ws.Unprotect("");
            }


            return 1;
        }

        /// <summary>
        /// Does nothing here; ExportXlspot calls it before it sets landscape orientation.
        /// </summary>
        protected override void FinalizeExport(IWorkbook workbook)
        {
        }
    }
}
