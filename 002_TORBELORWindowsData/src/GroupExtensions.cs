/*
 * Walks group trees: the data items under a group, its first and last item, and its chain of
 * parents.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal static class GroupExtensions
    {
        /// <summary>
        /// Gives the data items of the group and of all its subgroups, in order.
        /// </summary>
        public static IEnumerable Leaves(this IGroup group)
        {
            if (group.HasSubgroups)
            {
                return group.Subgroups.Leaves();
            }

            return group.Items;
        }

        public static IEnumerable Leaves(this IEnumerable<IGroup> groups)
        {
            return groups.SelectMany(g => g.Leaves().Cast<object>());
        }

        public static int LeavesCount(this IEnumerable<IGroup> groups)
        {
            return groups.Sum(g => g.HasSubgroups ? g.Subgroups.LeavesCount() : g.ItemCount);
        }

        public static object FirstLeaf(this IGroup group)
        {
            return group.Leaves().Cast<object>().FirstOrDefault();
        }

        public static object LastLeaf(this IGroup group)
        {
            return group.Leaves().Cast<object>().LastOrDefault();
        }

        /// <summary>
        /// Gives the group, then its parent, up to the top-level group.
        /// </summary>
        public static IEnumerable<IGroup> ParentsAndSelf(this IGroup group)
        {
            for (var current = group; current != null; current = current.ParentGroup)
            {
                yield return current;
            }
        }
    }

    internal static class Group
    {
        public static int GetGroupKeyHashCode(IGroup group)
        {
            return group.Key == null ? 0 : group.Key.GetHashCode();
        }
    }
}
