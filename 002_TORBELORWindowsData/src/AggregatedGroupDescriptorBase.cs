/*
 * Adds a read-only list of aggregate functions to a group descriptor and turns every change to
 * that list into a property-change notification on the descriptor. The constructor creates one
 * AggregateFunctionCollection per instance and stores it through the private key of a read-only
 * dependency property. It then subscribes to both the list's collection changes and its per-item
 * property changes. A replaced list, an added or removed function and an edited function all end
 * in OnPropertyChanged, so listeners see one stream of changes. The same list is also handed out
 * as a plain enumerable through IAggregateFunctionsProvider.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes the way the QueryableCollectionView needs to group result
    /// and which aggregate functions are evaluated for each group.
    /// </summary>
    public abstract class AggregatedGroupDescriptorBase : GroupDescriptorBase, IAggregateFunctionsProvider
    {
        /// <summary>
        /// The key stays private so only this class can set the value; outside code reads
        /// AggregateFunctionsProperty but cannot replace the collection.
        /// </summary>
        private static readonly DependencyPropertyKey AggregateFunctionsPropertyKey =
            TORBELOR.Windows.DependencyPropertyExtensions.RegisterReadOnly("AggregateFunctions",
                typeof(AggregateFunctionCollection), typeof(AggregatedGroupDescriptorBase),
                    new PropertyMetadata(OnAggregateFunctionsChanged));

        #region AggregateFunctions

        /// <summary>
        /// Represents a list of aggregate functions that need to be evaluated
        /// for this group.
        /// </summary>
        public AggregateFunctionCollection AggregateFunctions
        {
            get { return (AggregateFunctionCollection)GetValue(AggregateFunctionsProperty); }
            private set { SetValue(AggregateFunctionsPropertyKey, value); }
        }

        /// <summary>
        /// Identifies AggregateFunctions dependency property.
        /// </summary>
        /// <value>The aggregate functions.</value>
        public static readonly DependencyProperty AggregateFunctionsProperty =
            AggregateFunctionsPropertyKey.DependencyProperty;

        /// <summary>
        /// Runs when the dependency property value itself is replaced, which the shown code does
        /// once, in the constructor.
        /// </summary>
        private static void OnAggregateFunctionsChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var self = (AggregatedGroupDescriptorBase)sender;
            self.OnPropertyChanged("AggregateFunctions");
        }

        /// <summary>
        /// Builds an indexed path so listeners know which function changed: editing Caption on the
        /// function at position 2 raises "AggregateFunctions[2].Caption". The index comes from
        /// IndexOf at the moment of the event.
        /// </summary>
        private void OnAggregateFunctionsItemChanged(object sender, ItemChangedEventArgs<AggregateFunction> e)
        {
            int index = AggregateFunctions.IndexOf(e.Item);
            string propertyName = string.Format(CultureInfo.InvariantCulture,
                "AggregateFunctions[{0}].{1}", index, e.PropertyName);

            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Any add, remove, move or reset in the list is reported as a change of the whole
        /// AggregateFunctions property, without saying which entries changed.
        /// </summary>
        private void OnAggregateFunctionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("AggregateFunctions");
        }

        #endregion // AggregateFunctions

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregatedGroupDescriptorBase"/> class.
        /// </summary>
        protected AggregatedGroupDescriptorBase()
        {
            // The collection is assigned first because both subscriptions below reach it through
            // the getter, which would return null before this line.
            AggregateFunctions = new AggregateFunctionCollection();
            AggregateFunctions.CollectionChanged += OnAggregateFunctionsCollectionChanged;
            AggregateFunctions.ItemChanged +=
                new EventHandler<ItemChangedEventArgs<AggregateFunction>>(OnAggregateFunctionsItemChanged);
        }

        #region IAggregateFunctionsProvider Members

        /// <summary>
        /// Explicit implementation returns the same collection instance, so a provider sees its
        /// live contents rather than a snapshot.
        /// </summary>
        IEnumerable<AggregateFunction> IAggregateFunctionsProvider.AggregateFunctions
        {
            get { return AggregateFunctions; }
        }

        #endregion
    }
}
