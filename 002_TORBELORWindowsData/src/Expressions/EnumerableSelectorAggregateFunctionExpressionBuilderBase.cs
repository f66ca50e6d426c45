/*
 * Builds an aggregate method call that takes the item sequence plus a member selector lambda,
 * which each subclass supplies. CreateAggregateExpression gets the selector first, derives the
 * generic arguments from the selector's result type, and calls the static method on the function's
 * extension type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal abstract class EnumerableSelectorAggregateFunctionExpressionBuilderBase : AggregateFunctionExpressionBuilderBase
    {
        public EnumerableSelectorAggregateFunctionExpressionBuilderBase(Expression enumerableExpression, EnumerableSelectorAggregateFunction function)
            : base(enumerableExpression, function)
        {
        }

        protected EnumerableSelectorAggregateFunction Function
        {
            get { return (EnumerableSelectorAggregateFunction)base.Function; }
        }

        public override Expression CreateAggregateExpression()
        {
            var memberSelectorExpression = this.CreateMemberSelectorExpression();
            return this.CreateMethodCallExpression(memberSelectorExpression);
        }

        protected abstract LambdaExpression CreateMemberSelectorExpression();

        private Expression CreateMethodCallExpression(LambdaExpression memberSelectorExpression)
        {
            var memberTypes = this.GetMethodArgumentsTypes(memberSelectorExpression);
            return Expression.Call(this.Function.ExtensionMethodsType, this.Function.AggregateMethodName, memberTypes.ToArray(), this.EnumerableExpression, memberSelectorExpression);
        }

        private IEnumerable<Type> GetMethodArgumentsTypes(LambdaExpression memberSelectorExpression)
        {
            yield return this.ItemType;
            // A numeric selector adds no type argument, which matches overloads such as
            // Enumerable.Sum<TSource>(source, Func<TSource, int>). Any other result type, such as
            // string for Max, is added as the second type argument.
            if (!memberSelectorExpression.Body.Type.IsNumericType())
            {
                yield return memberSelectorExpression.Body.Type;
            }
        }
    }
}
