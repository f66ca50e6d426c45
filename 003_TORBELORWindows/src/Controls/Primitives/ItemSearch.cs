/*
 * Finds the items in a list whose values satisfy a condition, together with their positions.
 * FindItems walks the list in order, skips items that the searchability predicate rejects, and
 * reads each remaining item's value with GetValue. GetValue reads the value through the binding if
 * one is set; otherwise it uses a per-type accessor built from the path. FindItem takes only the
 * first result of that lazy walk.
 */
namespace TORBELOR.Windows.Controls.Primitives
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Represents a data item search.
    /// </summary>
    internal class ItemSearch : IItemSearch
    {
        /// <summary>
        /// Cache of path accessors keyed by the runtime type of an item, so each type's accessor is
        /// built once per instance and then reused.
        /// </summary>
        private IDictionary<Type, Func<object, object>> functions = new Dictionary<Type, Func<object, object>>();
        /// <summary>
        /// Called on every item before its value is read. The shorter constructor passes a
        /// predicate that accepts every item.
        /// </summary>
        private Predicate<object> isSearchable;
        private Binding binding;
        private string path;
        private IList items;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemSearch"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="path">The path used to retrieve data values for each item.</param>
        /// <param name="binding">The <see cref="Binding"/> instance used to retrieve data values for each item instead of path.</param>
        public ItemSearch(IList items, string path, Binding binding)
            : this(items, path, binding, item => true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemSearch"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="path">The path used to retrieve data values for each item.</param>
        /// <param name="binding">The <see cref="Binding"/> instance used to retrieve data values for each item instead of path.</param>
        /// <param name="isSearchable">The predicate used to ignore items that are not searchable.</param>
        public ItemSearch(IList items, string path, Binding binding, Predicate<object> isSearchable)
        {
            this.items = items;
            this.path = path;
            this.binding = binding;
            this.isSearchable = isSearchable;
        }

        /// <summary>
        /// Find matching item.
        /// </summary>
        /// <param name="match">The function used to check for match.</param>
        /// <returns>Matching item.</returns>
        public object FindItem(Predicate<object> match)
        {
            // FindItems is lazy, so the walk stops at the first match instead of scanning the
            // whole list. The result is null when nothing matches.
            var result = this.FindItems(match).FirstOrDefault();
            return result != null ? result.Item : null;
        }

        /// <summary>
        /// Find items that match.
        /// </summary>
        /// <param name="match">The function used to check for match.</param>
        /// <returns>An enumerator that iterates items that match.</returns>
        public IEnumerable<IItemSearchResult> FindItems(Predicate<object> match)
        {
            // Count is read again on each pass, so the loop follows the list's current length
            // while it is being enumerated.
            for (var i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                // A rejected item is skipped without its value being read.
                if (this.isSearchable(item))
                {
                    var value = this.GetValue(item);
                    if (match(value))
                    {
                        // The index is the item's position in the whole list, counting skipped
                        // items. For example, with items A, B and C, if B is not searchable and C
                        // matches, the result for C has index 2.
                        yield return new ItemSearchResult(i, value, item);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the data field value.
        /// </summary>
        /// <param name="item">The data item.</param>
        /// <returns>Field value.</returns>
        public virtual object GetValue(object item)
        {
            // A null item gives a null value without asking for an accessor.
            if (item == null)
            {
                return null;
            }

            // The accessor is fetched or built on every call and then applied to the same item.
            return this.CreateGetValueFunc(item)(item);
        }

        /// <summary>
        /// Create function to get a value from an item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>A function.</returns>
        protected Func<object, object> CreateGetValueFunc(object item)
        {
            // A binding takes precedence over the path. It gets a new delegate on each call and
            // never uses the type cache.
            if (this.binding != null)
            {
                return i => BindingExpressionHelper.GetValue(i, this.binding);
            }
            else if (item != null)
            {
                var type = item.GetType();

                // Lookups are per exact runtime type. For example, a list that mixes two item
                // types builds and stores two accessors.
                var method = this.functions.ContainsKey(type) ? this.functions[type] : null;
                if (method == null)
                {
                    method = BindingExpressionHelper.CreateGetValueFunc(type, this.path);
                    this.functions[type] = method;
                }

                return method;
            }

            return null;
        }

        /// <summary>
        /// Read-only record of one match: its list index, the value that matched, and the item
        /// itself.
        /// </summary>
        private class ItemSearchResult : IItemSearchResult
        {
            public ItemSearchResult(int index, object value, object item)
            {
                this.Index = index;
                this.Value = value;
                this.Item = item;
            }

            public int Index { get; private set; }

            public object Value { get; private set; }

            public object Item { get; private set; }
        }
    }
}
