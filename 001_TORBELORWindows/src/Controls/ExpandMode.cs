namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies The expansion mode of a RadTreeView
    /// </summary>
    public enum ExpandMode
    {
        /// <summary>
        /// Only one expansion of the tree is possible at the same time. Expanding a collapsed item collapses the previously expanded item.
        /// </summary>
        Single = 0,

        /// <summary>
        /// Expanding an item does not collapse any other item.
        /// </summary>
        Multiple = 1,
    }
}
