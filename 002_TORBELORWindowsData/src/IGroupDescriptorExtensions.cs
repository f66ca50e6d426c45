/*
 * Builds the grouping key and the group-sort key for a runtime item type from a descriptor's
 * expression hooks. For the key, a parameter named item of the item type goes to
 * CreateGroupKeyExpression, is wrapped in a lambda and is compiled into an untyped function. For
 * the sort key, a parameter of type IGrouping<key type, item type> goes to
 * CreateGroupSortExpression. Every call rebuilds its expression trees from scratch, so each helper
 * costs a full expression build.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    ///     <see cref="IGroupDescriptor"/> extensions.
    /// </summary>
    internal static class IGroupDescriptorExtensions
    {
        private static LambdaExpression GetGroupKeyLambda(
            this IGroupDescriptor groupDescriptor, Type itemType)
        {
            var parameterExpression = Expression.Parameter(itemType, "item");
            var berSelector = groupDescriptor.CreateGroupKeyExpression(parameterExpression);
            if (berSelector != null)
            {
                return Expression.Lambda(berSelector, parameterExpression);
            }
            // A descriptor may return no key expression; callers then receive null instead of a
            // lambda.
            return null;
        }

        public static Func<object, object> GetGroupKeyFunction(
            this IGroupDescriptor groupDescriptor, Type itemType)
        {
            var expr = groupDescriptor.GetGroupKeyLambda(itemType);
            return BindingToExpressionHelper.CreateUntypedMemberAccessFunc(expr);
        }

        public static Type GetGroupKeyType(
            this IGroupDescriptor groupDescriptor, Type itemType)
        {
            var parameterExpression = Expression.Parameter(itemType, "item");
            // This repeats the key-expression build but keeps only the result type. For example, a
            // string member gives string, or MemberType when GroupDescriptor added a conversion.
            var berSelector = groupDescriptor.CreateGroupKeyExpression(parameterExpression);
            if (berSelector == null)
            {
                return null;
            }
            return berSelector.Type;
        }

        public static Func<object, object> GetGroupSortKeyFunction(
            this IGroupDescriptor groupDescriptor, Type itemType)
        {
            var groupKeyLambda = groupDescriptor.GetGroupKeyLambda(itemType);
            // groupKeyLambda is dereferenced directly, so this helper needs the descriptor to
            // produce a key expression.
            var groupKeyType = groupKeyLambda.Body.Type;

            // For an int key and Order items the parameter is IGrouping<int, Order>, which
            // GroupingImpl<int, Order> built by GroupInfo implements, so the compiled function can
            // be applied to those groups.
            var parameterExpression = Expression.Parameter(typeof (IGrouping<,>).MakeGenericType(groupKeyType, itemType), "grouping");
            var rberSelector = groupDescriptor.CreateGroupSortExpression(parameterExpression);

            var fnKeySelector = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(
                Expression.Lambda(rberSelector, parameterExpression));

            return fnKeySelector;
        }

        public static Type GetGroupSortKeyType(
            this IGroupDescriptor groupDescriptor, Type itemType)
        {
            var groupKeyLambda = groupDescriptor.GetGroupKeyLambda(itemType);
            var groupKeyType = groupKeyLambda.Body.Type;

            var parameterExpression = Expression.Parameter(typeof(IGrouping<,>).MakeGenericType(groupKeyType, itemType), "grouping");
            // Same parameter construction as the sort key function, so the type reported here
            // matches what that function returns.
            var rberSelector = groupDescriptor.CreateGroupSortExpression(parameterExpression);

            return rberSelector.Type;
        }
    }
}
