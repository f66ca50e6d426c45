/*
 * Contract of a sort descriptor: a direction and the sort key built over an item expression.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a sorting abstraction that knows how to create sort key expressions.
    /// </summary>
    public interface ISortDescriptor : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the sort direction for this sort descriptor.
        /// </summary>
        ListSortDirection SortDirection { get; set; }

        /// <summary>
        /// Creates a sort key expression that returns the key that should be used for sorting.
        /// </summary>
        /// <param name="itemExpression">The item expression.</param>
        Expression CreateSortKeyExpression(Expression itemExpression);
    }
}
