/*
 * Base for builders that read a named member from an item parameter. Subclasses supply the access
 * in CreateMemberAccessExpressionOverride, which is reached only when the member name is not
 * empty.
 */
using System;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal abstract class MemberAccessExpressionBuilderBase : ExpressionBuilderBase
    {
        private readonly string memberName;

        protected abstract Expression CreateMemberAccessExpressionOverride();

        protected MemberAccessExpressionBuilderBase(Type itemType, string memberName)
            : base(itemType)
        {
            this.memberName = memberName;
        }

        public string MemberName
        {
            get { return this.memberName; }
        }

        public Expression CreateMemberAccessExpression()
        {
            if (string.IsNullOrEmpty(this.MemberName))
            {
                // An empty or null name means the item itself, so the lambda becomes an identity
                // such as x => x.
                return this.ParameterExpression;
            }

            return CreateMemberAccessExpressionOverride();
        }

        internal virtual LambdaExpression CreateLambdaExpression()
        {
            return Expression.Lambda(CreateMemberAccessExpression(), this.ParameterExpression);
        }
    }
}
