namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// Represents the DragInitialize event handler.
    /// </summary>
    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);
}
