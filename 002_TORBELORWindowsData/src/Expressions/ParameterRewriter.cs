/*
 * Moves a lambda's body onto another parameter, so bodies from separately built lambdas can share
 * one parameter inside a new lambda.
 */
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class ParameterRewriter : ExpressionVisitor
    {
        readonly ParameterExpression oldParameter;
        readonly ParameterExpression newParameter;

        private ParameterRewriter(ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            this.oldParameter = oldParameter;
            this.newParameter = newParameter;
        }

        protected override Expression VisitParameter(ParameterExpression p)
        {
            // Parameters are matched by reference, so a different parameter with the same name and
            // type is left alone.
            if (this.oldParameter == p)
            {
                return this.newParameter;
            }

            return p;
        }

        public static Expression Rewrite(LambdaExpression lambda, ParameterExpression newParameter)
        {
            // Returns the rewritten body, not a lambda; if the lambda has no parameters, nothing
            // is replaced.
            return new ParameterRewriter(lambda.Parameters.FirstOrDefault(), newParameter).Visit(lambda.Body);
        }
    }
}
