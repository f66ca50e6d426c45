namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a method that will handle the RadSelectionChanged event of RadTreeView.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">Data about the event.</param>
    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);
}
