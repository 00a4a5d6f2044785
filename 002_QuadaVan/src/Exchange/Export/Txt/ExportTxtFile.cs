/*
 * Base class for text exports. The constructor stores the target path and data id and gets a
 * database context. ExecuteExport then creates or overwrites the file, passes its writer to the
 * subclass's Export and wraps the returned records in a WorkDone result. Any exception becomes a
 * GENERIC_ERROR result that carries the innermost exception's message.
 */
using QuadaVan.Models;
using System.Collections.Generic;
using QuadaVan.Properties;
using System;
using System.IO;
using QuadaVan.Commons;

namespace QuadaVan.Exchange.Export.Txt
{
    public abstract class ExportTxtFile<T>
    {
        protected string FilePath { get; set; }

        protected miteroEntities DbContext { get; set; }

        protected long DataId { get; set; }

        public ExportTxtFile(string filePath,long dataId)
        {
            this.FilePath = filePath;
            this.DataId = dataId;
            this.DbContext = ContextManager.GetDbContext();
        }

        public WorkDone<IEnumerable<T>> ExecuteExport()
        {
            IEnumerable<T> exportedData = null;
            try
            {
                // The using block disposes the writer before BuildOk is reached, so the file is
                // closed even when Export throws.
                using (var writer = File.CreateText(FilePath))
                {
                    exportedData = Export(writer);
                }

                return WorkDone<IEnumerable<T>>.BuildOk(exportedData);
            }
            catch (Exception ex)
            {
                return WorkDone<IEnumerable<T>>.BuildError(WorkDoneStatus.GENERIC_ERROR, ex.GetBaseException().Message);
            }                   
        }

        public abstract IEnumerable<T> Export(StreamWriter writer);
    }
}
