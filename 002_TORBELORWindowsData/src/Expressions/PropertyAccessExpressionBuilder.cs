/*
 * Reads a statically typed member path through ExpressionFactory, with the member type fixed at
 * construction.
 */
using System;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class PropertyAccessExpressionBuilder : MemberAccessExpressionBuilderBase
    {
        private readonly Type memberType;

        public Type MemberType
        {
            get { return this.memberType; }
        }

        public PropertyAccessExpressionBuilder(Type itemType, string memberName, Type memberType)
            : base(itemType, memberName)
        {
            this.memberType = memberType;
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            // The lift flag comes from the shared Options, which QueryableExpressionBuilderBase
            // sets from the query provider.
            return ExpressionFactory.MakeMemberAccess(this.ParameterExpression, this.MemberName, this.MemberType, base.Options.LiftMemberAccessToNull);
        }
    }
}
