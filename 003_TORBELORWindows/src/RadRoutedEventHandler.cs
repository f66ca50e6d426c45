using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows
{
    /// <summary>
    /// Represents the method that will handle a routed event that is a wrapper around a <see cref="T:System.Windows.RoutedEvent"/>.
    /// </summary>
    /// <param name="sender">The object where the event handler is attached.</param>
    /// <param name="e">The event data for the event.</param>
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}
