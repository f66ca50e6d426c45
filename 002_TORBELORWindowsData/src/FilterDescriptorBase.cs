/*
 * Gives every filter descriptor a public entry point that accepts a general expression, checks
 * that it is a parameter expression, and forwards it to a protected overload that subclasses
 * override to produce their filter body.
 */
using System;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Base class for the filter descriptor implementations.
    /// </summary>
    public class FilterDescriptorBase : DescriptorBase, IFilterDescriptor
    {
        /// <summary>
        /// Creates an expression tree that can be used to filter based 
        /// on this descriptor's members.
        /// </summary>
        /// <param name="instance">The root expression.</param>
        public virtual Expression CreateFilterExpression(Expression instance)
        {
            var instanceExpression = instance as ParameterExpression;

            if (instanceExpression == null)
            {
                // Any other node, such as a member access, is rejected; a null instance also fails
                // the cast and lands here.
                throw new ArgumentException("Parameter should be of type ParameterExpression", "instance");
            }

            return this.CreateFilterExpression(instanceExpression);
        }

        /// <summary>
        /// Creates an expression tree that can be used to filter based
        /// on this descriptor's members.
        /// </summary>
        /// <param name="parameterExpression">The root expression with known type.</param>
        protected virtual Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            // With no override, the body is just the item parameter itself.
            return parameterExpression;
        }
    }
}
