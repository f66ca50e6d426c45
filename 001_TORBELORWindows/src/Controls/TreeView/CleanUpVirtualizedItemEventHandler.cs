namespace TORBELOR.Windows.Controls.TreeView
{
    /// <summary>
    /// When the ContainerType is changed on the same position from the collection (virtualization is ON)
    /// The old container is cleaned so it can be reused later and a new one is created at the same position.
    /// CleanUpVirtualizedItemEventHandler is a delegate that describes a class handling the CleanUpVirtualizedItem event.
    /// </summary>
    /// <param name="sender">The element that raised this event.</param>
    /// <param name="e">Data about the CleanUpVirtualizedItem event.</param>
    public delegate void CleanUpVirtualizedItemEventHandler(object sender, CleanUpVirtualizedItemEventArgs e);
}
