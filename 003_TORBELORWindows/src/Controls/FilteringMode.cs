namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Enumerator of the supported filtering modes
    /// </summary>
    public enum FilteringMode
    {
        /// <summary>
        /// No filtering
        /// </summary>
        None,
        /// <summary>
        /// The resulting items from the filter contain the searched string
        /// </summary>
        Contains,
        /// <summary>
        /// The resulting items from the filter start with the searched string
        /// </summary>
        StartsWith
    }
}
