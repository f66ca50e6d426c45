/*
 * Searches a list by a value read from each item rather than by the item itself. FindItems walks
 * the list in index order and asks the value retriever for each item's value. It tests that value
 * with the predicate and lazily yields the index, value and item for each match. FindItem takes
 * only the first match, or null when nothing matches.
 */
using TORBELOR.Windows.Controls.Primitives;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Controls.Primitives
{
    internal class ItemSearchControl : IItemSearchControl
    {
        public ItemSearchControl(IList items)
        {
            Items = items;
        }

        public IList Items { get; set; }

        public object FindItem(Predicate<object> match, IValueRetriever valueRetriever)
        {
            IItemSearchResult result = FindItems(match, valueRetriever).FirstOrDefault();
            // A matching item that is itself null also gives null here, so it cannot be told apart
            // from no match.
            return result != null ? result.Item : null; 
        }

        public IEnumerable<IItemSearchResult> FindItems(Predicate<object> match, IValueRetriever valueRetriever)
        {
            // The search is deferred, so Items.Count is read on each step and reflects the list as
            // it is at that moment.
            for (int index = 0; index < Items.Count; index++)
            {
                object item = Items[index];
                object value = valueRetriever.GetValue(item);
                if (match(value))
                {
                    yield return new ItemSearchResult(index, value, item);
                }
            }
        }

        private class ItemSearchResult : IItemSearchResult
        {
            public ItemSearchResult(int index, object value, object item)
            {
                Index = index;
                Value = value;
                Item = item;
            }

            public int Index { get; private set; }
            public object Value { get; private set; }
            public object Item { get; private set; }
        }
    }
}
