using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Event data for the routed event that <see cref="RadSelectionChangedEventHandler"/> handles.
    /// </summary>
    public class RadSelectionChangedEventArgs : RadRoutedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
