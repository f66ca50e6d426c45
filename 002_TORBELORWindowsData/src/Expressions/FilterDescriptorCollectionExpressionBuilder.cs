/*
 * Joins the filters of a composite descriptor with AND or OR, skipping those that have nothing to
 * filter by. With no filter left the body is the unset-value marker and the lambda is null.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class FilterDescriptorCollectionExpressionBuilder : ExpressionBuilderBase
    {
        private readonly ICompositeFilterDescriptor filterDescriptor;

        public FilterDescriptorCollectionExpressionBuilder(ParameterExpression parameterExpression, ICompositeFilterDescriptor filterDescriptor)
            : base(parameterExpression.Type)
        {
            this.ParameterExpression = parameterExpression;
            this.filterDescriptor = filterDescriptor;
        }

        public Expression CreateBodyExpression()
        {
            Expression body = null;
            foreach (var descriptor in this.filterDescriptor.FilterDescriptors)
            {
                var descriptorBase = descriptor as DescriptorBase;
                if (descriptorBase != null)
                {
                    // Passes this builder's options to each child before it builds its expression.
                    // The type tests cover both a single descriptor and a nested collection of
                    // descriptors.
                    descriptorBase.ExpressionBuilderOptions.CopyFrom(this.Options);
                }

                var collection = descriptor as CompositeFilterDescriptorCollection;
                if (collection != null)
                {
                    collection.ExpressionBuilderOptions.CopyFrom(this.Options);
                }

                var expression = descriptor.CreateFilterExpression(this.ParameterExpression);
                // A child that gives the unset-value marker adds nothing to the join. For example,
                // children A (inactive), B and C under Or give B || C.
                if (expression.IsFilterDescriptorUnsetValue())
                {
                    continue;
                }

                // The first kept child becomes the body as it is. Later children are folded in
                // from the left, so A, B and C under And give (A && B) && C, using the
                // short-circuiting AndAlso and OrElse.
                if (body == null)
                {
                    body = expression;
                }
                else if (this.filterDescriptor.LogicalOperator == FilterCompositionLogicalOperator.And)
                {
                    body = Expression.AndAlso(body, expression);
                }
                else
                {
                    body = Expression.OrElse(body, expression);
                }
            }

            // With no kept child, the marker is returned instead of null, so a caller can test the
            // result with IsFilterDescriptorUnsetValue, as this loop does for each child.
            return body ?? ExpressionParser.FilterDescriptorUnsetValueLiteral;
        }

        public LambdaExpression CreateFilterExpression()
        {
            var body = this.CreateBodyExpression();
            // The marker becomes a null lambda here, while any other body is wrapped over the same
            // parameter that every child read.
            return body.IsFilterDescriptorUnsetValue() ? null : Expression.Lambda(body, this.ParameterExpression);
        }
    }
}
