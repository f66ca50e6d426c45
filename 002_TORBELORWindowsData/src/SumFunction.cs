/*
 * Defines the Sum aggregate and updates an existing total from one item: the item's value is added
 * on Add and subtracted on Remove. The operator is a compiled delegate from
 * ArithmeticFunctionsCache chosen for the runtime types of the total and the value, so totals of
 * int, double, decimal and similar types all go through the same code.
 */
using System;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// <para>Can be used to describe methods like System.Linq.Sum()
    /// that have different overloads for types like double, int, decimal, etc.</para>
    /// </summary>
    /// <example>
    /// <code>
    /// // Becomes a descriptor for evaluating Sum(Price)
    /// // for every group.
    /// var sumFunction = new SumFunction()
    /// {
    ///     PropertyName = "Price"
    /// };
    /// </code>
    /// </example>
    public class SumFunction : EnumerableSelectorAggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function 
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal override string AggregateMethodName
        {
            get { return "Sum"; }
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
            object result = originalAggregateResult.Value;
            // With no current total the merge cannot proceed; null makes AggregateResult recompute
            // over all the leaves.
            if (result == null)
                return null;

            Type resultType = result.GetType();

            object next = GetAggregationValue(item);
            // An item without a value leaves the total as it is.
            if (next == null)
                return result;

            Type nextType = next.GetType();

            Func<object, object, object> func = null;

            switch (mergeAction)
            {
                case AggregateResultMergeAction.Add:
                    // The total is the left operand and the item value the right: a decimal total
                    // of 150.00 plus 25.50 gives 175.50.
                    func = ArithmeticFunctionsCache.GetAdditionFunction(resultType, nextType);
                    break;
                case AggregateResultMergeAction.Remove:
                    // Removing that 25.50 from 175.50 gives 150.00 again.
                    func = ArithmeticFunctionsCache.GetSubtractionFunction(resultType, nextType);
                    break;
            }

            // The result has the compiled operator's type, which differs from the old total's type
            // when CreateFunction converted the total to the item value's type.
            return func.Invoke(result, next);
        }
    }
}
