/*
 * Produces the identity lambda x => x over the item type, using one parameter as both input and
 * body.
 */
using System;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class IdentityExpressionBuilder : ExpressionBuilderBase
    {
        public IdentityExpressionBuilder(Type itemType)
            : base(itemType)
        {
        }

        internal LambdaExpression CreateLambdaExpression()
        {
            return Expression.Lambda(this.ParameterExpression, this.ParameterExpression);
        }
    }
}
