/*
 * Text export for package data: Export passes the inherited database context, data id and open
 * writer to ExportService.ExportTxtpackage and returns the records that service reports.
 */
using QuadaVan.Exchange.Models;
using System.IO;
using System.Collections.Generic;

namespace QuadaVan.Exchange.Export.Txt
{
    using QuadaVan.Services;

    public class ExportTxtpackage : ExportTxtFile<ExchangeResultDefault>
    {
        public ExportTxtpackage(string filePath,long dataId): base(filePath,dataId)
        {
        }

        public override IEnumerable<ExchangeResultDefault> Export(StreamWriter writer)
        {
            var exportedData = ExportService.ExportTxtpackage(DbContext, DataId, writer);

            return exportedData;
        }
    }
}
