using QuadaVan.Commons;
using QuadaVan.Models.Bean;
using System.Windows;

namespace Mitero.UI.Interface
{
    /// <summary>
    /// Define methods to be implemented by search and fiche template control
    /// </summary>
    public interface IDocument
    {
        #region DocumentContent

        /// <summary>
        ///   Return document title
        /// </summary>
        /// <returns>Document title</returns>
        string GetTitle();

        #endregion DocumentContent

        /// <summary>
        /// Called with a null key when no existing record is passed in; implementations must handle
        /// a missing bean key.
        /// </summary>
        void Opened(BeanKey beanKey = null);

        /// <summary>
        /// Called after the document is displayed, as distinct from Opened; keep work that needs
        /// visible controls here.
        /// </summary>
        void Shown();

        /// <summary>
        /// Return if the document is closing
        /// </summary>
        bool OnClosing();

        /// <summary>
        /// return if the document has pending modificationS
        /// </summary>
        bool HasPendingChanges();

        /// <summary>
        /// Return  if the document content is valid
        /// </summary>
        /// <returns>valid/InvalidData error</returns>
        WorkDoneNoData IsValid();

        /// <summary>
        /// Fill controls of the document from the bean
        /// </summary>
        void FillComponents();

        /// <summary>
        /// Mange the content of a doc
        /// </summary>
        void ManageContent();

        /// <summary>
        /// Print the doc
        /// </summary>
        void Print();
    }
}
