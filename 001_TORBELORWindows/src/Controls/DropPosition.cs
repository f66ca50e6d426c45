namespace TORBELOR.Windows.Controls
{
    using System;

    /// <summary>
    /// Specifies the position of drop into RadTreeView.
    /// </summary>
    [Flags]
    public enum DropPosition
    {
        /// <summary>
        /// Drag operation in progress and the pointer is in the upper half of the TreeViewItem.
        /// </summary>
        Before = 1 << 0,

        /// <summary>
        /// Drag operation in progress and the pointer is in the center of the TreeViewItem.
        /// </summary>
        Inside = 1 << 1,

        /// <summary>
        /// Drag operation in progress and the pointer is in the lower half of the TreeViewItem.
        /// </summary>
        After = 1 << 2,

        /// <summary>
        /// There is no drop
        /// </summary>
        Undefined = 1 << 3
    }
}
