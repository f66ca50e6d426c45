/*
 * Holds one drag-and-drop snapshot: the dragged items, the source and destination lists, the Ctrl
 * and Shift key states, and the insert position, which starts at -1.
 */
using System.Collections;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    public class DragDropState
    {
        public DragDropState()
        {
            InsertIndex = -1;
        }

        public IEnumerable DraggedItems { get; protected internal set; }
        public IList DestinationItemsSource { get; protected internal set; }
        public IList SourceItemsSource { get; protected internal set; }

        public bool IsControlDown { get; protected internal set; }
        public bool IsShiftDown { get; protected internal set; }
        /// <summary>
        /// This compares list references, and a null source list never counts as the same control.
        /// </summary>
        public bool IsSameControl { get { return SourceItemsSource != null && DestinationItemsSource == SourceItemsSource; } }

        public int InsertIndex { get; set; }
    }
}
