/*
 * Captures what is needed to group items of one runtime type by one descriptor. It holds the key
 * type, a compiled untyped key function, the aggregate functions, the closed GroupingImpl type and
 * optional sort information. Everything is computed once in the constructor and kept in readonly
 * fields. Later changes to the descriptor are therefore not reflected until a new GroupInfo is
 * built.
 */
using System;
using System.Collections.Generic;
using TORBELOR.Windows.Data.Members;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    ///     Contains information about a grouping.
    /// </summary>
    internal class GroupInfo
    {
        private readonly Type groupKeyType;
        private readonly Func<object, object> groupKeyFunction;
        private readonly IEnumerable<AggregateFunction> aggregateFunctions;
        /// <summary>
        /// Null when the descriptor had no sort direction at construction.
        /// </summary>
        private readonly SortInfo sortInfo;
        private readonly Type genericIGroupingType;

        public Type GroupKeyType
        {
            get { return groupKeyType; }
        }

        public Func<object, object> GroupKeyFunction
        {
            get { return groupKeyFunction; }
        }

        public IEnumerable<AggregateFunction> AggregateFunctions
        {
            get { return aggregateFunctions; }
        }

        public SortInfo SortInfo
        {
            get { return sortInfo; }
        }

        /// <summary>
        /// Gets the closed <see cref="T:GroupingImpl`2" /> type for the group key type and the item type.
        /// </summary>
        public Type GenericIGroupingType
        {
            get { return genericIGroupingType; }
        }

        public GroupInfo(IGroupDescriptor groupDescriptor, Type itemType)
        {
            this.groupKeyType = groupDescriptor.GetGroupKeyType(itemType);
            this.groupKeyFunction = groupDescriptor.GetGroupKeyFunction(itemType);
            this.aggregateFunctions = groupDescriptor.GetAggregateFunctions();

            // When the descriptor produces no key expression the key type is null, and object is
            // used instead. For example, an int key with Customer items gives GroupingImpl<int,
            // Customer>.
            this.genericIGroupingType = typeof(GroupingImpl<,>).MakeGenericType(
                this.groupKeyType != null ? this.groupKeyType : typeof(object),
                itemType);

            // Sort key function and type are built only when a direction is set, so descriptors
            // without a sort direction skip the extra expression building.
            if (groupDescriptor.SortDirection.HasValue)
            {
                // Both sort helpers rebuild the key lambda and read its body type, so this step
                // requires the descriptor to produce a key expression.
                var groupSortKeyFunction = groupDescriptor.GetGroupSortKeyFunction(itemType);
                var groupSortKeyType = groupDescriptor.GetGroupSortKeyType(itemType);
                var sortDirection = groupDescriptor.SortDirection.Value;                

                this.sortInfo = new SortInfo(
                    groupSortKeyFunction, 
                    groupSortKeyType, 
                    sortDirection);
            }
        }
    }
}
