/*
 * Lets an aggregate be defined by a typed lambda over a group's items instead of a named LINQ
 * method. The lambda is kept as an expression tree and, when the aggregation query is built, is
 * passed with the group's parameter expression to ParameterRewriter.Rewrite, whose result is used
 * as this function's aggregation expression.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a typed aggregation function that can be applied
    /// to a group of items.
    /// </summary>
    /// <typeparam name="TElement">The type of items collection is aggregated over.</typeparam>
    /// <typeparam name="TResult">The type of aggregation result.</typeparam>
    public class AggregateFunction<TElement, TResult> : AggregateFunction
    {
        private Expression<Func<IEnumerable<TElement>, TResult>> aggregationExpression;

        /// <summary>
        /// Gets or sets the function providing aggregation logic.
        /// </summary>
        public Expression<Func<IEnumerable<TElement>, TResult>> AggregationExpression
        {
            get { return aggregationExpression; }
            set
            {
                // Reference comparison: assigning the same expression object again raises no
                // notification, while an equal but separately built expression does.
                if (value != aggregationExpression)
                {
                    aggregationExpression = value;
                    OnPropertyChanged("AggregationExpression");
                }
            }
        }

        /// <summary>
        /// Creates an aggregation expression.
        /// </summary>
        /// <param name="enumerableExpression">
        /// Expression referring to an IEnumerable&lt;TElement&gt; over items that should be aggregated.
        /// </param>
        /// <returns>Expression performing an aggregation data operation.</returns>
        public override Expression CreateAggregateExpression(Expression enumerableExpression)
        {
            // The cast requires the caller to pass a ParameterExpression; any other kind of
            // expression throws InvalidCastException here.
            return ParameterRewriter.Rewrite(AggregationExpression,
                (ParameterExpression)enumerableExpression);
        }
    }
}
