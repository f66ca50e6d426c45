/*
 * Produces the value and member binding for one select descriptor. The descriptor builds the value
 * from the shared parameter, and the result is bound to the projected type's property whose name
 * the descriptor gives.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class SelectDescriptorExpressionBuilder : SelectExpressionBuilder
    {
        private readonly ISelectDescriptor descriptor;

        public SelectDescriptorExpressionBuilder(ParameterExpression parameterExpression, ISelectDescriptor descriptor, System.Type projectedType)
            : base(parameterExpression, projectedType)
        {
            ParameterExpression = parameterExpression;
            this.descriptor = descriptor;
        }

        public ISelectDescriptor Descriptor
        {
            get { return this.descriptor; }
        }

        public PropertyInfo ProjectedMember
        {
            get
            {
                // The property is looked up by name on each access; a name with no matching
                // property gives null, and Expression.Bind then throws.
                return ProjectedType.GetProperty(Descriptor.ProjectedMemberName);
            }
        }

        public MemberBinding CreateSelectMemberBinding()
        {
            var memberAccessExpression = CreateBodyExpression();
            return Expression.Bind(ProjectedMember, memberAccessExpression);
        }

        public override Expression CreateBodyExpression()
        {
            // Options go to the descriptor first, since it reads them while building the
            // expression.
            SetExpressionBuilderOptions();
            return Descriptor.CreateSelectExpression(ParameterExpression);
        }

        private void SetExpressionBuilderOptions()
        {
            var descriptorBase = Descriptor as DescriptorBase;
            if (descriptorBase != null)
            {
                descriptorBase.ExpressionBuilderOptions.CopyFrom(Options);
            }
        }
    }
}
