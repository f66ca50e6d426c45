/*
 * Contract of a projection descriptor: one member of the projected type and the value put in it.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a projection abstraction that knows how to create the value of one projected member.
    /// </summary>
    public interface ISelectDescriptor : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the name of the member of the projected type.
        /// </summary>
        string ProjectedMemberName { get; }

        /// <summary>
        /// Gets the type of the member of the projected type.
        /// </summary>
        Type ProjectedMemberType { get; }

        /// <summary>
        /// Creates the expression that gives the projected value of an item.
        /// </summary>
        /// <param name="instance">The item parameter.</param>
        Expression CreateSelectExpression(Expression instance);
    }
}
