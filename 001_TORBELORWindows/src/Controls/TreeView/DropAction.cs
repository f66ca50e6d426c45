namespace TORBELOR.Windows.Controls.TreeView
{
    /// <summary>
    /// Specifies an action that is allowed to be executed when an item is dropped.
    /// </summary>
    public enum DropAction
    {
        /// <summary>
        /// The element is copied, remaining in its original location.
        /// </summary>
        Copy,

        /// <summary>
        /// The element is moved to the new location.
        /// </summary>
        Move,

        /// <summary>
        /// The element is deleted.
        /// </summary>
        Delete,

        /// <summary>
        /// No action is executed.
        /// </summary>
        None
    }
}
