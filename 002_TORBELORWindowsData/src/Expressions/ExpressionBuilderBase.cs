/*
 * Base for expression builders over one item type; each builder gets its own options object and a
 * single lambda parameter named "item" of that type, which a caller can replace through the
 * setter.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal abstract class ExpressionBuilderBase
    {
        private readonly ExpressionBuilderOptions options;
        private readonly System.Type itemType;
        private ParameterExpression parameterExpression;

        protected ExpressionBuilderBase(System.Type itemType)
        {
            this.itemType = itemType;
            this.options = new ExpressionBuilderOptions();
        }

        public ExpressionBuilderOptions Options
        {
            get { return this.options; }
        }

        protected internal System.Type ItemType
        {
            get { return this.itemType; }
        }

        protected internal ParameterExpression ParameterExpression
        {
            get
            {
                // Created on first read; later reads return this same instance until the setter
                // replaces it.
                if (this.parameterExpression == null)
                {
                    this.parameterExpression = Expression.Parameter(this.ItemType, "item");
                }

                return this.parameterExpression;
            }
            set
            {
                this.parameterExpression = value;
            }
        }
    }
}
