namespace TORBELOR.Windows.Controls.Breadcrumb
{
    /// <summary>
    /// Specifies the supported types of items used in RadBreadcrumb control.
    /// </summary>
    public enum RadBreadcrumbItemType
    {
        /// <summary>
        /// Use BarItem to skip processing the item as a DropDownItem by the RadBreadcrumb.
        /// </summary>
        BarItem = 0,

        /// <summary>
        /// Use DropDownItem to instruct RadBreadcrumb to handle the item as a DropDownItem.
        /// </summary>
        DropDownItem = 1,
    }
}
