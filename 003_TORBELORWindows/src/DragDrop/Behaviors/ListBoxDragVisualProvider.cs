namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Provider responsible for the drag visual used in ListBox scenarios.
    /// </summary>
    public class ListBoxDragVisualProvider : DefaultDragVisualProvider
    {
        internal override DragVisual GetDragVisual()
        {
            return new ListBoxDragVisual();
        }
    }
}
