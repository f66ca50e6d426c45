/*
 * Base of the aggregate functions. FunctionName identifies a function's result and names its
 * property in the generated projection class; when it is not set, the function generates one.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents an aggregate function evaluated over a group of items.
    /// </summary>
    public abstract class AggregateFunction : INotifyPropertyChanged
    {
        private string caption;
        private string functionName;
        private string resultFormatString;

        /// <summary>
        /// Raised when a property of the function changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the caption of the results, for example "Total".
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set
            {
                if (this.caption != value)
                {
                    this.caption = value;
                    this.OnPropertyChanged("Caption");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the function; a generated name when none is set.
        /// </summary>
        public string FunctionName
        {
            get { return string.IsNullOrEmpty(this.functionName) ? this.GenerateFunctionName() : this.functionName; }
            set
            {
                if (this.functionName != value)
                {
                    this.functionName = value;
                    this.OnPropertyChanged("FunctionName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the composite format, such as "{0:C}", that formats the result value.
        /// </summary>
        public string ResultFormatString
        {
            get { return this.resultFormatString; }
            set
            {
                if (this.resultFormatString != value)
                {
                    this.resultFormatString = value;
                    this.OnPropertyChanged("ResultFormatString");
                }
            }
        }

        /// <summary>
        /// Creates the expression that aggregates the items.
        /// </summary>
        /// <param name="enumerableExpression">An expression of type IEnumerable&lt;TElement&gt; over the items.</param>
        public abstract Expression CreateAggregateExpression(Expression enumerableExpression);

        /// <summary>
        /// Computes the new result after one item was added or removed; null asks for the result to
        /// be computed again from all items, which is what this base does.
        /// </summary>
        public virtual object Merge(object item, AggregateResultMergeAction mergeAction,
            AggregateResult originalAggregateResult, QueryableCollectionViewGroup group)
        {
            return null;
        }

        /// <summary>
        /// Generates a name for a function whose <see cref="FunctionName"/> is not set.
        /// </summary>
        protected virtual string GenerateFunctionName()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", this.GetType().Name, this.GetHashCode());
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
