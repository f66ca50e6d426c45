using System.Windows.Controls;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// This class encapsulates the attached properties required for drag and drop functionality for the ListBox.
    /// </summary>
    /// <seealso cref="ListBoxDragDropHelper">ListBoxDragDropHelper</seealso>
    /// <seealso cref="DragDropBehavior&lt;TState&gt;">DragDropBehavior</seealso>
    public class ListBoxDragDropBehavior : DragDropBehavior<DragDropState>
    {
    }
}
