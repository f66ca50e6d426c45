/*
 * The query operators of the data layer on untyped queryables: filtering, sorting, grouping and
 * projecting by descriptors, paging, and aggregating a whole set. Each builds its expression with
 * the descriptor expression builders and hands it to the queryable's own provider; member paths
 * are lifted to null for in-memory queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Provides descriptor-based query operators over <see cref="IQueryable"/>.
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// Filters the items by the descriptors, joined by the logical operator of a composite
        /// collection and by AND otherwise. Descriptors with nothing to filter by are ignored.
        /// </summary>
        public static IQueryable Where(this IQueryable source, IEnumerable<IFilterDescriptor> filterDescriptors)
        {
            var compositeDescriptor = filterDescriptors as ICompositeFilterDescriptor;
            if (compositeDescriptor == null)
            {
                var composite = new CompositeFilterDescriptor();
                composite.FilterDescriptors.AddRange(filterDescriptors);
                compositeDescriptor = composite;
            }

            var builder = new FilterDescriptorCollectionExpressionBuilder(Expression.Parameter(source.ElementType, "item"), compositeDescriptor);
            builder.Options.LiftMemberAccessToNull = source.Provider.IsLinqToObjectsProvider();
            var predicate = builder.CreateFilterExpression();
            return predicate == null ? source : source.Where(predicate);
        }

        /// <summary>
        /// Filters the items by a predicate over the element type.
        /// </summary>
        public static IQueryable Where(this IQueryable source, LambdaExpression predicate)
        {
            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Where",
                new[] { source.ElementType }, source.Expression, Expression.Quote(predicate)));
        }

        /// <summary>
        /// Sorts the items by the descriptors, the first one deciding first.
        /// </summary>
        public static IQueryable Sort(this IQueryable source, IEnumerable<ISortDescriptor> sortDescriptors)
        {
            return new SortDescriptorCollectionExpressionBuilder(source, sortDescriptors).Sort();
        }

        /// <summary>
        /// Groups the items by the descriptors, the first one giving the outermost groups; the result
        /// holds one <see cref="AggregateFunctionsGroup"/> per group.
        /// </summary>
        public static IQueryable GroupBy(this IQueryable source, IEnumerable<IGroupDescriptor> groupDescriptors)
        {
            return new GroupDescriptorCollectionExpressionBuilder(source, groupDescriptors).CreateQuery();
        }

        /// <summary>
        /// Projects the items into the descriptors' projected type; with no descriptor the items
        /// are returned as they are.
        /// </summary>
        public static IQueryable Select(this IQueryable source, SelectDescriptorCollection selectDescriptors)
        {
            if (selectDescriptors == null || selectDescriptors.Count == 0 || selectDescriptors.ProjectedType == null)
            {
                return source;
            }

            var builder = new SelectDescriptorCollectionExpressionBuilder(Expression.Parameter(source.ElementType, "item"), selectDescriptors);
            builder.Options.LiftMemberAccessToNull = source.Provider.IsLinqToObjectsProvider();
            var selector = builder.CreateSelectExpression();
            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Select",
                new[] { source.ElementType, selector.Body.Type }, source.Expression, Expression.Quote(selector)));
        }

        /// <summary>
        /// Gives the items of one page; a page size of 0 or less turns paging off, and a negative
        /// page index means the first page.
        /// </summary>
        public static IQueryable Page(this IQueryable source, int pageIndex, int pageSize)
        {
            if (pageSize <= 0)
            {
                return source;
            }

            return source.Skip(Math.Max(pageIndex, 0) * pageSize).Take(pageSize);
        }

        public static int Count(this IQueryable source)
        {
            return source.Provider.Execute<int>(Expression.Call(typeof(Queryable), "Count",
                new[] { source.ElementType }, source.Expression));
        }

        public static IQueryable Skip(this IQueryable source, int count)
        {
            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Skip",
                new[] { source.ElementType }, source.Expression, Expression.Constant(count)));
        }

        public static IQueryable Take(this IQueryable source, int count)
        {
            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Take",
                new[] { source.ElementType }, source.Expression, Expression.Constant(count)));
        }

        /// <summary>
        /// Runs the query into a new list of its element type.
        /// </summary>
        public static IList ToIList(this IQueryable source)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(source.ElementType));
            foreach (var item in source)
            {
                list.Add(item);
            }

            return list;
        }

        public static AggregateResultCollection Aggregate(this IQueryable source, AggregateFunction aggregateFunction)
        {
            return source.Aggregate(new[] { aggregateFunction });
        }

        /// <summary>
        /// Evaluates the functions over all the items, one result per function; over no items
        /// each result has no value.
        /// </summary>
        public static AggregateResultCollection Aggregate(this IQueryable source, IEnumerable<AggregateFunction> aggregateFunctions)
        {
            var functions = aggregateFunctions.ToList();
            var group = source.GroupBy(new[] { new QueryableAggregatesGroupDescriptor(functions) })
                .Cast<AggregateFunctionsGroup>()
                .FirstOrDefault();
            if (group != null)
            {
                return group.GetAggregateResults(functions);
            }

            var results = new AggregateResultCollection();
            foreach (var function in functions)
            {
                results.Add(new AggregateResult(function));
            }

            return results;
        }
    }
}
