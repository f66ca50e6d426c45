/*
 * Small questions about expression trees.
 */
using System;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal static class ExpressionExtensions
    {
        /// <summary>
        /// Gives the member access in the lambda's body, looking through a conversion to object;
        /// null when the body is no member access.
        /// </summary>
        public static MemberExpression AsMemberExpression(this Expression<Func<object>> expression)
        {
            var body = expression.Body;
            var unary = body as UnaryExpression;
            if (unary != null && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            return body as MemberExpression;
        }

        /// <summary>
        /// Whether the expression is the marker a filter returns when it has nothing to filter by.
        /// </summary>
        public static bool IsFilterDescriptorUnsetValue(this Expression expression)
        {
            var constant = expression as ConstantExpression;
            return constant != null && constant.Value == OperatorValueFilterDescriptorBase.UnsetValue;
        }
    }
}
