/*
 * Builds one level of a grouped query from a group descriptor. Items are grouped by the
 * descriptor's key, and each group is projected into an AggregateFunctionsGroup holding its key,
 * item count, subgroup flag, items and optional aggregate results. Levels chain through
 * childBuilder: a parent's Items become the child's query over the items matching the group's key,
 * so the outermost builder yields the whole nested query. Selectors and parameters are created
 * lazily and cached, so every expression in a level shares the same parameter objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class GroupDescriptorExpressionBuilder : GroupDescriptorExpressionBuilderBase
    {
        /// <summary>
        /// Used for in-memory key comparison. It returns true for two nulls and otherwise defers to
        /// the key's own Equals, so keys without an == operator still compare.
        /// </summary>
        private static readonly MethodInfo ObjectEqualsMethod = typeof(object).GetMethod("Equals", BindingFlags.Public | BindingFlags.Static);

        private readonly IGroupDescriptor groupDescriptor;
        private readonly GroupDescriptorExpressionBuilder childBuilder;

        /// <summary>
        /// Every binding inside the result selector must reference this one instance, or that
        /// lambda would contain a parameter it does not declare.
        /// </summary>
        private ParameterExpression groupingParameterExpression;
        /// <summary>
        /// A separate parameter of the same grouping type, so the sort-key lambda declares its own
        /// parameter rather than borrowing the result selector's.
        /// </summary>
        private ParameterExpression groupSortingParameterExpression;
        private LambdaExpression groupKeySelectorExpression;
        private LambdaExpression groupSortKeySelectorExpression;
        private LambdaExpression resultSelectorExpression;

        public GroupDescriptorExpressionBuilder(IQueryable queryable, IGroupDescriptor groupDescriptor)
            : this(queryable, groupDescriptor, null)
        {
        }

        public GroupDescriptorExpressionBuilder(IQueryable queryable, IGroupDescriptor groupDescriptor, GroupDescriptorExpressionBuilder childBuilder)
            : base(queryable)
        {
            this.groupDescriptor = groupDescriptor;
            this.childBuilder = childBuilder;

            // Runs before any selector is built, so key expressions created later see the lifting
            // option.
            this.InitilializeExpressionBuilderOptions();
        }

        public GroupDescriptorExpressionBuilder ChildBuilder
        {
            get { return this.childBuilder; }
        }

        public IGroupDescriptor GroupDescriptor
        {
            get { return this.groupDescriptor; }
        }

        public bool HasSubgroups
        {
            get { return this.childBuilder != null; }
        }

        protected override ListSortDirection? SortDirection
        {
            get { return this.groupDescriptor.SortDirection; }
        }

        private IEnumerable<AggregateFunction> AggregateFunctions
        {
            get { return this.groupDescriptor.GetAggregateFunctions(); }
        }

        private ParameterExpression GroupingParameterExpression
        {
            get
            {
                if (this.groupingParameterExpression == null)
                {
                    // The key type comes from the key selector's body, so asking for this
                    // parameter forces the key selector to be created first. A string key over
                    // Customer items gives IGrouping<string, Customer>.
                    var groupingType = typeof(IGrouping<,>).MakeGenericType(this.GroupKeySelectorExpression.Body.Type, this.ItemType);
                    this.groupingParameterExpression = Expression.Parameter(groupingType, "group");
                }

                return this.groupingParameterExpression;
            }
        }

        private ParameterExpression GroupSortingParameterExpression
        {
            get
            {
                if (this.groupSortingParameterExpression == null)
                {
                    var groupingType = typeof(IGrouping<,>).MakeGenericType(this.GroupKeySelectorExpression.Body.Type, this.ItemType);
                    this.groupSortingParameterExpression = Expression.Parameter(groupingType, "group");
                }

                return this.groupSortingParameterExpression;
            }
        }

        protected override LambdaExpression GroupKeySelectorExpression
        {
            get
            {
                if (this.groupKeySelectorExpression == null)
                {
                    this.groupKeySelectorExpression = this.CreateGroupKeySelectorExpression();
                }

                return this.groupKeySelectorExpression;
            }
        }

        protected override LambdaExpression GroupSortKeySelectorExpression
        {
            get
            {
                if (this.groupSortKeySelectorExpression == null)
                {
                    this.groupSortKeySelectorExpression = this.CreateSortKeySelectorExpression();
                }

                return this.groupSortKeySelectorExpression;
            }
        }

        protected override LambdaExpression ResultSelectorExpression
        {
            get
            {
                if (this.resultSelectorExpression == null)
                {
                    this.resultSelectorExpression = this.CreateResultSelectorExpression();
                }

                return this.resultSelectorExpression;
            }
        }

        private void InitilializeExpressionBuilderOptions()
        {
            var descriptor = this.groupDescriptor as DescriptorBase;
            // Only descriptors derived from DescriptorBase carry these options. Lifting is on
            // exactly when the provider is LINQ to Objects.
            if (descriptor != null)
            {
                descriptor.ExpressionBuilderOptions.LiftMemberAccessToNull = this.Queryable.Provider.IsLinqToObjectsProvider();
            }
        }

        private LambdaExpression CreateGroupKeySelectorExpression()
        {
            return Expression.Lambda(this.GroupDescriptor.CreateGroupKeyExpression(this.ParameterExpression), this.ParameterExpression);
        }

        private LambdaExpression CreateSortKeySelectorExpression()
        {
            return Expression.Lambda(this.GroupDescriptor.CreateGroupSortExpression(this.GroupSortingParameterExpression), this.GroupSortingParameterExpression);
        }

        private LambdaExpression CreateResultSelectorExpression()
        {
            return Expression.Lambda(this.CreateSelectBodyExpression(), this.GroupingParameterExpression);
        }

        private Expression CreateSelectBodyExpression()
        {
            var expression = Expression.New(typeof(AggregateFunctionsGroup));
            var memberBindings = this.CreateMemberBindings();
            return Expression.MemberInit(expression, memberBindings);
        }

        /// <summary>
        /// Bindings come in a fixed order: Key, ItemCount, HasSubgroups, Items, then the aggregate
        /// projection.
        /// </summary>
        private IEnumerable<MemberBinding> CreateMemberBindings()
        {
            yield return this.CreateKeyMemberBinding();
            yield return this.CreateCountMemberBinding();
            yield return this.CreateHasSubgroupsMemberBinding();
            yield return this.CreateItemsMemberBinding();

            // Without aggregate functions no projection binding is made, so no dynamic type is
            // generated for that level.
            if (this.AggregateFunctions.Count() > 0)
            {
                yield return this.CreateAggregateFunctionsProjectionMemberBinding();
            }
        }

        private MemberBinding CreateItemsMemberBinding()
        {
            var propertyInfo = typeof(AggregateFunctionsGroup).GetProperty("Items");
            var itemsExpression = this.CreateItemsExpression();
            return Expression.Bind(propertyInfo, itemsExpression);
        }

        private Expression CreateItemsExpression()
        {
            // A leaf level exposes the grouping itself as its items, while a level with subgroups
            // exposes the child's grouped query instead.
            if (this.HasSubgroups)
            {
                return this.CreateItemsExpressionFromChildBuilder();
            }

            return this.GroupingParameterExpression;
        }

        /// <summary>
        /// The child starts from the whole source, filtered to items whose key equals the current
        /// group's Key, and that filter refers to the parent's grouping parameter. For a group with
        /// Key "FR", the child groups source.Where(x =&gt; key(x) == group.Key) by its own
        /// descriptor.
        /// </summary>
        private Expression CreateItemsExpressionFromChildBuilder()
        {
            var filter = this.CreateChildItemsFilterExpression();
            var filteredQuery = this.Queryable.Where(filter);
            // This must be set before the child's CreateQuery runs; it replaces the child's
            // queryable.
            this.childBuilder.Queryable = filteredQuery;
            return this.childBuilder.CreateQuery().Expression;
        }

        private LambdaExpression CreateChildItemsFilterExpression()
        {
            Expression groupKeyExpression = Expression.Property(this.GroupingParameterExpression, "Key");

            Expression keysEqualExpression;
            // Expression.Call does not box value types into object parameters, so both sides are
            // boxed first. An int key 5 becomes (object)5 on both sides.
            if (this.Queryable.Provider.IsLinqToObjectsProvider())
            {
                var expressionValue = this.GroupKeySelectorExpression.Body;
                if (expressionValue.Type.IsValueType)
                {
                    expressionValue = Expression.Convert(expressionValue, typeof(object));
                }

                var groupKey = groupKeyExpression;
                if (groupKey.Type.IsValueType)
                {
                    groupKey = Expression.Convert(groupKey, typeof(object));
                }

                keysEqualExpression = Expression.Call(ObjectEqualsMethod, expressionValue, groupKey);
            }
            else
            {
                // Both sides have the same type, because the grouping type was built from this
                // same key selector body.
                keysEqualExpression = Expression.Equal(this.GroupKeySelectorExpression.Body, groupKeyExpression);
            }

            return Expression.Lambda(keysEqualExpression, this.ParameterExpression);
        }

        private MemberBinding CreateKeyMemberBinding()
        {
            var propertyInfo = typeof(AggregateFunctionsGroup).GetProperty("Key");
            Expression projectionKey = Expression.Property(this.GroupingParameterExpression, "Key");
            // Value-type keys are boxed to object explicitly only for LINQ to Objects and the
            // IsOpenAccessProvider case; other providers bind the key in its own type.
            if (projectionKey.Type.IsValueType)
            {
                if (this.Queryable.Provider.IsLinqToObjectsProvider() || this.Queryable.Provider.IsOpenAccessProvider())
                {
                    projectionKey = Expression.Convert(projectionKey, typeof(object));
                }
            }

            return Expression.Bind(propertyInfo, projectionKey);
        }

        private MemberBinding CreateCountMemberBinding()
        {
            var propertyInfo = typeof(AggregateFunctionsGroup).GetProperty("ItemCount");
            // Enumerable.Count over the grouping, so a group holding three orders gets ItemCount
            // 3.
            var itemCountExpression = Expression.Call(typeof(Enumerable), "Count", new[] { this.ItemType }, this.GroupingParameterExpression);
            return Expression.Bind(propertyInfo, itemCountExpression);
        }

        private MemberBinding CreateHasSubgroupsMemberBinding()
        {
            var propertyInfo = typeof(AggregateFunctionsGroup).GetProperty("HasSubgroups");
            var hasSubgroupsExpression = Expression.Constant(this.HasSubgroups);
            return Expression.Bind(propertyInfo, hasSubgroupsExpression);
        }

        private MemberBinding CreateAggregateFunctionsProjectionMemberBinding()
        {
            var propertyInfo = typeof(AggregateFunctionsGroup).GetProperty("AggregateFunctionsProjection");
            var projectionExpression = this.CreateProjectionInitExpression();
            return Expression.Bind(propertyInfo, projectionExpression);
        }

        private Expression CreateProjectionInitExpression()
        {
            // Materialized once so the same expressions give the dynamic type its property types
            // and its bindings. Enumerating lazily twice would run CreateAggregateExpression twice
            // and bind trees other than the ones that were typed.
            var propertyValuesExpressions = this.ProjectionPropertyValueExpressions().ToList();

            var newExpression = this.CreateProjectionNewExpression(propertyValuesExpressions);
            var memberBindings = this.CreateProjectionMemberBindings(newExpression.Type, propertyValuesExpressions);

            return Expression.MemberInit(newExpression, memberBindings);
        }

        private IEnumerable<Expression> ProjectionPropertyValueExpressions()
        {
            return this.AggregateFunctions.Select(f => f.CreateAggregateExpression(this.GroupingParameterExpression));
        }

        private NewExpression CreateProjectionNewExpression(IEnumerable<Expression> propertyValuesExpressions)
        {
            // Makes one property per function, named by FunctionName and typed by the result of
            // its expression; a Sum over decimal prices yields a decimal property. Both Zip calls
            // rely on GetAggregateFunctions returning the functions in the same order every time.
            var dynamicProperties = this.AggregateFunctions.Zip(propertyValuesExpressions, (f, e) => new DynamicProperty(f.FunctionName, e.Type));
            return Expression.New(ClassFactory.Instance.GetDynamicClass(dynamicProperties));
        }

        private IEnumerable<MemberBinding> CreateProjectionMemberBindings(Type projectionType, IEnumerable<Expression> propertyValuesExpressions)
        {
            // Looks up each property by FunctionName on the generated type and assigns it the
            // matching aggregate expression.
            return this.AggregateFunctions.Zip(propertyValuesExpressions, (f, e) => Expression.Bind(projectionType.GetProperty(f.FunctionName), e)).Cast<MemberBinding>();
        }
    }
}
