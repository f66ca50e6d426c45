namespace TORBELOR.Windows.Controls.TabControl
{
    /// <summary>
    /// Defines Possible behaviors for remove selected item from RadTabControl
    /// </summary>
    public enum SelectedItemRemoveBehaviour
    {
        /// <summary>
        /// No item will be selected after remove item.
        /// </summary>
        SelectNone,

        /// <summary>
        /// The first item will be selected after remove item.
        /// </summary>
        SelectFirst,

        /// <summary>
        /// The last item will be selected after remove item.
        /// </summary>
        SelectLast,

        /// <summary>
        /// The previous item will be selected after remove item.
        /// </summary>
        SelectPrevious,

        /// <summary>
        /// The next item will be selected after remove item.
        /// </summary>
        SelectNext
    }
}
