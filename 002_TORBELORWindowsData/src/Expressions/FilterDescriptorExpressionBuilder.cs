/*
 * Builds the filter body of a FilterDescriptor, reading its Member from the item.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    /// <summary>
    /// Supplies only the member read; the base class builds the operator and value comparison on
    /// top of it.
    /// </summary>
    internal class FilterDescriptorExpressionBuilder : OperatorValueFilterDescriptorExpressionBuilderBase
    {
        private readonly FilterDescriptor descriptor;

        public FilterDescriptorExpressionBuilder(ParameterExpression parameterExpression, FilterDescriptor descriptor)
            : base(parameterExpression, descriptor)
        {
            this.descriptor = descriptor;
        }

        protected override Expression CreateMemberExpression()
        {
            // The member path is resolved against the item type, using the descriptor's declared
            // MemberType. The access builder gets this builder's parameter and options, so it
            // reads the same item under the same settings.
            var builder = ExpressionBuilderFactory.MemberAccess(this.ItemType, this.descriptor.MemberType, this.descriptor.Member);
            builder.ParameterExpression = this.ParameterExpression;
            builder.Options.CopyFrom(this.Options);
            return builder.CreateMemberAccessExpression();
        }
    }
}
