/*
 * A view group that also implements IGrouping, so typed LINQ sort expressions over
 * IGrouping<TGroupKey, TItem> can be run against it. The typed Key is cast from the untyped Key
 * held by the base group. Both the typed and untyped enumerators yield the items from
 * GroupExtensions.Leaves for this group, each cast to TItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    ///     Represents a collection of objects that have a common key.
    /// </summary>
    /// <typeparam name="TGroupKey">Type of the key.</typeparam>
    /// <typeparam name="TItem">Type of the items in the sequence.</typeparam>
    public class GroupingImpl<TGroupKey, TItem> : QueryableCollectionViewGroup, IGrouping<TGroupKey, TItem>
    {
        /// <summary>
        ///     Creates a new grouping.
        /// </summary>
        public GroupingImpl(object key, IEnumerable originalItems, int originalItemCount, bool hasSubgroups, AggregateResultCollection aggregateResults, QueryableCollectionViewGroup parentGroup)
            : base(key, originalItems, originalItemCount, hasSubgroups, aggregateResults, parentGroup)
        {            
        }

        public IEnumerator GetEnumerator()
        {
            // The untyped enumerator delegates to the typed one, so both yield the same items.
            return ((IEnumerable<TItem>)this).GetEnumerator();
        }

        TGroupKey IGrouping<TGroupKey, TItem>.Key
        {
            // The stored key must be a TGroupKey; the explicit cast throws otherwise.
            get { return (TGroupKey)this.Key; }
        }

        IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator()
        {
            // Each item is cast to TItem, so every item returned for this group must be of that
            // type.
            return GroupExtensions.Leaves(this).Cast<TItem>().GetEnumerator();
        }
    }
}
