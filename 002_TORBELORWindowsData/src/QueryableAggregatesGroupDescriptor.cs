/*
 * Places every item into one group by returning the constant 1 as the key, so grouping with it
 * yields a single group that carries the supplied aggregate functions.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    internal class QueryableAggregatesGroupDescriptor : GroupDescriptorBase, IAggregateFunctionsProvider
    {
        private readonly IEnumerable<AggregateFunction> aggregateFunctions;

        public QueryableAggregatesGroupDescriptor(IEnumerable<AggregateFunction> aggregateFunctions)
        {
            // The sequence is stored by reference and enumerated only when read, so changes to a
            // lazy source appear later.
            this.aggregateFunctions = aggregateFunctions;
        }

        public IEnumerable<AggregateFunction> AggregateFunctions
        {
            get { return this.aggregateFunctions; }
        }

        protected override Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            // Every item gets the same int key, 1, so GroupInfo closes GroupingImpl over int.
            return Expression.Constant(1);
        }
    }
}
