/*
 * Groups items of TElement by a strongly typed lambda and can sort the resulting groups by a
 * second lambda over IGrouping<TKey, TElement>. Both lambdas are dependency properties whose
 * change callbacks raise a property-changed notification. When a key or sort expression is
 * requested, the stored lambda is rewritten against the parameter the caller supplies, so it can
 * be embedded in the caller's larger expression. When a lambda is not set, the base class builds
 * the expression instead.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    public class GroupDescriptor<TElement, TKey, TSortingKey> : AggregatedGroupDescriptorBase
    {
        public static readonly DependencyProperty GroupingExpressionProperty =
            DependencyProperty.Register(
                "GroupingExpression",
                typeof(Expression<Func<TElement, TKey>>),
                typeof(GroupDescriptor<TElement, TKey, TSortingKey>),
                new PropertyMetadata(OnGroupExpressionPropertyChanged));

        public Expression<Func<TElement, TKey>> GroupingExpression
        {
            get => (Expression<Func<TElement, TKey>>)GetValue(GroupingExpressionProperty);
            set => SetValue(GroupingExpressionProperty, value);
        }

        private static void OnGroupExpressionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((GroupDescriptor<TElement, TKey, TSortingKey>)sender).OnPropertyChanged("GroupingExpression");
        }

        /// <summary>
        /// The sort lambda receives a whole group, so it can sort by group-level values such as a
        /// count or a key.
        /// </summary>
        public static readonly DependencyProperty GroupSortingExpressionProperty =
            DependencyProperty.Register(
                "GroupSortingExpression",
                typeof(Expression<Func<IGrouping<TKey, TElement>, TSortingKey>>),
                typeof(GroupDescriptor<TElement, TKey, TSortingKey>),
                new PropertyMetadata(OnGroupSortingExpressionPropertyChanged));

        public Expression<Func<IGrouping<TKey, TElement>, TSortingKey>> GroupSortingExpression
        {
            get => (Expression<Func<IGrouping<TKey, TElement>, TSortingKey>>)GetValue(GroupSortingExpressionProperty);
            set => SetValue(GroupSortingExpressionProperty, value);
        }

        private static void OnGroupSortingExpressionPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((GroupDescriptor<TElement, TKey, TSortingKey>)sender).OnPropertyChanged("GroupSortingExpression");
        }
        
        protected override System.Linq.Expressions.Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            if (GroupingExpression != null)
            {
                // The lambda's own parameter is replaced by parameterExpression, whose type must
                // match TElement for the rewritten expression to be valid.
                return ParameterRewriter.Rewrite(GroupingExpression, parameterExpression);
            }

            return base.CreateGroupKeyExpression(parameterExpression);
        }
        
        public override System.Linq.Expressions.Expression CreateGroupSortExpression(System.Linq.Expressions.Expression groupingExpression)
        {
            if (GroupSortingExpression != null)
            {
                // The cast requires the argument to be a ParameterExpression; any other expression
                // kind throws InvalidCastException here.
                return ParameterRewriter.Rewrite(GroupSortingExpression, (ParameterExpression)groupingExpression);
            }

            return base.CreateGroupSortExpression(groupingExpression);
        }
    }
}
