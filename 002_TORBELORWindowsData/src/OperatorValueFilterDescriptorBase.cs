/*
 * Shared base for filters made of an operator, a value and a case flag. The three are dependency
 * properties whose callbacks turn each change into a property change notification, and subclasses
 * supply the data type, a copy and the active test. Value starts as a private singleton marker so
 * that no value stays distinct from a real null.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a filter descriptor used by the <see cref="FilterDescriptorCollection"/>
    /// class.
    /// </summary>
    [ContentProperty("Value")]
    public abstract class OperatorValueFilterDescriptorBase : FilterDescriptorBase
    {
        /// <summary>
        /// Operator defaults to IsEqualTo, so a new descriptor compares for equality until changed.
        /// </summary>
        public static readonly DependencyProperty OperatorProperty =
            DependencyProperty.Register(
                "Operator",
                typeof(FilterOperator),
                typeof(OperatorValueFilterDescriptorBase),
                new PropertyMetadata(FilterOperator.IsEqualTo, OnOperatorPropertyChanged));

        /// <summary>
        /// The default is the unset marker, read once when the metadata is built; being a shared
        /// singleton, every descriptor starts with the same marker object.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(object),
                typeof(OperatorValueFilterDescriptorBase),
                new PropertyMetadata(UnsetValue, OnValuePropertyChanged));

        /// <summary>
        /// Case sensitivity is off by default.
        /// </summary>
        public static readonly DependencyProperty IsCaseSensitiveProperty =
            DependencyProperty.Register(
                "IsCaseSensitive",
                typeof(bool),
                typeof(OperatorValueFilterDescriptorBase),
                new PropertyMetadata(false, OnIsCaseSensitivePropertyChanged));



        /// <summary>
        /// Type of the value being compared, which each subclass takes from its own source; it may
        /// be null.
        /// </summary>
        internal abstract Type DataType { get; }

        internal abstract OperatorValueFilterDescriptorBase Copy();

        /// <summary>
        /// In the shown subclasses this is false without a member or lambda, true for unary
        /// operators, and otherwise whether Value differs from UnsetValue.
        /// </summary>
        public abstract bool IsActive { get; }

        #region Public dependency properties
        /// <summary>
        /// Gets or sets the filter operator.
        /// </summary>
        public FilterOperator Operator
        {
            get { return (FilterOperator)GetValue(OperatorProperty); }
            set { SetValue(OperatorProperty, value); }
        }

        private static void OnOperatorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((OperatorValueFilterDescriptorBase)sender).OnPropertyChanged("Operator");
        }

        /// <summary>
        /// Gets or sets the filter value/filter pattern.
        /// </summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((OperatorValueFilterDescriptorBase)sender).OnPropertyChanged("Value");
        }

        /// <summary>
        /// Gets or sets whether the filter should be case sensitive.
        /// </summary>
        public bool IsCaseSensitive
        {
            get { return (bool)GetValue(IsCaseSensitiveProperty); }
            set { SetValue(IsCaseSensitiveProperty, value); }
        }

        private static void OnIsCaseSensitivePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((OperatorValueFilterDescriptorBase)sender).OnPropertyChanged("IsCaseSensitive");
        }

        #endregion

        #region Unset value

        /// <summary>
        /// Represents the constant value that will be used for <see cref="OperatorValueFilterDescriptorBase.Value"/> 
        /// property to determine if there is no filter value specified.
        /// </summary>
        public static object UnsetValue
        {
            get
            {
                // Always the same instance, so reference comparison with UnsetValue is enough to
                // detect it.
                return OperatorValueFilterDescriptorBaseUnsetValue.Instance;
            }
        }

        /// <summary>
        /// Private nested type, so outside code cannot create another marker or confuse it with a
        /// value of a public type.
        /// </summary>
        sealed class OperatorValueFilterDescriptorBaseUnsetValue
        {
            public static OperatorValueFilterDescriptorBaseUnsetValue Instance { get; private set; }

            static OperatorValueFilterDescriptorBaseUnsetValue()
            {
                Instance = new OperatorValueFilterDescriptorBaseUnsetValue();
            }

            public override string ToString()
            {
                // Prints as an empty string, so the marker adds no text where Value is formatted;
                // FilterDescriptor.ToString checks for it first and prints <Unset>.
                return string.Empty;
            }
        }

        #endregion

        protected OperatorValueFilterDescriptorBase()
        {
        }
    }
}
