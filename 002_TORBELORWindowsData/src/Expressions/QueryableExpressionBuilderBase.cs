/*
 * Base for builders that work on an IQueryable. It takes the item type from ElementType and sets
 * LiftMemberAccessToNull to whether QueryProviderExtensions judges the provider to be LINQ to
 * Objects.
 */
using System.Linq;

namespace TORBELOR.Windows.Data.Expressions
{
    internal abstract class QueryableExpressionBuilderBase : ExpressionBuilderBase
    {
        private readonly IQueryable queryable;

        public QueryableExpressionBuilderBase(IQueryable queryable)
            : base(queryable.ElementType)
        {
            this.queryable = queryable;
            InitializeExpressionBuilderOptions();
        }

        public IQueryable Queryable
        {
            get { return this.queryable; }
        }

        private void InitializeExpressionBuilderOptions()
        {
            if (Queryable.Provider != null)
                Options.LiftMemberAccessToNull = QueryProviderExtensions.IsLinqToObjectsProvider(Queryable.Provider);
        }

        internal void PropagateExpressionBuilderOptions(DescriptorBase descriptor)
        {
            // Descriptors build their own expressions, so they must receive these options before
            // they are asked for one.
            descriptor.ExpressionBuilderOptions.CopyFrom(Options);
        }
    }
}
