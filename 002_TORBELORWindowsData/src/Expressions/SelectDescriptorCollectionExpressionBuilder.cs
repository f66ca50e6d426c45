/*
 * Builds a projection body of the form new ProjectedType { Member = value, ... }, with one binding
 * per select descriptor. Each binding comes from its own SelectDescriptorExpressionBuilder that
 * shares this builder's parameter and options, so all values read from the same lambda parameter.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class SelectDescriptorCollectionExpressionBuilder : SelectExpressionBuilder
    {
        SelectDescriptorCollection selectDescriptors;

        private NewExpression projectedInstance;

        public SelectDescriptorCollectionExpressionBuilder(ParameterExpression parameterExpression, SelectDescriptorCollection selectDescriptors)
            : base(parameterExpression, selectDescriptors.ProjectedType)
        {
            this.selectDescriptors = selectDescriptors;
        }

        private NewExpression ProjectedInstance
        {
            get
            {
                // Created once and reused; Expression.New needs a parameterless constructor on the
                // projected type.
                if (this.projectedInstance == null)
                {
                    projectedInstance = Expression.New(ProjectedType);
                }

                return this.projectedInstance;
            }
        }

        public override Expression CreateBodyExpression()
        {
            var projectedTypeMemberBindings = GetProjectedTypeMemberBindings();
            return Expression.MemberInit(this.ProjectedInstance, projectedTypeMemberBindings);
        }

        IEnumerable<MemberBinding> GetProjectedTypeMemberBindings()
        {
            // MemberInit enumerates these lazily; descriptors for Name and Price give new T { Name
            // = ..., Price = ... }.
            foreach (ISelectDescriptor selectDescriptor in selectDescriptors)
            {
                var expressionBuilder = new SelectDescriptorExpressionBuilder(ParameterExpression, selectDescriptor, ProjectedType);
                expressionBuilder.Options.CopyFrom(Options);
                yield return expressionBuilder.CreateSelectMemberBinding();
            }
        }
    }
}
