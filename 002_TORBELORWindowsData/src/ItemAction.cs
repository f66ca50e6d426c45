/*
 * What happened to an item of a grouped view. Add and Remove have the same values as in
 * AggregateResultMergeAction, into which AggregateResult casts them.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes a change of an item.
    /// </summary>
    public enum ItemAction
    {
        /// <summary>
        /// The item was added.
        /// </summary>
        Add = 0,

        /// <summary>
        /// The item was removed.
        /// </summary>
        Remove = 1,

        /// <summary>
        /// The item was edited.
        /// </summary>
        Edit = 2
    }
}
