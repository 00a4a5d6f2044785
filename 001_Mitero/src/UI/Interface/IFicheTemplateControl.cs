using QuadaVan.Commons;

namespace Mitero.UI.Interface
{
    /// <summary>
    /// right panel document interface define methods which need to be overrided
    /// </summary>
    public interface IFicheTemplateControl : IDocument
    {
        #region Save

        /// <summary>
        ///  Save or Update entity from Command or Ctrl+S
        /// </summary>
        WorkDoneNoData Save();

        #endregion Save
    }
}
