using QuadaVan.Commons;
using QuadaVan.Models;
using System;
using System.IO;

namespace QuadaVan.Exchange.Export
{
    /// <summary>
    /// Base of the PDF and Excel exports. The context may be null; the file name is a label that
    /// names the file written in the temporary folder.
    /// </summary>
    public abstract class AbstractFileExport : IFileExport
    {
        protected miteroEntities DbContext { get; private set; }
        protected string FileName { get; private set; }

        protected AbstractFileExport(miteroEntities pDbContext, string pFileName)
        {
            DbContext = pDbContext;
            FileName = pFileName;
        }

        protected abstract WorkDone<string> Execute();

        public WorkDone<string> ExecuteExport()
        {
            return Execute();
        }

        /// <summary>
        /// A new path in the temporary folder, the extension given with or without its dot.
        /// </summary>
        protected string GetFilePath(string extension)
        {
            string name = FileName ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMdd_HHmmssfff}.{2}", name, DateTime.Now, extension.TrimStart('.')));
        }
    }
}
