/*
 * Routed event data carrying the new Orientation, which is fixed at construction. The constructor
 * passes the routed event before the source to the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.PanelBar
{
    public class OrientationChangedEventArgs : RadRoutedEventArgs
    {
        public Orientation Orientation { get; private set; }

        public OrientationChangedEventArgs(object source, Orientation orientation, RoutedEvent routedEvent)
            : base(routedEvent, source)
        {
            this.Orientation = orientation;
        }
    }
}
