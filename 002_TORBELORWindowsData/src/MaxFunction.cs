/*
 * Defines the Max aggregate and tries to update the current maximum from only the added or removed
 * item. On Add it looks for a Math.Max overload that fits the two runtime types and, if there is
 * none, compares through IComparable.CompareTo. On Remove it keeps the maximum only when it is
 * strictly greater than the removed value. Otherwise it returns null so AggregateResult recomputes
 * from all the group's leaves.
 */
using System;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// <para>Can be used to describe methods like System.Linq.Max()
    /// that have different overloads for types like double, int, decimal, etc.</para>
    /// </summary>
    /// <example>
    /// <code>
    /// // Becomes a descriptor for evaluating Max(Price)
    /// // for every group.
    /// var maxFunction = new MaxFunction()
    /// {
    ///     PropertyName = "Price"
    /// };
    /// </code>
    /// </example>
    public class MaxFunction : EnumerableSelectorAggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function 
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal override string AggregateMethodName
        {
            get { return "Max"; }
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
            // With no current maximum to compare against, a full recompute is requested.
            object max = originalAggregateResult.Value;
            if (max == null)
                return null;

            Type maxType = max.GetType();

            object val = GetAggregationValue(item);
            // An item without a value cannot change the maximum.
            if (val == null)
                return max;

            Type valType = val.GetType();

            switch (mergeAction)
            {
                case AggregateResultMergeAction.Add:
                    // Reflection search for a public static Math.Max accepting the two runtime
                    // types; types such as string or DateTime have no such overload and go to the
                    // CompareTo branch.
                    MethodInfo minMethodInfo = typeof(Math).GetMethod("Max", new Type[] { maxType, valType });
                    if (minMethodInfo != null)
                    {
                        // Example: current maximum 8 and new value 12, both int, gives 12.
                        return minMethodInfo.Invoke(null, new object[] { max, val });
                    }
                    else
                    {
                        MethodInfo compareToMethodInfo = typeof(IComparable).GetMethod("CompareTo");

                        if (compareToMethodInfo != null)
                        {
                            // CompareTo runs on the current maximum with the new value; "apple"
                            // against "pear" is negative, so "pear" becomes the maximum.
                            int compareResult = (int)compareToMethodInfo.Invoke(max, new object[] { val });
                            if (compareResult < 0)
                                return val;
                            else
                                return max;
                        }
                        else
                            return null;
                    }
                case AggregateResultMergeAction.Remove:
                    // Example: maximum 12 with 5 removed keeps 12. Removing 12 is not strictly
                    // greater, so the result is null and the group is re-aggregated, since another
                    // item may now be the largest.
                    bool isMax = (bool)ArithmeticFunctionsCache.GetIsGreaterThanFunction(maxType, valType).Invoke(max, val);
                    return isMax
                        ? max
                        : null;
                // Any other action gives null, which requests a full recompute.
                default:
                    return null;
            }
        }
    }
}
