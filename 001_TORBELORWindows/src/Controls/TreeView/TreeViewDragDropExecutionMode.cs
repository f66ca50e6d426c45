namespace TORBELOR.Windows.Controls.TreeView
{
    /// <summary>
    /// Describes a tree view editing modes.
    /// </summary>
    public enum TreeViewDragDropExecutionMode
    {
        /// <summary>
        /// Apply the drop and allow the user prepare your data.
        /// </summary>
        Legacy,

        /// <summary>
        /// Suspend the drop and allow the user to ready its data.
        /// </summary>
        New
    }
}
