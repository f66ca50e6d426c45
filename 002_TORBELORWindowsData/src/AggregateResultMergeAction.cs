/*
 * How one item changes an aggregate result; the values match ItemAction's.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes how an item is merged into an aggregate result.
    /// </summary>
    public enum AggregateResultMergeAction
    {
        /// <summary>
        /// The item is added to the aggregated items.
        /// </summary>
        Add = 0,

        /// <summary>
        /// The item is removed from the aggregated items.
        /// </summary>
        Remove = 1
    }
}
