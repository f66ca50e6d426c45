namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Determines how content changes are handled.
    /// </summary>
    public enum ContentChangeMode
    {
        /// <summary>
        /// Content changes are handled automatically.
        /// </summary>
        Automatic,

        /// <summary>
        /// Content changes are handled manually.
        /// </summary>
        Manual
    }
}
