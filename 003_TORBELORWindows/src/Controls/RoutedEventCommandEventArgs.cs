using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The data of a routed event raised by a <see cref="RoutedEventCommand"/>.
    /// </summary>
    public class RoutedEventCommandEventArgs : RadRoutedEventArgs
    {
        public RoutedEventCommandEventArgs(RoutedEvent routedEvent, object source, object commandParameter, bool appliesToAll)
            : base(routedEvent, source)
        {
            this.CommandParameter = commandParameter;
            this.AppliesToAll = appliesToAll;
        }

        /// <summary>
        /// Gets the parameter the command was executed with.
        /// </summary>
        public object CommandParameter { get; private set; }

        /// <summary>
        /// Gets a value indicating whether every handler on the route should act on the event, so a
        /// handler that acts leaves it unhandled.
        /// </summary>
        public bool AppliesToAll { get; private set; }
    }
}
