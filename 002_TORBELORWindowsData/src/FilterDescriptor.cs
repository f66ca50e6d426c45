/*
 * Filters items by comparing one named member against a value with an operator, optionally case
 * sensitive and with a stated member type. Member, operator, value and case sensitivity are
 * dependency properties whose callbacks raise property change notifications; the expression is
 * built by a field expression builder given this descriptor and its options.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a filter descriptor used by the <see cref="FilterDescriptorCollection"/>
    /// class.
    /// </summary>
    public class FilterDescriptor : OperatorValueFilterDescriptorBase
    {
        #region Dependency properties

        public string Member
        {
            get { return (string)GetValue(MemberProperty); }
            set { SetValue(MemberProperty, value); }
        }
        /// <summary>
        /// With no default in the metadata Member starts null, so a new descriptor is inactive
        /// until a member is set.
        /// </summary>
        public static readonly DependencyProperty MemberProperty =
            DependencyProperty.Register("Member", typeof(string), typeof(FilterDescriptor),
            new PropertyMetadata(OnMemberPropertyChanged));

        private static void OnMemberPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((FilterDescriptor)sender).OnPropertyChanged("Member");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the type of the <see cref="Member"/>.
        /// </summary>
        public Type MemberType { get; set; }

        #endregion

        #region Public constructors

        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue)
        {
            this.Member = member;
            this.Operator = filterOperator;
            // Passing null stores a real null, which counts as a set value for IsActive, unlike
            // UnsetValue.
            this.Value = filterValue;
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool caseSensitive)
            : this(member, filterOperator, filterValue)
        {
            this.IsCaseSensitive = caseSensitive;
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool caseSensitive, Type memberType)
            : this(member, filterOperator, filterValue, caseSensitive)
        {
            this.MemberType = memberType;
        }

        #endregion

        #region Public methods

        protected override System.Linq.Expressions.Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            var builder = new Expressions.FilterDescriptorExpressionBuilder(parameterExpression, this);
            builder.Options.CopyFrom(this.ExpressionBuilderOptions);
            return builder.CreateBodyExpression();
        }

        #endregion

        public override string ToString()
        {
            string filterValue;
            // Reference comparison against the singleton marker; the unset value prints as <Unset>
            // and null as the word null.
            if (Value == UnsetValue)
            {
                filterValue = "<Unset>";
            }
            else
            {
                filterValue = (Value != null ? Value.ToString() : "null");
            }

            // For example, member Name, operator IsEqualTo, value Bob and case sensitivity on give
            // 'Name IsEqualTo Bob MC'.
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}{3}",
                (this.Member ?? "null"),
                this.Operator,
                filterValue,
                this.IsCaseSensitive ? " MC" : string.Empty);
        }


        internal override OperatorValueFilterDescriptorBase Copy()
        {
            // Settings go into a new descriptor through the five-argument constructor; the value
            // object itself is shared, not cloned.
            return new FilterDescriptor(this.Member, this.Operator, this.Value, this.IsCaseSensitive, this.MemberType);
        }

        internal override Type DataType
        {
            get
            {
                // MemberType is a plain property with no change notification and stays null when
                // it is not given.
                return this.MemberType;
            }
        }

        /// <summary>
        /// Gets whether this descriptor is empty and if so - should not be used.
        /// </summary>
        public override bool IsActive
        {
            get
            {
                if (string.IsNullOrEmpty(this.Member))
                {
                    return false;
                }

                // Unary operators such as IsNull need no value, so a member alone makes them
                // active.
                if (this.Operator.IsUnary())
                {
                    return true;
                }

                // For other operators any value but the marker, null included, makes the filter
                // active.
                return (this.Value != UnsetValue);
            }
        }
    }
}
