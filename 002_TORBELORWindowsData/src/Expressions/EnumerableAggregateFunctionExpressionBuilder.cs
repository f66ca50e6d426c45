/*
 * Builds a call to an aggregate method, named by the function, that takes only the item sequence.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class EnumerableAggregateFunctionExpressionBuilder : AggregateFunctionExpressionBuilderBase
    {
        public EnumerableAggregateFunctionExpressionBuilder(Expression enumerableExpression, EnumerableAggregateFunction function)
            : base(enumerableExpression, function)
        {
        }

        protected EnumerableAggregateFunction Function
        {
            get { return (EnumerableAggregateFunction)base.Function; }
        }

        public override Expression CreateAggregateExpression()
        {
            // The item type is the only generic argument and the sequence the only argument, so
            // the named method must match that shape, as a count of a group does.
            return Expression.Call(this.Function.ExtensionMethodsType, this.Function.AggregateMethodName, new[] { this.ItemType }, this.EnumerableExpression);
        }
    }
}
