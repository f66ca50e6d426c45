namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a method that will handle events when a Control property changes.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">Data about the event.</param>
    internal delegate void RadRoutedPropertyChangedEventHandler<T>(object sender, RadRoutedPropertyChangedEventArgs<T> e);
}
