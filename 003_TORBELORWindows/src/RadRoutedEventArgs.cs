using System.Windows;

namespace TORBELOR.Windows
{
    /// <summary>
    /// Contains state information and event data associated with a routed event.
    /// </summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs()
        {
        }

        public RadRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
