/*
 * Exposes two shared popup commands, Close and CloseAll, as read-only static properties over
 * private fields. Both are built on one bubbling Close routed event registered for this type, and
 * they differ only in the boolean passed to RoutedEventCommand.
 */
using System;

using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines commands for the RadPopup class.
    /// </summary>
    public static class PopupCommands
    {
        /// <summary>
        /// Gets the command that raises the Close routed event for a single popup.
        /// </summary>
        public static ICommand Close
        {
            get { return PopupCommands.closeCommand; }
        }

        /// <summary>
        /// Gets the command that raises the Close routed event for all related popups.
        /// </summary>
        public static ICommand CloseAll
        {
            get { return closeAllCommand; }
        }

        /// <summary>
        /// Identifies the Close routed event.
        /// </summary>
        internal static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventCommandEventArgs>), typeof(PopupCommands));
        /// <summary>
        /// Static initializers run in textual order, so CloseEvent must stay declared above these
        /// fields or the commands would be built with a null event.
        /// </summary>
        private static ICommand closeCommand = new RoutedEventCommand(CloseEvent, false);
        private static ICommand closeAllCommand = new RoutedEventCommand(CloseEvent, true);
    }
}
