/*
 * A group of items sharing a key; its items are either data items or subgroups.
 */
using System.Collections;
using System.Collections.ObjectModel;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a group of items.
    /// </summary>
    public interface IGroup
    {
        /// <summary>
        /// Gets the key shared by the items of the group.
        /// </summary>
        object Key { get; }

        /// <summary>
        /// Gets the number of items in the group.
        /// </summary>
        int ItemCount { get; }

        /// <summary>
        /// Gets the items of the group: data items, or subgroups when <see cref="HasSubgroups"/> is true.
        /// </summary>
        IEnumerable Items { get; }

        /// <summary>
        /// Gets a value indicating whether the items of the group are subgroups.
        /// </summary>
        bool HasSubgroups { get; }

        /// <summary>
        /// Gets the subgroups, empty for a bottom-level group.
        /// </summary>
        ReadOnlyCollection<IGroup> Subgroups { get; }

        /// <summary>
        /// Gets the group containing this one, or null for a top-level group.
        /// </summary>
        IGroup ParentGroup { get; }
    }
}
