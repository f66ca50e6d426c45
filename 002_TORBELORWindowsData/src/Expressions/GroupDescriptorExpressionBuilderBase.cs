/*
 * Base of the builders of one grouping level: GroupBy the key, then OrderBy the group sort key when
 * a direction is set, then Select the result. The queryable can be replaced before CreateQuery, so
 * an outer level can hand an inner one the items of the current group.
 */
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal abstract class GroupDescriptorExpressionBuilderBase : QueryableExpressionBuilderBase
    {
        protected GroupDescriptorExpressionBuilderBase(IQueryable queryable)
            : base(queryable)
        {
            this.Queryable = queryable;
        }

        public new IQueryable Queryable { get; set; }

        protected abstract ListSortDirection? SortDirection { get; }

        protected abstract LambdaExpression GroupKeySelectorExpression { get; }

        protected abstract LambdaExpression GroupSortKeySelectorExpression { get; }

        protected abstract LambdaExpression ResultSelectorExpression { get; }

        public IQueryable CreateQuery()
        {
            var keySelector = this.GroupKeySelectorExpression;
            Expression query = Expression.Call(typeof(Queryable), "GroupBy",
                new[] { this.ItemType, keySelector.Body.Type },
                this.Queryable.Expression, Expression.Quote(keySelector));

            var groupingType = typeof(IGrouping<,>).MakeGenericType(keySelector.Body.Type, this.ItemType);
            if (this.SortDirection.HasValue)
            {
                var sortKeySelector = this.GroupSortKeySelectorExpression;
                query = Expression.Call(typeof(Queryable),
                    this.SortDirection.Value == ListSortDirection.Ascending ? "OrderBy" : "OrderByDescending",
                    new[] { groupingType, sortKeySelector.Body.Type },
                    query, Expression.Quote(sortKeySelector));
            }

            var resultSelector = this.ResultSelectorExpression;
            query = Expression.Call(typeof(Queryable), "Select",
                new[] { groupingType, resultSelector.Body.Type },
                query, Expression.Quote(resultSelector));

            return this.Queryable.Provider.CreateQuery(query);
        }
    }
}
