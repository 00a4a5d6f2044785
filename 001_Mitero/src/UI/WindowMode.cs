namespace Mitero.UI
{
    /// <summary>
    /// Specifie the state mode of a window
    /// </summary>
    public enum WindowMode
    {
        /// <summary>
        /// Main mode, allows access to all features
        /// </summary>
        MAIN = 0,

        /// <summary>
        /// Restricte mode, only Inscription is allow
        /// </summary>
        inscription = 1,
    }
}
