/*
 * Defines the Min aggregate and tries to update the current minimum from only the added or removed
 * item. On Add it looks for a Math.Min overload that fits the two runtime types and, if there is
 * none, compares through IComparable.CompareTo. On Remove it keeps the minimum only when it is
 * strictly less than the removed value. Otherwise it returns null so AggregateResult recomputes
 * from all the group's leaves.
 */
using System;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// <para>Can be used to describe methods like System.Linq.Min()
    /// that have different overloads for types like double, int, decimal, etc.</para>
    /// </summary>
    /// <example>
    /// <code>
    /// // Becomes a descriptor for evaluating Min(Price)
    /// // for every group.
    /// var minFunction = new MinFunction()
    /// {
    ///     PropertyName = "Price"
    /// };
    /// </code>
    /// </example>
    public class MinFunction : EnumerableSelectorAggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function 
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal override string AggregateMethodName
        {
            get { return "Min"; }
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
            // With no current minimum to compare against, a full recompute is requested.
            object min = originalAggregateResult.Value;
            if (min == null)
                return null;

            Type minType = min.GetType();

            object val = GetAggregationValue(item);
            // An item without a value cannot change the minimum.
            if (val == null)
                return min;

            Type valType = val.GetType();

            switch (mergeAction)
            {
                case AggregateResultMergeAction.Add:
                    // Reflection search for a public static Math.Min accepting the two runtime
                    // types; types such as string or DateTime have no such overload and go to the
                    // CompareTo branch.
                    MethodInfo minMethodInfo = typeof(Math).GetMethod("Min", new Type[] { minType, valType });
                    if (minMethodInfo != null)
                    {
                        // Example: current minimum 8 and new value 3, both int, gives 3.
                        return minMethodInfo.Invoke(null, new object[] { min, val });
                    }
                    else
                    {
                        MethodInfo compareToMethodInfo = typeof(IComparable).GetMethod("CompareTo");

                        if (compareToMethodInfo != null)
                        {
                            // CompareTo runs on the current minimum with the new value; "pear"
                            // against "apple" is positive, so "apple" becomes the minimum.
                            int compareResult = (int)compareToMethodInfo.Invoke(min, new object[] { val });

                            if (compareResult > 0)
                                return val;
                            else
                                return min;
                        }
                        else
                            return null;
                    }

                case AggregateResultMergeAction.Remove:
                    // Example: minimum 3 with 9 removed keeps 3. Removing 3 is not strictly less,
                    // so the result is null and the group is re-aggregated, since another item may
                    // now be the smallest.
                    bool isMin = (bool)ArithmeticFunctionsCache.GetIsLessThanFunction(minType, valType).Invoke(min, val);
                    return isMin
                        ? min
                        : null;
                // Any other action gives null, which requests a full recompute.
                default:
                    return null;
            }
        }
    }
}
