using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Event data for a routed event that its handlers can cancel.
    /// </summary>
    public class CancelRoutedEventArgs : RadRoutedEventArgs
    {
        public CancelRoutedEventArgs()
        {
        }

        public CancelRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the action that raised the event is canceled.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
