/*
 * Base of the builders that turn an aggregate function into an expression over a sequence of items;
 * ItemType is the element type of that sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    /// <summary>
    /// Turns an aggregate function into an expression over a sequence of items: the constructor
    /// finds the sequence's element type and passes it to the base as the item type, and it keeps
    /// the sequence expression and the function for subclasses, which build the result in
    /// CreateAggregateExpression.
    /// </summary>
    internal abstract class AggregateFunctionExpressionBuilderBase : ExpressionBuilderBase
    {
        private readonly Expression enumerableExpression;
        private readonly AggregateFunction function;

        protected AggregateFunctionExpressionBuilderBase(Expression enumerableExpression, AggregateFunction function)
            : base(GetElementType(enumerableExpression.Type))
        {
            this.enumerableExpression = enumerableExpression;
            this.function = function;
        }

        public AggregateFunction Function
        {
            get { return this.function; }
        }

        public Expression EnumerableExpression
        {
            get { return this.enumerableExpression; }
        }

        public abstract Expression CreateAggregateExpression();

        private static Type GetElementType(Type enumerableType)
        {
            // The type itself is checked before its interfaces, so both IEnumerable<Order> and
            // List<Order> give Order; First throws when no IEnumerable<T> is found.
            var sequenceType = new[] { enumerableType }.Concat(enumerableType.GetInterfaces())
                .First(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return sequenceType.GetGenericArguments()[0];
        }
    }
}
