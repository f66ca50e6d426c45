namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a method that will handle <see cref="RadBreadcrumb.PositionChanged"/> event.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">Data about the event.</param>
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}
