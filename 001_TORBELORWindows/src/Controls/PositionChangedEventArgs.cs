using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Event data for the routed event that <see cref="PositionChangedEventHandler"/> handles.
    /// </summary>
    public class PositionChangedEventArgs : RadRoutedEventArgs
    {
        public PositionChangedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
