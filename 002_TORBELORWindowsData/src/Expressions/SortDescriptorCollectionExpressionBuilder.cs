/*
 * Applies a sequence of sort descriptors to a queryable by chaining calls to Queryable ordering
 * methods through its provider. The first descriptor starts the ordering and each later one
 * refines it, so [Name ascending, Age descending] becomes OrderBy(param =>
 * param.Name).ThenByDescending(param => param.Age).
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class SortDescriptorCollectionExpressionBuilder : QueryableExpressionBuilderBase
    {
        private readonly IEnumerable<ISortDescriptor> sortDescriptors;

        public SortDescriptorCollectionExpressionBuilder(IQueryable queryable, IEnumerable<ISortDescriptor> sortDescriptors)
            : base(queryable)
        {
            this.sortDescriptors = sortDescriptors;
        }

        public IQueryable Sort()
        {
            IQueryable processedQueryable = Queryable;

            bool isFirst = true;
            // Null or empty descriptors return the source queryable unchanged.
            if (sortDescriptors != null)
            {
                foreach (ISortDescriptor sortDescriptor in sortDescriptors)
                {
                    var descriptor = sortDescriptor as DescriptorBase;
                    // Options go to the descriptor before it builds its key expression.
                    if (descriptor != null) PropagateExpressionBuilderOptions(descriptor);

                    var parameterExpression = Expression.Parameter(processedQueryable.ElementType, "param");

                    LambdaExpression sortKeySelector = Expression.Lambda(
                        sortDescriptor.CreateSortKeyExpression(parameterExpression), parameterExpression);

                    string sortMethodName = string.Empty;
                    if (isFirst)
                    {
                        // ThenBy methods take an ordered query, so only the first call may use
                        // OrderBy.
                        sortMethodName = sortDescriptor.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "OrderBy" : "OrderByDescending";
                        isFirst = false;
                    }
                    else
                    {
                        sortMethodName = sortDescriptor.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ThenBy" : "ThenByDescending";
                    }

                    // The generic arguments are the element type and the key's type, taken from
                    // the built body. The selector is quoted because Queryable methods expect an
                    // expression tree, not a delegate.
                    processedQueryable = processedQueryable.Provider
                        .CreateQuery(Expression.Call(
                            typeof(Queryable),
                            sortMethodName,
                            new[] { processedQueryable.ElementType, sortKeySelector.Body.Type },
                            new Expression[] { processedQueryable.Expression, Expression.Quote(sortKeySelector) }
                            ));
                }
            }

            return processedQueryable;
        }
    }
}
