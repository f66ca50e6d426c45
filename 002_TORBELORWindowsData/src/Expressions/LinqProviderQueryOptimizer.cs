/*
 * Rewrites a nested grouping query so each inner level groups its parent group's items, instead of
 * filtering the whole source again. LambdaOptimizer takes each lambda, and ItemsBindingOptimizer
 * finds the Items binding holding the child query in that lambda's body. SelectOptimizer then
 * finds that query's Select, and GroupByOptimizer replaces the GroupBy source with the lambda's
 * first parameter made queryable. Items = source.Where(x => key(x) ==
 * group.Key).GroupBy(k).Select(r) becomes Items = group.AsQueryable().GroupBy(k).Select(r). The
 * Select lambda goes back through LambdaOptimizer, so deeper levels are rewritten the same way.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class LinqProviderQueryOptimizer
    {
        private Type itemType;
        private Expression originalExpression;

        public LinqProviderQueryOptimizer(Type itemType, Expression originalExpression)
        {
            this.itemType = itemType;
            this.originalExpression = originalExpression;
        }

        public Expression Optimize()
        {
            // Visiting the whole tree reaches every lambda, including quoted ones inside Queryable
            // calls.
            return new LambdaOptimizer(this.itemType).Visit(this.originalExpression);
        }

        private class LambdaOptimizer : ExpressionVisitor
        {
            private Type itemType;

            public LambdaOptimizer(Type itemType)
            {
                this.itemType = itemType;
            }

            private Expression ProcessLambda(LambdaExpression lambda)
            {
                // The lambda's first parameter, which is the grouping in a result selector,
                // becomes the source for inner GroupBy calls. Lambdas without an Items binding
                // come back unchanged.
                var body = new ItemsBindingOptimizer(lambda.Parameters.First(), this.itemType).Visit(lambda.Body);
                // ExpressionVisitor returns the same instance when nothing changed, so a reference
                // comparison decides whether a new lambda of the same delegate type is needed.
                if (lambda.Body != body)
                {
                    return Expression.Lambda(lambda.Type, body, lambda.Parameters);
                }

                return lambda;
            }

            protected override Expression VisitLambda<T>(Expression<T> node)
            {
                return this.ProcessLambda(node);
            }
        }

        private class ItemsBindingOptimizer : ExpressionVisitor
        {
            private ParameterExpression parentLambdaParameter;
            private Type itemType;

            public ItemsBindingOptimizer(ParameterExpression parentLambdaParameter, Type itemType)
            {
                this.parentLambdaParameter = parentLambdaParameter;
                this.itemType = itemType;
            }

            private MemberBinding ProcessMemberBinding(MemberBinding binding)
            {
                var memberAssignmentBinding = binding as MemberAssignment;
                var isMemberAssignmentBinding = memberAssignmentBinding != null;
                // Only an assignment to a member named Items whose value is a method call
                // qualifies. Other bindings are visited normally, so Items bindings deeper in the
                // tree are still found.
                var isItems = memberAssignmentBinding != null && memberAssignmentBinding.Member.Name == "Items";
                var isMethodCallExpression = isMemberAssignmentBinding && memberAssignmentBinding.Expression is MethodCallExpression;
                var shouldOptimize = isItems && isMethodCallExpression;

                if (shouldOptimize)
                {
                    return this.OptimizeItemsBinding(memberAssignmentBinding, binding);
                }

                return base.VisitMemberBinding(binding);
            }

            protected override MemberBinding VisitMemberBinding(MemberBinding node)
            {
                return this.ProcessMemberBinding(node);
            }

            private MemberBinding OptimizeItemsBinding(MemberAssignment memberAssignmentBinding, MemberBinding binding)
            {
                var itemsExpressionBody = new SelectOptimizer(this.parentLambdaParameter, this.itemType).Visit(memberAssignmentBinding.Expression);
                if (memberAssignmentBinding.Expression != itemsExpressionBody)
                {
                    return Expression.Bind(memberAssignmentBinding.Member, itemsExpressionBody);
                }
                return binding;
            }
        }

        private class SelectOptimizer : ExpressionVisitor
        {
            private ParameterExpression parentLambdaParameter;
            private Type itemType;

            public SelectOptimizer(ParameterExpression parentLambdaParameter, Type itemType)
            {
                this.parentLambdaParameter = parentLambdaParameter;
                this.itemType = itemType;
            }

            protected override Expression VisitMethodCall(MethodCallExpression m)
            {
                if (m.Method.Name == "Select")
                {
                    return this.OptimizeSelect(m);
                }

                return base.VisitMethodCall(m);
            }

            private Expression OptimizeSelect(MethodCallExpression methodCallExpression)
            {
                // The first argument is the grouped source, and only there is GroupBy retargeted.
                // The selector in the last argument is treated as a new lambda scope, and the
                // rebuilt call passes exactly these two arguments.
                var optimizedObject = new GroupByOptimizer(this.parentLambdaParameter, this.itemType).Visit(methodCallExpression.Arguments.First());
                var optimizedLambda = new LambdaOptimizer(this.itemType).Visit(methodCallExpression.Arguments.Last());

                return Expression.Call(this.Visit(methodCallExpression.Object), methodCallExpression.Method, optimizedObject, optimizedLambda);
            }
        }

        private class GroupByOptimizer : ExpressionVisitor
        {
            private ParameterExpression parentLambdaParameter;

            private Type itemType;

            public GroupByOptimizer(ParameterExpression parentLambdaParameter, Type itemType)
            {
                this.parentLambdaParameter = parentLambdaParameter;
                this.itemType = itemType;
            }

            protected override Expression VisitMethodCall(MethodCallExpression methodCallExpression)
            {
                if (methodCallExpression.Method.Name == "GroupBy")
                {
                    return this.OptimizeGroupBy(methodCallExpression);
                }

                return base.VisitMethodCall(methodCallExpression);
            }

            private Expression OptimizeGroupBy(MethodCallExpression methodCallExpression)
            {
                // AsQueryable<T> over the parent parameter gives the IQueryable<T> that the
                // GroupBy method takes. It replaces the original source argument, including its
                // Where filter over the full source, while the key selector in the last argument
                // is kept.
                var queryableObject = Expression.Call(typeof(Queryable), "AsQueryable", new[] { this.itemType }, this.parentLambdaParameter);
                return Expression.Call(this.Visit(methodCallExpression.Object), methodCallExpression.Method, queryableObject, methodCallExpression.Arguments.Last());
            }
        }
    }
}
