// Stands in for Syncfusion.XlsIO: the engine and its application, which open workbooks with EPPlus
// (.xlsx/.xlsm) and read binary .xls files with ExcelDataReader.
using ExcelDataReader;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Disposing the engine closes the workbooks it opened.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private readonly ExcelApplication excel = new ExcelApplication();

        public IApplication Excel
        {
            get { return excel; }
        }

        public void Dispose()
        {
            excel.CloseAll();
        }
    }

    internal class ExcelApplication : IApplication, IWorkbooks
    {
        // First bytes of an OLE compound document, the container of binary .xls files.
        private static readonly byte[] oleSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        private readonly List<Workbook> openedWorkbooks = new List<Workbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Open(string fileName)
        {
            using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (IsBinaryXls(stream))
                {
                    return Add(new Workbook(ReadBinaryXls(stream), fileName, false));
                }
            }
            return Add(new Workbook(new ExcelPackage(new FileInfo(fileName)), fileName, true));
        }

        /// <summary>
        /// The open type is ignored and the format is taken from the first bytes, so a CSV or other
        /// text stream goes to EPPlus as .xlsx, whereas Syncfusion XlsIO reads the stream in the
        /// format that the open type names.
        /// </summary>
        public IWorkbook Open(Stream stream, ExcelOpenType openType)
        {
            var memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            memoryStream.Position = 0;
            var package = IsBinaryXls(memoryStream) ? ReadBinaryXls(memoryStream) : new ExcelPackage(memoryStream);
            return Add(new Workbook(package, null, false));
        }

        internal void CloseAll()
        {
            foreach (var workbook in openedWorkbooks)
            {
                workbook.Close();
            }
            openedWorkbooks.Clear();
        }

        private Workbook Add(Workbook workbook)
        {
            openedWorkbooks.Add(workbook);
            return workbook;
        }

        private static bool IsBinaryXls(Stream stream)
        {
            var header = new byte[oleSignature.Length];
            int read = stream.Read(header, 0, header.Length);
            stream.Position = 0;
            for (int i = 0; i < oleSignature.Length; i++)
            {
                if (read < oleSignature.Length || header[i] != oleSignature[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the values of every sheet of a binary .xls file into a new in-memory package.
        /// </summary>
        private static ExcelPackage ReadBinaryXls(Stream stream)
        {
            var package = new ExcelPackage();
            using (var reader = ExcelReaderFactory.CreateBinaryReader(stream))
            {
                do
                {
                    var sheet = package.Workbook.Worksheets.Add(reader.Name);
                    int row = 1;
                    while (reader.Read())
                    {
                        for (int column = 0; column < reader.FieldCount; column++)
                        {
                            // Only cell values are copied, so formulas, styles, merged ranges and
                            // column widths of the .xls file are lost, whereas Syncfusion XlsIO
                            // keeps them.
                            var value = reader.GetValue(column);
                            if (value != null)
                            {
                                sheet.Cells[row, column + 1].Value = value;
                            }
                        }
                        row++;
                    }
                }
                while (reader.NextResult());
            }
            return package;
        }
    }
}
