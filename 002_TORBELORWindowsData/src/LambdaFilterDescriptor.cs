/*
 * Filters by applying an operator and value to whatever a stored lambda selects from an item,
 * rather than to a named member. The lambda's body type becomes the data type, copies keep the
 * same lambda, and the expression is built by a lambda filter expression builder given this
 * descriptor and its options.
 */
using System;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a filter descriptor which uses LambdaExpression 
    /// to define how this descriptor should filter its member type.
    /// </summary>
    internal class LambdaFilterDescriptor : OperatorValueFilterDescriptorBase
    {
        private LambdaExpression lambdaExpression;

        public LambdaExpression LambdaExpression
        {
            get { return this.lambdaExpression; }
            // A plain field with no change notification, unlike Operator and Value, so swapping
            // the lambda raises no event.
            set { this.lambdaExpression = value; }
        }

        public LambdaFilterDescriptor()
        {
        }

        public LambdaFilterDescriptor(LambdaExpression lambda, FilterOperator filterOperator, object filterValue, bool isCaseSensitive)
        {
            this.lambdaExpression = lambda;
            this.Operator = filterOperator;
            this.Value = filterValue;
            this.IsCaseSensitive = isCaseSensitive;
        }

        #region OperatorValueFilterDescriptorBase Overrides

        internal override Type DataType
        {
            get
            {
                if (this.LambdaExpression != null)
                {
                    // For example, a lambda p => p.Age returning int gives int; with no lambda the
                    // result is null.
                    return this.LambdaExpression.Body.Type;
                }
                else
                {
                    return null;
                }
            }
        }

        internal override OperatorValueFilterDescriptorBase Copy()
        {
            return new LambdaFilterDescriptor(
                this.LambdaExpression,
                this.Operator,
                this.Value,
                this.IsCaseSensitive);
        }

        protected override Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            var builder = new Expressions.LambdaFilterDescriptorExpressionBuilder(parameterExpression, this);
            builder.Options.CopyFrom(this.ExpressionBuilderOptions);
            return builder.CreateBodyExpression();
        }


        public override bool IsActive
        {
            get
            {
                // Without a lambda there is nothing to compare; otherwise the rules match
                // FilterDescriptor: unary operators are active, and the others need a value other
                // than UnsetValue.
                if (this.LambdaExpression == null)
                {
                    return false;
                }

                if (this.Operator.IsUnary())
                {
                    return true;
                }

                return (this.Value != UnsetValue);
            }
        }
        #endregion


    }
}
