/*
 * What happened to the groups of a view.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes the action that caused a group collection change.
    /// </summary>
    public enum NotifyGroupCollectionChangedAction
    {
        /// <summary>
        /// A group was added.
        /// </summary>
        Add,

        /// <summary>
        /// A group was removed.
        /// </summary>
        Remove,

        /// <summary>
        /// The content of a group changed.
        /// </summary>
        GroupChange
    }
}
