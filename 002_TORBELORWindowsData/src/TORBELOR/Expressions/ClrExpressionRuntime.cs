/*
 * Translates formula nodes into System.Linq.Expressions lambdas over the parameters of a scope.
 * Numbers are promoted as in C# (int, long, float, double, decimal, lifted for nullables), + with
 * a string concatenates, and names are read as variables or as members of the unnamed item
 * parameter. Type errors and unknown names are reported to the context's listener, and the
 * lambda is then null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using TORBELOR.Expressions.Engine;

namespace TORBELOR.Expressions
{
    /// <summary>
    /// A runtime owns one global scope. Callers make child scopes from it, fill them with
    /// definitions, and pass a context holding a scope and a node to EvaluateToLambdaExpression.
    /// </summary>
    internal class ClrExpressionRuntime
    {
        private ClrExpressionRuntime()
        {
            // The global scope gets null as its argument, and each scope from CreateScope is a
            // child of it.
            GlobalScope = new ExpressionExecutionScope(null);
        }

        /// <summary>
        /// A runtime whose global scope holds the public static methods of <see cref="Math"/>
        /// as functions.
        /// </summary>
        public static ClrExpressionRuntime CreateDefault()
        {
            var runtime = new ClrExpressionRuntime();
            // Overloads that share a name, such as the several Max methods, are each added as a
            // separate function under that name; VisitCall then chooses among them by conversion
            // cost.
            foreach (var method in typeof(Math).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                runtime.GlobalScope.AddFunction(new FunctionDefinition(method.Name, method));
            }

            return runtime;
        }

        public ExpressionExecutionScope GlobalScope { get; }

        public ExpressionExecutionScope CreateScope()
        {
            return GlobalScope.CreateChildScope();
        }

        /// <summary>
        /// The context's node as a lambda whose parameters are the scope's ParameterDefinitions,
        /// nearest first; null when an error was reported.
        /// </summary>
        public LambdaExpression EvaluateToLambdaExpression(ExpressionExecutionContext context)
        {
            // A new Translator is made for each call, and it copies the scope's variables when it
            // is built, so later changes to the scope do not affect a translation already in
            // progress.
            return new Translator(context).Translate();
        }

        private class Translator
        {
            /// <summary>
            /// Indexed by NumericRank: rank 2 gives long, and rank 5 gives decimal. Slot 0 is null
            /// because rank 0 means the type is not a number.
            /// </summary>
            private static readonly Type[] PromotedTypes = { null, typeof(int), typeof(long), typeof(float), typeof(double), typeof(decimal) };
            private static readonly MethodInfo ConcatMethod = typeof(string).GetMethod("Concat", new[] { typeof(object), typeof(object) });
            private static readonly MethodInfo EqualsMethod = typeof(object).GetMethod("Equals", new[] { typeof(object), typeof(object) });
            /// <summary>
            /// PropertyDescriptor.GetValue(object) reads a property supplied by a custom type
            /// descriptor in MemberOf.
            /// </summary>
            private static readonly MethodInfo GetValueMethod = typeof(PropertyDescriptor).GetMethod("GetValue");

            private readonly ExpressionExecutionContext context;
            private readonly List<VariableDefinition> variables;
            /// <summary>
            /// Keyed by definition name. The empty name is the unnamed item parameter whose members
            /// bare names fall back to.
            /// </summary>
            private readonly Dictionary<string, ParameterExpression> parameters = new Dictionary<string, ParameterExpression>();

            public Translator(ExpressionExecutionContext context)
            {
                this.context = context;
                variables = context.Scope.EffectiveVariables().ToList();
                foreach (var definition in variables.OfType<ParameterDefinition>())
                {
                    // Only the first ParameterDefinition of a name is kept, and VisitName also
                    // takes the first variable of a name, so both refer to the same definition.
                    if (!parameters.ContainsKey(definition.Name))
                    {
                        // An empty name becomes a parameter with no name, and a definition without
                        // a type becomes an object parameter.
                        var name = definition.Name.Length == 0 ? null : definition.Name;
                        parameters.Add(definition.Name, Expression.Parameter(definition.Type ?? typeof(object), name));
                    }
                }
            }

            public LambdaExpression Translate()
            {
                var body = context.Node == null ? Fail(null, "There is no expression.") : Visit(context.Node);
                // The lambda has one parameter for each distinct ParameterDefinition name, whether
                // or not the body uses it.
                return body == null ? null : Expression.Lambda(body, parameters.Values);
            }

            /// <summary>
            /// Null when an error was reported for the node or below it.
            /// </summary>
            private Expression Visit(ExpressionNode node)
            {
                // Any node type not listed here is handled as a binary node.
                switch (node.NodeType)
                {
                    case ExpressionNodeType.Constant:
                        return Expression.Constant(((ConstantExpressionNode)node).Value);
                    case ExpressionNodeType.Name:
                        return VisitName((NameExpressionNode)node);
                    case ExpressionNodeType.Member:
                        var member = (MemberExpressionNode)node;
                        var target = Visit(member.Target);
                        // A null target means an error was already reported below, so no second
                        // error is reported for this node.
                        return target == null ? null : MemberOf(target, member.Name) ?? Fail(node, NoMember(target.Type, member.Name));
                    case ExpressionNodeType.Call:
                        return VisitCall((CallExpressionNode)node);
                    case ExpressionNodeType.Unary:
                        return VisitUnary((UnaryExpressionNode)node);
                    default:
                        return VisitBinary((BinaryExpressionNode)node);
                }
            }

            private Expression Fail(ExpressionNode node, string message)
            {
                // Fail reports the error and then returns null. Callers pass that null upward
                // without reporting it again, so each error is reported once.
                context.ErrorListener.ReportError(node, message);
                return null;
            }

            private static string NoMember(Type type, string name)
            {
                return "'" + type.Name + "' has no member '" + name + "'.";
            }

            private Expression VisitName(NameExpressionNode node)
            {
                var variable = variables.FirstOrDefault(v => v.Name == node.Name);
                if (variable is ParameterDefinition)
                {
                    return parameters[node.Name];
                }

                if (variable != null)
                {
                    // The constant takes the value's runtime type, for example int for 5. A null
                    // value becomes a null constant of type object, which Unify and ConversionCost
                    // then treat as a null literal.
                    return Expression.Constant(variable.Value, variable.Value?.GetType() ?? typeof(object));
                }

                // A name that is not a variable is read as a member of the unnamed item parameter,
                // so Price becomes item.Price.
                if (parameters.TryGetValue(string.Empty, out var item))
                {
                    return MemberOf(item, node.Name) ?? Fail(node, NoMember(item.Type, node.Name));
                }

                return Fail(node, "Unknown name '" + node.Name + "'.");
            }

            /// <summary>
            /// A property or field of the target; when a variable named by the target type's
            /// assembly-qualified name holds an ICustomTypeDescriptor, its properties come first.
            /// </summary>
            private Expression MemberOf(Expression target, string name)
            {
                // Finds a variable whose name is the target type's assembly-qualified name. If
                // there is none, or its value is not an ICustomTypeDescriptor, only reflection is
                // used.
                var owner = variables.FirstOrDefault(v => v.Name == target.Type.AssemblyQualifiedName)?.Value as ICustomTypeDescriptor;
                var descriptor = owner?.GetProperties().Find(name, false);
                if (descriptor != null)
                {
                    // The target is boxed because GetValue takes an object. The object result is
                    // then converted to the descriptor's PropertyType so that later operators see
                    // a typed value.
                    var value = Expression.Call(Expression.Constant(descriptor), GetValueMethod, Expression.Convert(target, typeof(object)));
                    return Expression.Convert(value, descriptor.PropertyType);
                }

                var flags = BindingFlags.Public | BindingFlags.Instance;
                // Only public instance properties without index parameters are considered, and a
                // property wins over a public instance field of the same name.
                var member = (MemberInfo)target.Type.GetProperties(flags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0)
                    ?? target.Type.GetField(name, flags);
                return member == null ? null : Expression.MakeMemberAccess(target, member);
            }

            private Expression VisitCall(CallExpressionNode node)
            {
                // Every argument is visited before the check, so errors in each argument are
                // reported, not just the first.
                var arguments = node.Arguments.Select(Visit).ToArray();
                if (arguments.Contains(null))
                {
                    return null;
                }

                var candidates = context.Scope.EffectiveFunctions().Where(f => f.Name == node.Name).ToList();
                if (candidates.Count == 0)
                {
                    return Fail(node, "Unknown function '" + node.Name + "'.");
                }

                // The candidate needing the least conversion wins; on a tie, the nearest scope's.
                MethodInfo best = null;
                var bestCost = int.MaxValue;
                foreach (var method in candidates.Select(f => f.Method))
                {
                    var types = method.GetParameters().Select(p => p.ParameterType).ToArray();
                    // Zip stops at the shorter list, so the length check in the condition is what
                    // rejects overloads with a different parameter count. For Max(1, 2.5),
                    // Max(int,int) is rejected at -1, Max(double,double) costs 4+0=4, and
                    // Max(decimal,decimal) costs 5+2=7, so double wins.
                    var costs = arguments.Zip(types, ConversionCost).ToArray();
                    // The comparison is strict, so on equal cost the candidate met first is kept.
                    if (types.Length == arguments.Length && costs.All(c => c >= 0) && costs.Sum() < bestCost)
                    {
                        best = method;
                        bestCost = costs.Sum();
                    }
                }

                if (best == null)
                {
                    var argumentTypes = string.Join(", ", arguments.Select(a => a.Type.Name));
                    return Fail(node, "No overload of '" + node.Name + "' takes (" + argumentTypes + ").");
                }

                var parameterTypes = best.GetParameters().Select(p => p.ParameterType).ToArray();
                // Each argument is converted to the exact parameter type of the chosen method,
                // which boxes or widens as needed.
                return Expression.Call(best, arguments.Select((a, i) => ConvertTo(a, parameterTypes[i])));
            }

            /// <summary>
            /// 0 for the same type, more the wider the conversion, -1 when there is none.
            /// </summary>
            private static int ConversionCost(Expression argument, Type type)
            {
                if (argument.Type == type)
                {
                    return 0;
                }

                if (IsNullConstant(argument))
                {
                    // A null literal fits reference types and Nullable<T> at cost 1, but never a
                    // plain value type.
                    return MakeNullable(type) == type ? 1 : -1;
                }

                var from = NumericRank(argument.Type);
                var to = NumericRank(type);
                // The target must be exactly int, long, float, double or decimal, or a nullable
                // form of one of them. For example, int to short gets no numeric cost and falls
                // through to the assignability check.
                var isPromotedType = to > 0 && PromotedTypes[to] == (Nullable.GetUnderlyingType(type) ?? type);
                // A nullable or reference argument going to a non-nullable value type would lose
                // null, so for example int? to int is refused.
                var losesNull = MakeNullable(argument.Type) == argument.Type && MakeNullable(type) != type;
                if (from > 0 && from <= to && isPromotedType && !losesNull)
                {
                    // Widening costs more the further it goes: int to long costs 1+2-1=2, int to
                    // double costs 4, and int to int? costs 1.
                    return 1 + to - from;
                }

                // This covers references and boxing, such as string to object or int to object,
                // each at cost 1.
                return type.IsAssignableFrom(argument.Type) ? 1 : -1;
            }

            private Expression VisitUnary(UnaryExpressionNode node)
            {
                var operand = Visit(node.Operand);
                if (operand == null)
                {
                    return null;
                }

                var rank = NumericRank(operand.Type);
                if (node.Operator == ExpressionNodeOperator.Negate && rank > 0)
                {
                    // Small integers are negated as int, so a byte b becomes -(int)b, and
                    // nullability is kept, so short? becomes int?.
                    return Expression.Negate(ConvertTo(operand, Promoted(rank, Nullable.GetUnderlyingType(operand.Type) != null)));
                }

                // Not applies only to bool and bool?.
                if (node.Operator == ExpressionNodeOperator.Not && (Nullable.GetUnderlyingType(operand.Type) ?? operand.Type) == typeof(bool))
                {
                    return Expression.Not(operand);
                }

                return Fail(node, "Operator '" + node.Operator.Symbol() + "' cannot be applied to an operand of type '" + operand.Type.Name + "'.");
            }

            private Expression VisitBinary(BinaryExpressionNode node)
            {
                var left = Visit(node.Left);
                var right = Visit(node.Right);
                if (left == null || right == null)
                {
                    return null;
                }

                var op = node.Operator;
                var type = ToExpressionType(op);
                // Concatenation is tested before the numeric rules, so "a" + 1 becomes Concat("a",
                // (object)1).
                if (op == ExpressionNodeOperator.Add && (left.Type == typeof(string) || right.Type == typeof(string)))
                {
                    return Expression.Call(ConcatMethod, ConvertTo(left, typeof(object)), ConvertTo(right, typeof(object)));
                }

                var isLogical = op == ExpressionNodeOperator.And || op == ExpressionNodeOperator.Or;
                // And and Or are left out so that they only ever apply to bool operands, further
                // down.
                if (!isLogical && NumericRank(left.Type) > 0 && NumericRank(right.Type) > 0)
                {
                    var isNullable = Nullable.GetUnderlyingType(left.Type) != null || Nullable.GetUnderlyingType(right.Type) != null;
                    // Both sides go to the wider rank, made nullable if either side is. For int +
                    // long?, the result is long? + long?; for 'a' + 1, it is int + int.
                    var operandType = Promoted(Math.Max(NumericRank(left.Type), NumericRank(right.Type)), isNullable);
                    return Expression.MakeBinary(type, ConvertTo(left, operandType), ConvertTo(right, operandType));
                }

                Unify(ref left, ref right);
                // After Unify, an object on the left means the right was also brought to object,
                // or a null literal took its type, so equality falls back to the static
                // object.Equals.
                if ((type == ExpressionType.Equal || type == ExpressionType.NotEqual) && left.Type == typeof(object))
                {
                    // Boxed values compare by value, as object.Equals does.
                    var equals = Expression.Call(EqualsMethod, left, right);
                    return type == ExpressionType.Equal ? (Expression)equals : Expression.Not(equals);
                }

                var isBool = (Nullable.GetUnderlyingType(left.Type) ?? left.Type) == typeof(bool);
                // And or Or go ahead only when the left operand is bool or bool?. MakeBinary
                // rejects a right operand that does not fit, and that is reported below.
                if (!isLogical || isBool)
                {
                    try
                    {
                        // MakeBinary also finds user-defined operators, such as DateTime -
                        // TimeSpan or DateTime == DateTime. Types that have no such operator throw
                        // here, and that becomes a reported error.
                        return Expression.MakeBinary(type, left, right);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    catch (ArgumentException)
                    {
                    }
                }

                return Fail(node, "Operator '" + op.Symbol() + "' cannot be applied to operands of type '" + left.Type.Name + "' and '" + right.Type.Name + "'.");
            }

            /// <summary>
            /// Brings two operands of related types to one type: null to the other side's
            /// (nullable) type, a value to its nullable, a type to its base. Operands of unrelated
            /// types stay as they are, for user-defined operators such as DateTime - TimeSpan.
            /// </summary>
            private static void Unify(ref Expression left, ref Expression right)
            {
                // For Price == null with a decimal Price, the left becomes (decimal?)Price and the
                // null becomes a decimal? constant, so the comparison is lifted.
                if (IsNullConstant(right) && !IsNullConstant(left))
                {
                    left = ConvertTo(left, MakeNullable(left.Type));
                    right = Expression.Constant(null, left.Type);
                }
                else if (IsNullConstant(left) && !IsNullConstant(right))
                {
                    right = ConvertTo(right, MakeNullable(right.Type));
                    left = Expression.Constant(null, right.Type);
                }
                else if (left.Type.IsAssignableFrom(right.Type) || MakeNullable(right.Type) == left.Type)
                {
                    right = ConvertTo(right, left.Type);
                }
                else if (right.Type.IsAssignableFrom(left.Type) || MakeNullable(left.Type) == right.Type)
                {
                    left = ConvertTo(left, right.Type);
                }
            }

            private static ExpressionType ToExpressionType(ExpressionNodeOperator op)
            {
                // And and Or map to the short-circuit AndAlso and OrElse. Any operator not listed
                // maps to Subtract.
                switch (op)
                {
                    case ExpressionNodeOperator.Add: return ExpressionType.Add;
                    case ExpressionNodeOperator.And: return ExpressionType.AndAlso;
                    case ExpressionNodeOperator.Divide: return ExpressionType.Divide;
                    case ExpressionNodeOperator.Equal: return ExpressionType.Equal;
                    case ExpressionNodeOperator.GreaterThan: return ExpressionType.GreaterThan;
                    case ExpressionNodeOperator.GreaterThanOrEqual: return ExpressionType.GreaterThanOrEqual;
                    case ExpressionNodeOperator.LessThan: return ExpressionType.LessThan;
                    case ExpressionNodeOperator.LessThanOrEqual: return ExpressionType.LessThanOrEqual;
                    case ExpressionNodeOperator.Modulo: return ExpressionType.Modulo;
                    case ExpressionNodeOperator.Multiply: return ExpressionType.Multiply;
                    case ExpressionNodeOperator.NotEqual: return ExpressionType.NotEqual;
                    case ExpressionNodeOperator.Or: return ExpressionType.OrElse;
                    default: return ExpressionType.Subtract;
                }
            }

            /// <summary>
            /// 1 for int and the smaller integers, then long, float, double, decimal; 0 for a
            /// type that is not a number. A nullable ranks as its underlying type.
            /// </summary>
            private static int NumericRank(Type type)
            {
                type = Nullable.GetUnderlyingType(type) ?? type;
                // Enums are excluded here because their type code is that of their underlying
                // integer, which would otherwise rank them as numbers.
                if (type.IsEnum)
                {
                    return 0;
                }

                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Char:
                    case TypeCode.Int32:
                        return 1;
                    // uint is ranked with long because int cannot hold all of its values; UInt64
                    // is not listed, so it ranks 0.
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                        return 2;
                    case TypeCode.Single:
                        return 3;
                    case TypeCode.Double:
                        return 4;
                    case TypeCode.Decimal:
                        return 5;
                    default:
                        return 0;
                }
            }

            private static Type Promoted(int rank, bool isNullable)
            {
                // For example, Promoted(2, true) gives long?, and Promoted(4, false) gives double.
                return isNullable ? MakeNullable(PromotedTypes[rank]) : PromotedTypes[rank];
            }

            private static Type MakeNullable(Type type)
            {
                // int becomes int?, while int?, string and other reference types are returned
                // unchanged.
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? typeof(Nullable<>).MakeGenericType(type) : type;
            }

            private static bool IsNullConstant(Expression expression)
            {
                // A typed null such as Constant(null, int?) also counts, so a null produced by
                // Unify is still recognized as a null literal.
                return expression is ConstantExpression constant && constant.Value == null;
            }

            private static Expression ConvertTo(Expression expression, Type type)
            {
                // Adds no Convert node when the type already matches, which keeps the tree free of
                // no-op conversions.
                return expression.Type == type ? expression : Expression.Convert(expression, type);
            }
        }
    }
}
