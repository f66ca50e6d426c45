/*
 * Helper extensions for group descriptors. They read aggregate functions from descriptors that
 * provide them and convert descriptors derived from GroupDescriptorBase into WPF group
 * descriptions. They also step a descriptor's sort direction through a three-state cycle. Each
 * helper returns a neutral value instead of failing when a descriptor lacks the matching
 * capability.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    ///     <see cref="IGroupDescriptor" /> extensions.
    /// </summary>
    internal static class GroupDescriptorExtensions
    {
        /// <summary>
        ///     Gets the aggregate functions defined for a group descriptor.
        /// </summary>
        /// <param name="groupDescriptor"><see cref="IGroupDescriptor" /> that exposes the aggregate functions.</param>
        /// <returns>Aggregate functions defined for the supplied descriptor, or an empty collection if none are defined.</returns>
        public static IEnumerable<AggregateFunction> GetAggregateFunctions(this IGroupDescriptor groupDescriptor)
        {
            // Descriptors that do not implement IAggregateFunctionsProvider get an empty sequence,
            // so callers can enumerate the result without a null check.
            var aggregateFunctionsProvider = groupDescriptor as IAggregateFunctionsProvider;
            return aggregateFunctionsProvider != null 
                ? aggregateFunctionsProvider.AggregateFunctions 
                : Enumerable.Empty<AggregateFunction>();
        }

        internal static GroupDescription AsGroupDescription(this IGroupDescriptor groupDescriptor)
        {
            var groupDescriptorBase = groupDescriptor as GroupDescriptorBase;
            if (groupDescriptorBase != null)
            {
                return groupDescriptorBase.ToGroupDescription();
            }
            // Any other IGroupDescriptor implementation has no WPF equivalent here, and callers
            // receive null.
            return null;
        }

        internal static void CycleGroupSortDirection(this IGroupDescriptor descriptor)
        {
            // Each call moves one step through Ascending, then Descending, then null (no sort),
            // then back to Ascending.
            descriptor.SortDirection = GetNextSortDirection(descriptor.SortDirection);
        }

        private static ListSortDirection? GetNextSortDirection(ListSortDirection? sortDirection)
        {
            if (sortDirection.HasValue)
            {
                switch (sortDirection.Value)
                {
                    case ListSortDirection.Ascending:
                        return ListSortDirection.Descending;

                    case ListSortDirection.Descending:
                        return null;
                }
            }
            // Both null and any value other than the two named directions restart the cycle at
            // Ascending.
            return ListSortDirection.Ascending;
        }
    }
}
