using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Event data for the routed event that <see cref="DropDownEventHandler"/> handles.
    /// </summary>
    public class DropDownEventArgs : RadRoutedEventArgs
    {
        public DropDownEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
