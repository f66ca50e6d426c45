/*
 * Base for projection builders. It takes the item type from the given parameter and keeps that
 * parameter, so nested builders' bodies and the final lambda from CreateSelectExpression all refer
 * to one parameter instance.
 */
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal abstract class SelectExpressionBuilder : ExpressionBuilderBase
    {
        private readonly System.Type projectedType;

        protected SelectExpressionBuilder(ParameterExpression parameterExpression, System.Type projectedType)
            : base(parameterExpression.Type)
        {
            ParameterExpression = parameterExpression;
            this.projectedType = projectedType;
        }

        public System.Type ProjectedType
        {
            get { return this.projectedType; }
        }

        public LambdaExpression CreateSelectExpression()
        {
            return Expression.Lambda(CreateBodyExpression(), ParameterExpression);
        }

        public abstract Expression CreateBodyExpression();
    }
}
