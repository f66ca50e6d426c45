/*
 * Holds one shared routed command named ToggleExpandCollapse, created once by the static
 * constructor, so every binding uses the same instance.
 */
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    public static class RadTreeViewCommands
    {
        static RadTreeViewCommands()
        {
            RadTreeViewCommands.ToggleExpandCollapse = new RoutedCommand("ToggleExpandCollapse", typeof(RadTreeViewCommands));
        }

        public static RoutedCommand ToggleExpandCollapse { get; private set; }
    }
}
