namespace Mitero.UI.Interface
{
    /// <summary>
    /// Left panel Search document interface define methods which need to be overrided
    /// </summary>
    public interface ISearchTemplateControl : IDocument
    {
        #region Search

        /// <summary>
        /// Search from search entry box
        /// </summary>
        void Search();

        #endregion Search
    }
}
