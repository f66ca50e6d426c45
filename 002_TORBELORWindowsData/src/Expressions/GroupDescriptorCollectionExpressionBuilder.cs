/*
 * Turns an ordered list of group descriptors into one nested grouping query over the source. For
 * LINQ to Objects and for the provider that IsOpenAccessProvider detects, it rewrites the query so
 * inner levels group each outer group's items directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class GroupDescriptorCollectionExpressionBuilder : QueryableExpressionBuilderBase
    {
        private readonly IEnumerable<IGroupDescriptor> groupDescriptors;

        public GroupDescriptorCollectionExpressionBuilder(IQueryable queryable, IEnumerable<IGroupDescriptor> groupDescriptors)
            : base(queryable)
        {
            this.groupDescriptors = groupDescriptors;
        }

        public IQueryable CreateQuery()
        {
            GroupDescriptorExpressionBuilder childBuilder = null;
            // Walking backwards makes each new builder the parent of the one made before it.
            // Descriptors [A, B] yield a builder for A whose child groups by B, so the first
            // descriptor is the outermost level.
            foreach (var groupDescriptor in this.groupDescriptors.Reverse())
            {
                childBuilder = new GroupDescriptorExpressionBuilder(this.Queryable, groupDescriptor, childBuilder);
                // The caller's options reach each level and its descriptor before any key is built.
                childBuilder.Options.CopyFrom(this.Options);
                var descriptor = groupDescriptor as DescriptorBase;
                if (descriptor != null) PropagateExpressionBuilderOptions(descriptor);
            }

            if (childBuilder != null)
            {
                return this.CreateChildQuery(childBuilder);
            }

            // With no descriptors, the source is returned ungrouped.
            return this.Queryable;
        }

        private IQueryable CreateChildQuery(GroupDescriptorExpressionBuilder childBuilder)
        {
            var query = childBuilder.CreateQuery();
            if (this.Queryable.Provider.IsLinqToObjectsProvider() || this.Queryable.Provider.IsOpenAccessProvider())
            {
                var optimizer = new LinqProviderQueryOptimizer(this.ItemType, query.Expression);
                var optimized = optimizer.Optimize();
                return this.Queryable.Provider.CreateQuery(optimized);
            }

            return query;
        }
    }
}
