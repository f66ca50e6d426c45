/*
 * Turns a composite filter into an untyped predicate for items of a given runtime type by building
 * the expression over a parameter named item, compiling it and wrapping the typed delegate.
 */
using System;
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    internal static class ICompositeFilterDescriptorExtensions
    {
        public static Func<object, bool> GetFilterFunction(this ICompositeFilterDescriptor filterDescriptors, Type itemType)
        {
            var parameterExpression = Expression.Parameter(itemType, "item");
            var filterExpression = filterDescriptors.CreateFilterExpression(parameterExpression);

            // When the tree is the unset marker, null is returned instead of a predicate, so
            // callers must handle null.
            if (filterExpression.IsFilterDescriptorUnsetValue())
            {
                return null;
            }

            var expression = Expression.Lambda(
                filterExpression,
                parameterExpression)
                .Compile();

            return (Func<object, bool>)FuncExtensions.ToUntypedBooleanFuncMethod.MakeGenericMethod(itemType)
                                                                                .Invoke(null, new object[] { expression });
        }
    }
}
