/*
 * Contract of a group descriptor: the group key over an item, the key that orders the groups, and
 * an optional direction for that order.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a grouping abstraction that knows how to create group key and group sort expressions.
    /// </summary>
    public interface IGroupDescriptor : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the sort direction of the groups; null leaves them unsorted.
        /// </summary>
        ListSortDirection? SortDirection { get; set; }

        /// <summary>
        /// Creates the expression that gives the group key of an item.
        /// </summary>
        /// <param name="itemExpression">The item parameter.</param>
        Expression CreateGroupKeyExpression(ParameterExpression itemExpression);

        /// <summary>
        /// Creates the expression that gives the key by which groups are sorted.
        /// </summary>
        /// <param name="groupingExpression">An expression of type IGrouping&lt;TKey, TElement&gt;.</param>
        Expression CreateGroupSortExpression(Expression groupingExpression);
    }
}
