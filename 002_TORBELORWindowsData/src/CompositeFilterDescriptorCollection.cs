/*
 * Lets a filter descriptor collection act as a composite filter itself: the collection is its own
 * child list and carries a logical operator. It builds its filter by copying its options, operator
 * and items into a temporary CompositeFilterDescriptor and asking that for the expression, and
 * ToString matches the composite's format.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a custom, non-generic filter descriptor.
    /// </summary>
    public class CompositeFilterDescriptorCollection : FilterDescriptorCollection, ICompositeFilterDescriptor
    {
        private FilterCompositionLogicalOperator logicalOperator;

        #region ICompositeFilterDescriptor Members

        public FilterCompositionLogicalOperator LogicalOperator
        {
            get
            {
                return this.logicalOperator;
            }
            set
            {
                if (this.logicalOperator != value)
                {
                    this.logicalOperator = value;
                    // Raised only on a real change, through the collection's own property change
                    // notification.
                    this.OnPropertyChanged(new PropertyChangedEventArgs("LogicalOperator"));
                }
            }
        }

        /// <summary>
        /// Both this explicit member and the protected FilterDescriptors return the collection
        /// itself, so composite code can treat it as its own child list.
        /// </summary>
        FilterDescriptorCollection ICompositeFilterDescriptor.FilterDescriptors
        {
            get
            {
                return this;
            }
        }

        #endregion

        protected FilterDescriptorCollection FilterDescriptors
        {
            get
            {
                return this;
            }
        }

        private ExpressionBuilderOptions options;
        internal ExpressionBuilderOptions ExpressionBuilderOptions
        {
            get
            {
                // Options are created on first use and kept, so settings made before building are
                // carried into each temporary composite.
                if (this.options == null)
                {
                    this.options = new ExpressionBuilderOptions();
                }
                return this.options;
            }
        }

        public Expression CreateFilterExpression(Expression instance)
        {
            // A fresh composite is made on every call and filled with this collection's current
            // items, so each expression reflects the state at call time.
            var descriptor = new CompositeFilterDescriptor();
            descriptor.ExpressionBuilderOptions.CopyFrom(this.ExpressionBuilderOptions);
            descriptor.LogicalOperator = this.LogicalOperator;
            descriptor.FilterDescriptors.AddRange(this);
            // The public overload requires a ParameterExpression and throws ArgumentException for
            // anything else.
            return descriptor.CreateFilterExpression(instance);
        }

        #region ToString()

        /// <include file="FilterDescriptorDocs.xml" path="doc/ToString/*" />
        public override string ToString()
        {
            if (this.Count == 0)
            {
                return "Empty";
            }

            var builder = new StringBuilder();

            for (int i = 0; i < this.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(" " + this.LogicalOperator.ToString().ToUpper(CultureInfo.InvariantCulture) + " ");
                }
                builder.Append("(" + this.FilterDescriptors[i].ToString() + ")");
            }

            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Explicit implementation maps the interface event onto the collection's PropertyChanged
        /// event, so LogicalOperator changes reach listeners subscribed through
        /// INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                this.PropertyChanged += value;
            }
            remove
            {
                this.PropertyChanged -= value;
            }
        }
    }
}
