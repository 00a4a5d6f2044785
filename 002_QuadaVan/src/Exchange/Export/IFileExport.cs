using QuadaVan.Commons;

namespace QuadaVan.Exchange.Export
{
    /// <summary>
    /// A document that writes itself to a file. On success, Data holds the path of the file made.
    /// </summary>
    public interface IFileExport
    {
        WorkDone<string> ExecuteExport();
    }
}
