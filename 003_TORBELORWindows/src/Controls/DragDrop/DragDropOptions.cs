/*
 * The state of one drag of the older drag-and-drop service, handed to every query and info event:
 * what is dragged from where to where, the step it is at (Status), and the cue, cursor and effects
 * that handlers may set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Describes a running drag-and-drop operation.
    /// </summary>
    public class DragDropOptions
    {
        public DragDropOptions()
        {
            this.ParticipatingVisualRoots = new List<UIElement>();
        }

        /// <summary>
        /// Gets the element the drag started from.
        /// </summary>
        public FrameworkElement Source { get; internal set; }

        /// <summary>
        /// Gets the drop target under the pointer, or null.
        /// </summary>
        public FrameworkElement Destination { get; internal set; }

        /// <summary>
        /// Gets or sets what is shown under the pointer while dragging.
        /// </summary>
        public object DragCue { get; set; }

        /// <summary>
        /// Gets or sets the dragged data.
        /// </summary>
        public object Payload { get; set; }

        /// <summary>
        /// Gets the step the drag is at.
        /// </summary>
        public DragStatus Status { get; internal set; }

        /// <summary>
        /// Gets or sets the effects a native drop target is offered; null leaves them to the drag.
        /// </summary>
        public DragDropEffects? Effects { get; set; }

        /// <summary>
        /// Gets or sets the cursor shown while dragging; null for the default.
        /// </summary>
        public Cursor CurrentCursor { get; set; }

        /// <summary>
        /// Gets the pointer position in the root of the source's window.
        /// </summary>
        public Point CurrentDragPoint { get; internal set; }

        /// <summary>
        /// Gets the pointer position in the destination.
        /// </summary>
        public Point RelativeDragPoint { get; internal set; }

        /// <summary>
        /// Gets the point the drag started at, in the root of the source's window.
        /// </summary>
        public Point MouseClickPoint { get; internal set; }

        /// <summary>
        /// Gets the data object of a native drop, or null.
        /// </summary>
        public IDataObject DropDataObject { get; internal set; }

        /// <summary>
        /// Gets the roots of other visual trees (popups) whose elements may take the drop too.
        /// </summary>
        public IList<UIElement> ParticipatingVisualRoots { get; private set; }
    }
}
