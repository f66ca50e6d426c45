/*
 * The step of a drag that DragDropOptions.Status names while the older drag-and-drop service asks
 * (the query events) and tells (the info events).
 */
namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// The steps of a drag-and-drop operation.
    /// </summary>
    public enum DragStatus
    {
        /// <summary>No drag is running.</summary>
        None,

        /// <summary>The source is asked whether the drag may start.</summary>
        DragQuery,

        /// <summary>The drag has started.</summary>
        DragInProgress,

        /// <summary>The drag ended with a drop.</summary>
        DragComplete,

        /// <summary>The drag was cancelled.</summary>
        DragCancel,

        /// <summary>The source is asked whether it may be dropped on the destination.</summary>
        DropSourceQuery,

        /// <summary>The destination is asked whether it takes the drop.</summary>
        DropDestinationQuery,

        /// <summary>Both agreed: a drop here is possible.</summary>
        DropPossible,

        /// <summary>A drop here is not possible.</summary>
        DropImpossible,

        /// <summary>The payload was dropped on the destination.</summary>
        DropComplete,
    }
}
