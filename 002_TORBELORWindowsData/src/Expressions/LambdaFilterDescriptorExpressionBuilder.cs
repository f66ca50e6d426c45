/*
 * Builds the filter body of a LambdaFilterDescriptor, whose member is the body of its lambda moved
 * onto the item parameter.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class LambdaFilterDescriptorExpressionBuilder : OperatorValueFilterDescriptorExpressionBuilderBase
    {
        private readonly LambdaFilterDescriptor descriptor;

        public LambdaFilterDescriptorExpressionBuilder(ParameterExpression parameterExpression, LambdaFilterDescriptor descriptor)
            : base(parameterExpression, descriptor)
        {
            this.descriptor = descriptor;
        }

        protected override Expression CreateMemberExpression()
        {
            return ParameterRewriter.Rewrite(this.descriptor.LambdaExpression, this.ParameterExpression);
        }
    }
}
