/*
 * Filters items of type T with a typed lambda stored in a dependency property; to build the
 * filter, the lambda's parameter is rewritten to the caller's parameter expression so its body can
 * be combined with other filters.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a custom generic filter descriptor.
    /// </summary>
    /// <typeparam name="T">The type of the filtered collection.</typeparam>
    public class FilterDescriptor<T> : FilterDescriptorBase
    {
        public Expression<Func<T, bool>> FilteringExpression
        {
            get
            {
                return (Expression<Func<T, bool>>)this.GetValue(FilteringExpressionProperty);
            }
            set
            {
                this.SetValue(FilteringExpressionProperty, value);
            }
        }

        public static readonly DependencyProperty FilteringExpressionProperty =
            DependencyProperty.Register(
                "FilteringExpression",
                typeof(Expression<Func<T, bool>>),
                typeof(FilterDescriptor<T>),
                new PropertyMetadata(OnFilterExpressionPropertyChanged));

        private static void OnFilterExpressionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((FilterDescriptor<T>)sender).OnPropertyChanged("FilteringExpression");
        }

        protected override System.Linq.Expressions.Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            // Passes the stored lambda, which is null until the property is set, to
            // ParameterRewriter with the given parameter.
            return ParameterRewriter.Rewrite(this.FilteringExpression, parameterExpression);
        }
    }
}
