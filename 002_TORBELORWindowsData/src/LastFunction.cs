/*
 * Defines the Last aggregate, which yields the group's last item through LastOrDefault when
 * computed in full. On add or remove it ignores the changed item and reads the last leaf directly
 * from the group.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Provides an implementation of aggregation function, that
    /// returns an item at the last group index. The result it provides
    /// is an AggregateResult, which provides grouped value at
    /// Value property.
    /// </summary>
    public class LastFunction : EnumerableAggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function 
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal override string AggregateMethodName
        {
            get { return "LastOrDefault"; }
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
            // Any item returned becomes the new Value; a null result makes AggregateResult.Update
            // fall back to a full recompute.
            return group.LastLeaf();
        }
    }
}
