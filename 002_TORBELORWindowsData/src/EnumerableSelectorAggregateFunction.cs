/*
 * Base of the aggregates that call a LINQ method with a member selector, such as Sum(x =>
 * x.Price). PropertyName names the member (a path such as "Order.Price" works too).
 */
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents an aggregate function that aggregates one member of the items.
    /// </summary>
    public abstract class EnumerableSelectorAggregateFunction : EnumerableAggregateFunctionBase
    {
        private string propertyName;
        private MemberAccessExpressionCache memberAccessCache;

        /// <summary>
        /// Gets or sets the name of the member whose values are aggregated.
        /// </summary>
        public string PropertyName
        {
            get { return this.propertyName; }
            set
            {
                if (this.propertyName != value)
                {
                    this.propertyName = value;
                    this.memberAccessCache = null;
                    this.OnPropertyChanged("PropertyName");
                }
            }
        }

        /// <summary>
        /// Creates the expression that aggregates the member of the items.
        /// </summary>
        /// <param name="enumerableExpression">An expression of type IEnumerable&lt;TElement&gt; over the items.</param>
        public override Expression CreateAggregateExpression(Expression enumerableExpression)
        {
            return new EnumerableSelectorAggregateFunctionExpressionBuilder(enumerableExpression, this)
                .CreateAggregateExpression();
        }

        /// <summary>
        /// Reads the aggregated member of an item.
        /// </summary>
        protected object GetAggregationValue(object item)
        {
            if (this.memberAccessCache == null)
            {
                this.memberAccessCache = new MemberAccessExpressionCache(this.PropertyName, null);
            }

            return this.memberAccessCache.GetMemberValue(item);
        }
    }
}
