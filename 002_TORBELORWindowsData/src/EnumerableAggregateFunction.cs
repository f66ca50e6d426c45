/*
 * Shared base for aggregates that call a named LINQ method over a group, such as Count, Sum or
 * FirstOrDefault. EnumerableAggregateFunctionBase supplies the method name from each subclass, the
 * type that holds the extension methods and a generated function name. EnumerableAggregateFunction
 * passes the group expression and itself to EnumerableAggregateFunctionExpressionBuilder and
 * returns the expression it creates.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a type of aggregate function that can be applied to a group
    /// of items.
    /// </summary>
    public abstract class EnumerableAggregateFunction : EnumerableAggregateFunctionBase
    {
        /// <summary>
        /// Creates an aggregation expression.
        /// </summary>
        /// <param name="enumerableExpression">
        /// Expression referring to an IEnumerable&lt;TElement&gt; over items that should be aggregated.
        /// </param>
        /// <returns>Expression performing an aggregation data operation.</returns>
        public override Expression CreateAggregateExpression(Expression enumerableExpression)
        {
            return new EnumerableAggregateFunctionExpressionBuilder(enumerableExpression, this)
                .CreateAggregateExpression();
        }
    }

    /// <summary>
    /// Represents a type of aggregate function that can be applied to a group
    /// of items.
    /// </summary>
    public abstract class EnumerableAggregateFunctionBase : AggregateFunction
    {
        /// <summary>
        /// When overridden in a derived class, gets the name of the aggregate function 
        /// to call on the group in the query.
        /// </summary>
        /// <value>The name of the aggregate method.</value>
        protected internal abstract string AggregateMethodName { get; }

        /// <summary>
        /// Gets the type that contains method set that supports EnumerableSelect.
        /// In most cases it is System.Linq.Enumerable.
        /// </summary>
        /// <value>The extension methods type.</value>
        protected internal virtual Type ExtensionMethodsType
        {
            // By default the aggregate method is looked up on System.Linq.Enumerable; a subclass
            // may override this to supply another type.
            get { return typeof(Enumerable); }
        }

        /// <summary>
        /// Gets the name describing this function, built from the aggregate
        /// method name and the hash code of this instance.
        /// </summary>
        /// <returns></returns>
        protected override string GenerateFunctionName()
        {
            // Example: a Sum function whose GetHashCode returns 123 is named "Sum_123". The
            // invariant culture keeps the number free of culture-specific formatting.
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}",
                AggregateMethodName, GetHashCode());
        }
    }
}
