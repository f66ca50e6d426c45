namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// Represents a method that will be called when a <see cref="DragDropCompletedEventArgs"/> is raised.
    /// </summary>
    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);
}
