namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a method that will handle routed events that do not provide specific data 
    /// to their handler and that can be canceled.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">Data about the event.</param>
    public delegate void RadTreeViewDragEndedEventHandler(object sender, RadTreeViewDragEndedEventArgs e);
}
