/*
 * Defines the Average aggregate and updates an existing average from one item. The old average is
 * turned back into a total by multiplying it by the old item count, the item's value is added or
 * subtracted, and the new total is divided by the new count. All arithmetic goes through
 * ArithmeticFunctionsCache, so it works on whatever boxed numeric types the average and the item
 * value have.
 */
using System;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// <para>Can be used to describe methods like System.Linq.Average()
    /// that have different overloads for types like double, int, decimal, etc.</para>
    /// </summary>
    /// <example>
    /// <code>
    /// // Becomes a descriptor for evaluating Avg(Price)
    /// // for every group.
    /// var avgFunction = new AverageFunction()
    /// {
    ///     PropertyName = "Price"
    /// };
    /// </code>
    /// </example>
    public class AverageFunction : EnumerableSelectorAggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function 
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal override string AggregateMethodName
        {
            get { return "Average"; }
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
            // With no current average there is nothing to build on; null makes AggregateResult
            // recompute from the group's leaves.
            object average = originalAggregateResult.Value;
            if (average == null)
                return null;

            Type averageType = average.GetType();

            object next = GetAggregationValue(item);
            // An item without a value leaves the average unchanged.
            if (next == null)
                return average;

            Type nextType = next.GetType();

            // Example: an average of 10.0 over 4 items gives a total of 40.0; adding an item
            // valued 20.0 gives 60.0, and dividing by the new count 5 gives 12.0.
            object sum = ArithmeticFunctionsCache
                .GetMultiplicationFunction(averageType, typeof(int))
                .Invoke(average, originalAggregateResult.ItemCount);

            Func<object, object, object> sumFunction = null;

            // Starts from the count before the change; removing that 20.0 again gives 60.0 - 20.0
            // = 40.0 over 4 items, so 10.0. Through AggregateResult.Update the count never falls
            // to 0 here, because an empty group is cleared before Merge is called.
            int count = originalAggregateResult.ItemCount;
            switch (mergeAction)
            {
                case AggregateResultMergeAction.Add:
                    sumFunction = ArithmeticFunctionsCache.GetAdditionFunction(sum.GetType(), nextType);
                    count++;
                    break;

                case AggregateResultMergeAction.Remove:
                    sumFunction = ArithmeticFunctionsCache.GetSubtractionFunction(sum.GetType(), nextType);
                    count--;
                    break;
            }

            object avgResult = sumFunction.Invoke(sum, next);

            // The division's result type follows the total's type and the int count, converted as
            // CreateFunction decides.
            return ArithmeticFunctionsCache
                .GetDivisionFunction(avgResult.GetType(), typeof(int))
                .Invoke(avgResult, count);
        }
    }
}
