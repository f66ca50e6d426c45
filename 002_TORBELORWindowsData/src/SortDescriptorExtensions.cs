/*
 * Helpers over ISortDescriptor that convert it to a SortDescription and toggle its direction. They
 * also turn its key expression into a key function or key type for a given item type. Both key
 * helpers build a fresh parameter named item of that type and ask the descriptor for its key
 * expression. The resulting lambda goes to BindingToExpressionHelper to get an untyped function.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal static class SortDescriptorExtensions
    {
        internal static SortDescription? AsSortDescription(this ISortDescriptor sortDescriptor)
        {
            var sortDescriptorBase = sortDescriptor as SortDescriptorBase;
            if (sortDescriptorBase != null)
            {
                return sortDescriptorBase.ToSortDescription();
            }

            // Descriptors not derived from SortDescriptorBase have no SortDescription form.
            return null;
        }

        internal static void CycleSortDirection( this ISortDescriptor descriptor )
        {
            descriptor.SortDirection = GetNextSortDirection( descriptor.SortDirection );
        }

        private static ListSortDirection GetNextSortDirection( ListSortDirection sortDirection )
        {
            // Ascending becomes Descending, and Descending or any other value becomes Ascending,
            // so repeated calls alternate.
            switch( sortDirection )
            {
                case ListSortDirection.Ascending:
                    return ListSortDirection.Descending;
                case ListSortDirection.Descending:
                default:
                    return ListSortDirection.Ascending;
            }
        }

        public static Func<object, object> GetSortKeyFunction(this ISortDescriptor sortDescriptor, Type itemType)
        {
            return BindingToExpressionHelper.CreateUntypedMemberAccessFunc( sortDescriptor.GetSortKeyLambda( itemType ) );
        }

        private static LambdaExpression GetSortKeyLambda(this ISortDescriptor sortDescriptor, Type itemType)
        {
            var parameterExpression = Expression.Parameter(itemType, "item");
            var sortKeyExpression = sortDescriptor.CreateSortKeyExpression( parameterExpression );

            if (sortKeyExpression != null)
            {
                return Expression.Lambda(sortKeyExpression, new ParameterExpression[] { parameterExpression });
            }

            // A null key expression yields a null lambda.
            return null;
        }

        public static Type GetSortKeyType(this ISortDescriptor sortDescriptor, Type itemType)
        {
            var parameterExpression = Expression.Parameter(itemType, "item");
            var sortKeyExpression = sortDescriptor.CreateSortKeyExpression( parameterExpression );

            // For the default key of SortDescriptorBase, this is itemType itself; the result is
            // null when there is no key expression.
            if( sortKeyExpression != null )
                return sortKeyExpression.Type;

            return null;
        }
    }
}
