namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the role of a RadMenuItem. 
    /// </summary>
    public enum MenuItemRole
    {
        /// <summary>
        /// Specified for a top level items.
        /// </summary>
        TopLevelItem = 0,

        /// <summary>
        /// Specified for a top level items with sub items.
        /// </summary>
        TopLevelHeader = 1,

        /// <summary>
        /// Specifies for a menu item which is a submenu.
        /// </summary>
        SubmenuItem = 2,

        /// <summary>
        /// Specified for a menu item which is a submenu header.
        /// </summary>
        SubmenuHeader = 3,

        /// <summary>
        /// Specifies that the menu item serves as a separator.
        /// </summary>
        Separator = 4,
    }
}
