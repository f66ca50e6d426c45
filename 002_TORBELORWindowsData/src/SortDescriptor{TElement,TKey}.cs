/*
 * Sorts by a strongly typed key lambda held in a dependency property. Each change of the lambda is
 * reported as a SortingExpression property change. When a sort key is asked for, the lambda and
 * the caller's parameter go through ParameterRewriter.Rewrite, and its result is the key.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    public class SortDescriptor<TElement, TKey> : SortDescriptorBase
    {
        public static readonly DependencyProperty SortingExpressionProperty =
            DependencyProperty.Register("SortingExpression", typeof(Expression<Func<TElement, TKey>>), typeof(SortDescriptor<TElement, TKey>),
            new PropertyMetadata(OnSortExpressionPropertyChanged));

        public Expression<Func<TElement, TKey>> SortingExpression
        {
            get { return (Expression<Func<TElement, TKey>>)this.GetValue(SortingExpressionProperty); }
            set { this.SetValue(SortingExpressionProperty, value); }
        }

        /// <summary>
        /// Runs for any change of the dependency property value, whether it comes through the
        /// setter or from the property system.
        /// </summary>
        private static void OnSortExpressionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((SortDescriptor<TElement, TKey>)sender).OnPropertyChanged("SortingExpression");
        }


        protected override System.Linq.Expressions.Expression CreateSortKeyExpression(ParameterExpression parameterExpression)
        {
            // SortingExpression is read on each call, so a new lambda applies to the next key that
            // is built.
            return ParameterRewriter.Rewrite( this.SortingExpression, parameterExpression );
        }
    }
}
