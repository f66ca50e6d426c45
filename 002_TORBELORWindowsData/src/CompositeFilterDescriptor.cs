/*
 * Combines child filter descriptors into one filter joined by a logical operator. The child list
 * is created lazily, and whichever collection is current is watched: collection changes and
 * property changes of children are re-raised as property change notifications on this descriptor,
 * so a binding on the composite sees edits inside it. Building the filter goes to a collection
 * expression builder given this descriptor and its options.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a filter descriptor that composes other filter descriptors.
    /// </summary>
    [ContentProperty("FilterDescriptors")]
    public class CompositeFilterDescriptor : FilterDescriptorBase, ICompositeFilterDescriptor
    {
        #region Private Fields

        /// <summary>
        /// Null until first read or assignment; a collection assigned through SetFilterDescriptors
        /// has its events handled by this descriptor.
        /// </summary>
        private FilterDescriptorCollection filterDescriptors;
        private FilterCompositionLogicalOperator logicalOperator;

        #endregion

        #region ICompositeFilterDescriptor Members
        /// <summary>
        /// Gets or sets the logical operator which defines how 
        /// the <see cref="FilterDescriptors"/> should aggregate the filtering expressions.
        /// </summary>
        public FilterCompositionLogicalOperator LogicalOperator
        {
            get
            {
                return this.logicalOperator;
            }
            set
            {
                // Notification fires only on a real change, so setting the same operator raises
                // nothing.
                if (this.logicalOperator != value)
                {
                    this.logicalOperator = value;
                    this.OnPropertyChanged("LogicalOperator");
                }
            }
        }


        /// <summary>
        /// Gets or sets the filter descriptors that will be composited.
        /// </summary>
        public FilterDescriptorCollection FilterDescriptors
        {
            get
            {
                // Lazy creation goes through SetFilterDescriptors so the new collection is
                // subscribed too; no change notification is raised for it.
                if (this.filterDescriptors == null)
                {
                    this.SetFilterDescriptors(new FilterDescriptorCollection());
                }
                return this.filterDescriptors;
            }
            set
            {
                // Reference comparison: assigning the current collection again neither
                // resubscribes nor notifies.
                if (this.filterDescriptors != value)
                {
                    this.SetFilterDescriptors(value);
                    this.OnPropertyChanged("FilterDescriptors");
                }
            }
        }
        #endregion

        #region Protected methods

        protected override System.Linq.Expressions.Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            // The builder is given this composite and the parameter, and its options are set from
            // this descriptor's options before the body is built.
            var builder = new Expressions.FilterDescriptorCollectionExpressionBuilder(parameterExpression, this);
            builder.Options.CopyFrom(this.ExpressionBuilderOptions);
            return builder.CreateBodyExpression();
        }

        #endregion

        #region Private Methods

        void SetFilterDescriptors(FilterDescriptorCollection value)
        {
            // Handlers must come off the old collection first; otherwise it would keep raising
            // notifications on this descriptor and keep it referenced through its events.
            if (this.filterDescriptors != null)
            {
                this.UnsubscribeForFilterDescriptorCollectionEvents();
            }

            this.filterDescriptors = value;

            this.SubscribeForFilterDescriptorCollectionEvents();
        }

        void SubscribeForFilterDescriptorCollectionEvents()
        {
            this.filterDescriptors.CollectionChanged += this.OnFilterDescriptorsCollectionChanged;
            this.filterDescriptors.ItemChanged += this.OnFilterDescriptorsItemChanged;
        }

        void UnsubscribeForFilterDescriptorCollectionEvents()
        {
            this.filterDescriptors.CollectionChanged -= this.OnFilterDescriptorsCollectionChanged;
            this.filterDescriptors.ItemChanged -= this.OnFilterDescriptorsItemChanged;
        }
        #endregion

        #region ToString()

        /// <include file="FilterDescriptorDocs.xml" path="doc/ToString/*" />
        public override string ToString()
        {
            // An empty composite prints the word Empty rather than an empty string.
            if (this.FilterDescriptors.Count == 0)
            {
                return "Empty";
            }

            var builder = new StringBuilder();

            for (int i = 0; i < this.FilterDescriptors.Count; i++)
            {
                if (i > 0)
                {
                    // For an operator named And with children printing A and B, the text is '(A)
                    // AND (B)'.
                    builder.Append(" " + this.LogicalOperator.ToString().ToUpper(CultureInfo.InvariantCulture) + " ");
                }
                builder.Append("(" + this.FilterDescriptors[i].ToString() + ")");
            }

            return builder.ToString();
        }

        #endregion

        #region Event Handlers
        private void OnFilterDescriptorsItemChanged(object sender, ItemChangedEventArgs<IFilterDescriptor> e)
        {
            // IndexOf gives the child's current position, producing names such as
            // 'FilterDescriptors[2].Value'; an item not found yields index -1.
            var index = this.filterDescriptors.IndexOf(e.Item);
            var propertyName = string.Format(CultureInfo.InvariantCulture, "FilterDescriptors[{0}].{1}", index, e.PropertyName);
            this.OnPropertyChanged(propertyName);
        }

        private void OnFilterDescriptorsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, move or reset is reported as a change of the whole
            // FilterDescriptors property.
            this.OnPropertyChanged("FilterDescriptors");
        }

        #endregion
    }
}
