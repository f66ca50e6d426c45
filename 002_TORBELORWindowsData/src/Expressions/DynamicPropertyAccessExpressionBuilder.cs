/*
 * Turns a member path such as "Orders[0].Name" into a chain of late-bound dynamic operations, so
 * members are looked up on each item's runtime type rather than resolved against the declared item
 * type. MemberAccessTokenizer splits the path. Each property token wraps the expression built so
 * far in a dynamic get-member, and each indexer token wraps it in a dynamic get-index. Every step
 * is typed as object.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class DynamicPropertyAccessExpressionBuilder : PropertyAccessExpressionBuilder
    {
        /// <summary>
        /// Without a member type the base records object, which matches the object-typed result
        /// that the dynamic chain produces.
        /// </summary>
        public DynamicPropertyAccessExpressionBuilder(System.Type itemType, string memberName)
            : base(itemType, memberName, typeof(object))
        {
        }

        public DynamicPropertyAccessExpressionBuilder(System.Type itemType, string memberName, System.Type memberType)
            : base(itemType, memberName, memberType)
        {
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            if (string.IsNullOrEmpty(this.MemberName))
            {
                return this.ParameterExpression;
            }

            // Starts from the lambda parameter, and each token builds on the previous step, so for
            // "A.B" the result reads B from the value of A.
            Expression expression = this.ParameterExpression;
            var tokens = MemberAccessTokenizer.GetTokens(this.MemberName);
            foreach (var token in tokens)
            {
                var propertyToken = token as PropertyToken;
                if (propertyToken != null)
                {
                    var propertyName = propertyToken.PropertyName;
                    expression = CreatePropertyAccessExpression(expression, propertyName);
                }

                var indexerToken = token as IndexerToken;
                if (indexerToken != null)
                {
                    expression = CreateIndexerAccessExpression(expression, indexerToken);
                }
            }

            return expression;
        }

        private static Expression CreateIndexerAccessExpression(Expression instance, IndexerToken indexerToken)
        {
            var argTypeExpessions = indexerToken.Arguments.Select(arg => Expression.Constant(arg));
            return Expression.Dynamic(new SimpleGetIndexBinder(indexerToken.Arguments.Count), typeof(object), new[] { instance }.Concat(argTypeExpessions));
        }

        private static Expression CreatePropertyAccessExpression(Expression instance, string propertyName)
        {
            return Expression.Dynamic(new SimpleGetMemberBinder(propertyName), typeof(object), instance);
        }
    }
}
