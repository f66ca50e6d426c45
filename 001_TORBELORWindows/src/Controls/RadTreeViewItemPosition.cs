namespace TORBELOR.Windows.Controls
{
    using System;

    /// <summary>
    /// Specifies a visual position of an item drop.
    /// </summary>
    [Flags]
    [ObsoleteAttribute("This enum will be removed. Not used by the code.", false)]
    public enum RadTreeViewItemPosition
    {
        /// <summary>
        /// Drag operation in progress and the pointer is in the upper half of the TreeViewItem.
        /// </summary>
        Top = 1 << 0, // 1

        /// <summary>
        /// Drag operation in progress and the pointer is in the center of the TreeViewItem.
        /// </summary>
        Middle = 1 << 1, // 2

        /// <summary>
        /// Drag operation in progress and the pointer is in the lower half of the TreeViewItem.
        /// </summary>
        Bottom = 1 << 2, // 4
    }
}
