using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Commands
{
    /// <summary>
    /// The commands of the breadcrumb's items.
    /// </summary>
    public static class RadBreadcrumbCommands
    {
        /// <summary>
        /// Clears the item a breadcrumb bar item has selected in its drop-down.
        /// </summary>
        public static readonly RoutedUICommand ClearSelectedItem = new RoutedUICommand("Clear selected item", "ClearSelectedItem", typeof(RadBreadcrumbCommands));
    }
}
