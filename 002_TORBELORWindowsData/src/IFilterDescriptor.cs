/*
 * Contract of every filter descriptor: it builds a boolean filter body over an item expression.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a filtering abstraction that knows how to create predicate filtering expression.
    /// </summary>
    public interface IFilterDescriptor : INotifyPropertyChanged
    {
        /// <summary>
        /// Creates a predicate filter expression used for collection filtering.
        /// </summary>
        /// <param name="instance">The instance expression, which will be used for filtering.</param>
        Expression CreateFilterExpression(Expression instance);
    }
}
