/*
 * One group of a grouped query: its key, item count, items (data items, or the subgroups when
 * HasSubgroups) and the values of its aggregate functions, held in a generated class with one
 * property per function name.
 */
using System.Collections;
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a group produced by grouping a query, with its aggregate values.
    /// </summary>
    public class AggregateFunctionsGroup
    {
        private AggregateResultCollection aggregateResults;

        /// <summary>
        /// Gets or sets the key shared by the items of the group.
        /// </summary>
        public object Key { get; set; }

        /// <summary>
        /// Gets or sets the number of data items in the group.
        /// </summary>
        public int ItemCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="Items"/> holds subgroups.
        /// </summary>
        public bool HasSubgroups { get; set; }

        /// <summary>
        /// Gets or sets the data items, or the subgroups when <see cref="HasSubgroups"/> is true.
        /// </summary>
        public IEnumerable Items { get; set; }

        /// <summary>
        /// Gets or sets the object holding one property per aggregate function name.
        /// </summary>
        public object AggregateFunctionsProjection { get; set; }

        /// <summary>
        /// Gets the results of the given functions for this group.
        /// </summary>
        public AggregateResultCollection GetAggregateResults(IEnumerable<AggregateFunction> functions)
        {
            if (this.aggregateResults != null)
            {
                return this.aggregateResults;
            }

            var results = new AggregateResultCollection();
            if (functions != null)
            {
                foreach (var function in functions)
                {
                    results.Add(new AggregateResult(this.GetProjectedValue(function.FunctionName), this.ItemCount, function));
                }
            }

            return results;
        }

        /// <summary>
        /// Sets results computed elsewhere, which <see cref="GetAggregateResults"/> then returns.
        /// </summary>
        internal void SetAggregateResult(AggregateResultCollection results)
        {
            this.aggregateResults = results;
        }

        private object GetProjectedValue(string functionName)
        {
            if (this.AggregateFunctionsProjection == null)
            {
                return null;
            }

            var property = this.AggregateFunctionsProjection.GetType().GetProperty(functionName);
            return property != null ? property.GetValue(this.AggregateFunctionsProjection, null) : null;
        }
    }
}
