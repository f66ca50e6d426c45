namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Encapsulates drag/drop behavior for the ListBox.
    /// </summary>
    public class ListBoxDragDrop : DragDrop<ListBoxDragDropHelper, ListBoxDragDropBehavior, DragDropState>
    {
    }
}
