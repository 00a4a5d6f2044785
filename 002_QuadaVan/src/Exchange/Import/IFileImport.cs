using QuadaVan.Commons;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuadaVan.Exchange.Import
{
    /// <summary>
    /// A file import: one result a line read. The worker, when given, is told the progress.
    /// </summary>
    public interface IFileImport<T>
    {
        WorkDone<IEnumerable<T>> ExecuteImport(string fileName);
        WorkDone<IEnumerable<T>> ExecuteImport(string fileName, BackgroundWorker worker);
    }
}
