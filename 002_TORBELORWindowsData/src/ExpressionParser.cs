/*
 * Supplies shared constant expressions for true, false, null, the empty string and the filter
 * unset marker, so builders can reuse one node each.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    internal class ExpressionParser
    {
        public ExpressionParser()
        {
        }

        internal static readonly Expression TrueLiteral = Expression.Constant(true);
        internal static readonly Expression FalseLiteral = Expression.Constant(false);
        internal static readonly Expression NullLiteral = Expression.Constant(null);

        internal static readonly Expression EmptyStringLiteral = Expression.Constant(string.Empty);

        /// <summary>
        /// Wraps the same singleton object that UnsetValue returns.
        /// </summary>
        internal static readonly Expression FilterDescriptorUnsetValueLiteral = Expression.Constant(OperatorValueFilterDescriptorBase.UnsetValue);
    }
}
