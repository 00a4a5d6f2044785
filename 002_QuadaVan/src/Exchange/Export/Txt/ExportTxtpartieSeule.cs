/*
 * Text export shaped like the package export, but it hands the inherited context, data id and the
 * writer opened by ExecuteExport to ExportService.ExportTxtpartieSeule.
 */
using QuadaVan.Exchange.Models;
using QuadaVan.Services;
using System.Collections.Generic;
using System.IO;

namespace QuadaVan.Exchange.Export.Txt
{
	public class ExportTxtpartieSeule : ExportTxtFile<ExchangeResultDefault>
	{
		public ExportTxtpartieSeule(string filePath, long dataId) : base(filePath, dataId)
		{
		}

		public override IEnumerable<ExchangeResultDefault> Export(StreamWriter writer)
		{
			var exportedData = ExportService.ExportTxtpartieSeule(DbContext, DataId, writer);
			return exportedData;
		}
	}
}
