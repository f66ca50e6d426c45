namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Describes a BringIntoView mode which will be applied to TreeViewItem headers.
    /// <seealso cref="RadTreeViewElement.BringIntoView(object)"/>
    /// </summary>
    public enum BringIntoViewMode
    {
        /// <summary>
        /// Only the header of the matching item will be brought into view.
        /// </summary>
        Header = 0,

        /// <summary>
        /// If the item is not found it scrolls each item in every head into view.
        /// </summary>
        HeaderAndItems = 1,
    }
}
