using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The commands of a window's title bar and of its dialog buttons.
    /// </summary>
    public static class WindowCommands
    {
        public static readonly RoutedUICommand Close = new RoutedUICommand("Close", "Close", typeof(WindowCommands));
        public static readonly RoutedUICommand Minimize = new RoutedUICommand("Minimize", "Minimize", typeof(WindowCommands));
        public static readonly RoutedUICommand Maximize = new RoutedUICommand("Maximize", "Maximize", typeof(WindowCommands));
        public static readonly RoutedUICommand Restore = new RoutedUICommand("Restore", "Restore", typeof(WindowCommands));
        public static readonly RoutedUICommand Confirm = new RoutedUICommand("OK", "Confirm", typeof(WindowCommands));
        public static readonly RoutedUICommand Cancel = new RoutedUICommand("Cancel", "Cancel", typeof(WindowCommands));

        /// <summary>
        /// Makes sure the commands exist before a class handler is registered for one of them.
        /// </summary>
        public static void EnsureCommandsClassLoaded()
        {
        }
    }
}
