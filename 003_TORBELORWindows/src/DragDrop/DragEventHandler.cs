namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// Represents the <see cref="DragEventArgs"/> method that handles drag events.
    /// </summary>
    public delegate void DragEventHandler(object sender, DragEventArgs e);
}
