/*
 * Wraps a given list rather than copying it, so removals and Clear reach that list. Add, Insert
 * and indexer assignment, which Collection<T> routes to InsertItem and SetItem, throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TORBELOR.Windows.Data
{
    public class RemoveOnlyCollection<T> : Collection<T>
    {
        public RemoveOnlyCollection(IList<T> list) : base(list)
        {
        }

        protected override void InsertItem(int index, T item)
        {
            throw new NotSupportedException("Collection is remove-only.");
        }

        protected override void SetItem(int index, T item)
        {
            throw new NotSupportedException("Collection is remove-only.");
        }
    }
}
