/*
 * Base of the group descriptors: the content shown for the grouping, the direction in which the
 * groups are sorted (ascending unless changed; null leaves them unsorted), and the expression
 * hooks. By default items are grouped by themselves and groups are sorted by their key.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using Expression = System.Linq.Expressions.Expression;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Serves as a base class for group descriptors.
    /// </summary>
    public abstract class GroupDescriptorBase : DescriptorBase, IGroupDescriptor
    {
        public static readonly DependencyProperty DisplayContentProperty =
            DependencyProperty.Register(
                "DisplayContent",
                typeof(object),
                typeof(GroupDescriptorBase),
                new PropertyMetadata(OnDisplayContentPropertyChanged));

        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.Register(
                "SortDirection",
                typeof(ListSortDirection?),
                typeof(GroupDescriptorBase),
                new PropertyMetadata(ListSortDirection.Ascending, OnSortDirectionPropertyChanged));

        /// <summary>
        /// Gets or sets the content that represents this grouping, for example in a group header.
        /// </summary>
        public object DisplayContent
        {
            get { return this.GetValue(DisplayContentProperty); }
            set { this.SetValue(DisplayContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the sort direction of the groups; null leaves them unsorted.
        /// </summary>
        public ListSortDirection? SortDirection
        {
            get { return (ListSortDirection?)this.GetValue(SortDirectionProperty); }
            set { this.SetValue(SortDirectionProperty, value); }
        }

        private static void OnDisplayContentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((GroupDescriptorBase)sender).OnPropertyChanged("DisplayContent");
        }

        private static void OnSortDirectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((GroupDescriptorBase)sender).OnPropertyChanged("SortDirection");
        }

        Expression IGroupDescriptor.CreateGroupKeyExpression(ParameterExpression itemExpression)
        {
            return this.CreateGroupKeyExpression(itemExpression);
        }

        /// <summary>
        /// Creates the group key expression of an item; by default the item itself.
        /// </summary>
        /// <param name="parameterExpression">The item parameter.</param>
        protected virtual Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            return parameterExpression;
        }

        /// <summary>
        /// Creates the expression by which groups are sorted; by default the group key.
        /// </summary>
        /// <param name="groupingExpression">An expression of type IGrouping&lt;TKey, TElement&gt;.</param>
        public virtual Expression CreateGroupSortExpression(Expression groupingExpression)
        {
            return Expression.Property(groupingExpression, "Key");
        }

        internal virtual GroupDescription ToGroupDescription()
        {
            return null;
        }
    }
}
