/*
 * Defines the Count aggregate, whose value is the number of items in a group. Its merge ignores
 * the item itself and moves the previous ItemCount up or down by one, so adding or removing an
 * item needs no recount.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// When used as a group descriptor aggregate like this:
    /// <code>new CountFunction()</code>
    /// represents an expression evaluating Count() for every group.
    /// </summary>
    public class CountFunction : EnumerableAggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal override string AggregateMethodName
        {
            get { return "Count"; }
        }

        /// <summary>
        /// Merges the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="mergeAction">The merge action.</param>
        /// <param name="originalAggregateResult">The original aggregate result.</param>
        /// <param name="group">The group, to which the QueryableCollectionView item
        /// being merged in belongs.</param>
        /// <returns></returns>
        public override object Merge(object item, AggregateResultMergeAction mergeAction,
            AggregateResult originalAggregateResult, QueryableCollectionViewGroup group)
        {
            // Any action other than Add counts as a removal. Example: ItemCount 7 gives 8 on Add
            // and 6 on Remove; the result is never null, so AggregateResult.Update always takes
            // it.
            if (mergeAction == AggregateResultMergeAction.Add)
                return originalAggregateResult.ItemCount + 1;
            else
                return originalAggregateResult.ItemCount - 1;
        }
    }
}
