/*
 * Holds one aggregate value for one group, the count of items it covers and a formatted copy of
 * the value for display. Setting Value reformats it with the function's ResultFormatString and
 * raises notifications for both properties, so bound headers and footers refresh. Update keeps the
 * result current as items change: it first tries the function's Merge, which works only from the
 * old value and the one changed item. When Merge returns null it re-runs the full aggregation over
 * the group's remaining leaves. Caption and FunctionName are read from the function on every
 * access.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents an aggregation result, produced by applying an aggregation
    /// function to a collection of items.
    /// </summary>
    public class AggregateResult : INotifyPropertyChanged
    {
        /// <summary>
        /// Triggered when a property on this object changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private object valueField;
        private object formattedValue;
        private int itemCount;
        /// <summary>
        /// Fixed for the object's lifetime; formatting, captions and merging all go through it,
        /// which is why the constructor rejects null.
        /// </summary>
        private readonly AggregateFunction aggregateFunction;

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateResult"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="itemCount">The item count.</param>
        /// <param name="aggregateFunction">The aggregate function.</param>
        public AggregateResult(object value, int itemCount, AggregateFunction aggregateFunction)
        {
            if (aggregateFunction == null)
                throw new ArgumentNullException("aggregateFunction");

            this.aggregateFunction = aggregateFunction;
            // Assigning through the property also fills FormattedValue; a null value leaves
            // FormattedValue null, because the setter sees no change from the initial null.
            Value = value;
            ItemCount = itemCount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateResult"/> class.
        /// </summary>
        /// <param name="function">The function.</param>
        public AggregateResult(AggregateFunction function)
            : this(null, function)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateResult"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="function">The function.</param>
        public AggregateResult(object value, AggregateFunction function)
            : this(value, 0, function)
        {
        }

        internal AggregateFunction Function
        {
            get { return aggregateFunction; }
        }

        /// <summary>
        /// Gets the value, which was the result of aggregation.
        /// </summary>
        /// <value>The value.</value>
        public object Value
        {
            get { return valueField; }
            internal set
            {
                // Compares object references, so a newly boxed number equal to the current one
                // still counts as a change and raises the notifications again.
                if (valueField != value)
                {
                    valueField = value;

                    OnPropertyChanged("Value");

                    // With a format string such as "{0:C}" and Value 12.5, FormattedValue becomes
                    // currency text in the current culture; with no format string FormattedValue
                    // is the raw Value object itself.
                    FormattedValue =
                        string.IsNullOrEmpty(aggregateFunction.ResultFormatString) ? Value :
                        string.Format(CultureInfo.CurrentCulture, aggregateFunction.ResultFormatString, Value);
                }
            }
        }

        /// <summary>
        /// Gets the formatted value, created by applying
        /// <see cref="AggregateFunction.ResultFormatString"/> to
        /// <see cref="Value"/>.
        /// </summary>
        /// <value>The formatted value.</value>
        public object FormattedValue
        {
            get { return formattedValue; }
            set
            {
                // Also a reference comparison, so each reformatted string counts as a change even
                // when its text is the same.
                if (formattedValue != value)
                {
                    formattedValue = value;
                    OnPropertyChanged("FormattedValue");
                }
            }
        }

        /// <summary>
        /// Gets the count of items the aggregate function was applied to.
        /// </summary>
        /// <value>The item count.</value>
        public int ItemCount
        {
            get { return itemCount; }
            internal set
            {
                if (itemCount != value)
                {
                    itemCount = value;
                    OnPropertyChanged("ItemCount");
                }
            }
        }

        /// <summary>
        /// Gets the caption for the aggregated result. E.g. it can be
        /// "Max Order Date", "Min Price", "Average Shipping Fees".
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return aggregateFunction.Caption; }
        }

        /// <summary>
        /// Gets the name of the function that produced this aggregate result.
        /// </summary>
        /// <value>The name of the function.</value>
        public string FunctionName
        {
            get { return aggregateFunction.FunctionName; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // For a function named Total with Value 40 over 4 items this gives "Total: 40, from
            // 4".
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}, from {2}",
                FunctionName, Value, ItemCount);
        }

        /// <summary>
        /// Called when property value on this object changes.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called with the item that was added, removed or edited and the group's leaves after the
        /// change. Edits skip Merge entirely and always recompute from leavesCache.
        /// </summary>
        internal void Update(object item, ItemAction action,
            IList leavesCache, QueryableCollectionViewGroup group)
        {
            // If this was the last leaf in the group, just reset
            if (leavesCache.Count == 0)
            {
                // An empty group has nothing to aggregate, so the result is cleared instead of
                // being recomputed over no items.
                Value = null;
                ItemCount = 0;
                return;
            }

            object merged = null;
            if (action != ItemAction.Edit)
            {
                // The cast keeps the underlying number of the ItemAction value, so Add and Remove
                // in both enums must share their numeric values for the right branch to run in
                // Merge.
                merged = aggregateFunction.Merge(item, (AggregateResultMergeAction)action, this, group);
            }

            // A non-null merge result becomes the new value and the count moves by one: Add on a
            // result with ItemCount 4 gives 5, Remove gives 3. Null means Merge could not decide,
            // for example when the removed item held the current maximum.
            if (merged != null)
            {
                Value = merged;
                ItemCount += (action == ItemAction.Add) ? 1 : -1;
            }
            else
            {
                // Full recompute: a queryable is built over the leaves and this single function is
                // run over it, replacing both value and count.
                AggregateResult result = GetAggregateResult(leavesCache);

                Value = result.Value;
                ItemCount = result.ItemCount;
            }
        }

        AggregateResult GetAggregateResult(IEnumerable items)
        {
            // Only this one function is passed to Aggregate, so the result at index 0 is taken as
            // its result.
            return QueryableFactory.CreateQueryable(items).Aggregate(aggregateFunction)[0];
        }
    }
}
