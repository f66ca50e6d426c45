/*
 * Wraps a parsed ExpressionNode as a LINQ extension expression so it can go where an Expression is
 * expected. ToLambda evaluates the node in a fresh default runtime scope and returns null when the
 * runtime reports any error.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using TORBELOR.Expressions;

namespace TORBELOR.Windows.Data
{
	internal class NodeExpression : Expression
	{
		private readonly ExpressionNode node;

		public ExpressionNode Node => node;

		internal NodeExpression(ExpressionNode node)
		{
			this.node = node;
		}

		public override ExpressionType NodeType => ExpressionType.Extension;

		public override Type Type => typeof(ExpressionNode);

		public override string ToString()
		{
			return node.ToString();
		}

		internal LambdaExpression ToLambda(Type parameterType, object itemInstance = null)
		{
			if (TryEvaluateExpressionNodeToLambda(Node, parameterType, itemInstance, out var lambda))
			{
				return lambda;
			}

			return null;
		}

		private static bool TryEvaluateExpressionNodeToLambda(ExpressionNode node, Type elementType, object itemInstance, out LambdaExpression lambda)
		{
			var runtime = ClrExpressionRuntime.CreateDefault();
			var scope = runtime.CreateScope();

			// When the item is an ICustomTypeDescriptor, the instance itself is also put in scope,
			// named by the type's assembly-qualified name, before the parameter is added.
			if (
				elementType != null &&
				elementType.IsCompatibleWith(typeof(ICustomTypeDescriptor)) &&
				itemInstance is ICustomTypeDescriptor
			)
			{
				var variable = new VariableDefinition(elementType.AssemblyQualifiedName, itemInstance);
				scope.AddVariable(variable);
			}

			// The parameter is registered with an empty name and with elementType, which may be
			// null here.
			scope.AddVariable(new ParameterDefinition(string.Empty, elementType));

			var errorListener = new CountingRuntimeErrorListener();
			var context = new ExpressionExecutionContext(node, scope, errorListener);

			lambda = runtime.EvaluateToLambdaExpression(context);

			return !errorListener.HasErrors;
		}
	}
}
