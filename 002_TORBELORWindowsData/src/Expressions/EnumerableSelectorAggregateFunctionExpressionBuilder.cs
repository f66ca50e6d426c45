/*
 * Gives the selector of a selector aggregate: a lambda reading the function's PropertyName from an
 * item.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class EnumerableSelectorAggregateFunctionExpressionBuilder : EnumerableSelectorAggregateFunctionExpressionBuilderBase
    {
        public EnumerableSelectorAggregateFunctionExpressionBuilder(Expression enumerableExpression, EnumerableSelectorAggregateFunction function)
            : base(enumerableExpression, function)
        {
        }

        protected override LambdaExpression CreateMemberSelectorExpression()
        {
            var builder = ExpressionBuilderFactory.MemberAccess(this.ItemType, null, this.Function.PropertyName);
            builder.Options.CopyFrom(this.Options);
            return builder.CreateLambdaExpression();
        }
    }
}
