/*
 * The nodes of a parsed formula. Each node keeps the span of text it was parsed from, and
 * ToString gives the formula back, with only the parentheses that precedence requires.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TORBELOR.Expressions
{
    /// <summary>
    /// The kinds of <see cref="ExpressionNode"/>.
    /// </summary>
    internal enum ExpressionNodeType
    {
        Binary,
        Unary,
        Constant,
        Name,
        Member,
        Call
    }

    /// <summary>
    /// Base class of the formula nodes.
    /// </summary>
    internal abstract class ExpressionNode
    {
        private readonly SourceSpan span;

        protected ExpressionNode(SourceSpan span)
        {
            this.span = span;
        }

        public abstract ExpressionNodeType NodeType { get; }

        /// <summary>
        /// The text the node was parsed from; invalid for a node made without one.
        /// </summary>
        public SourceSpan Span()
        {
            return span;
        }

        /// <summary>
        /// Binding strength, as <see cref="ExpressionNodeOperators.Precedence"/> gives it; leaves
        /// bind tightest.
        /// </summary>
        internal virtual int Precedence => ExpressionNodeOperators.PrimaryPrecedence;

        /// <summary>
        /// The node's formula, in parentheses when it binds more loosely than its place needs.
        /// </summary>
        internal string ToString(int precedence)
        {
            return Precedence < precedence ? "(" + ToString() + ")" : ToString();
        }
    }

    internal class BinaryExpressionNode : ExpressionNode
    {
        public BinaryExpressionNode(ExpressionNodeOperator op, ExpressionNode left, ExpressionNode right, SourceSpan span)
            : base(span)
        {
            Operator = op;
            Left = left;
            Right = right;
        }

        public override ExpressionNodeType NodeType => ExpressionNodeType.Binary;

        public ExpressionNodeOperator Operator { get; }

        public ExpressionNode Left { get; }

        public ExpressionNode Right { get; }

        internal override int Precedence => Operator.Precedence();

        public override string ToString()
        {
            // The operators are left-associative, so a right operand of the same precedence keeps
            // its parentheses.
            return Left.ToString(Precedence) + " " + Operator.Symbol() + " " + Right.ToString(Precedence + 1);
        }
    }

    internal class UnaryExpressionNode : ExpressionNode
    {
        public UnaryExpressionNode(ExpressionNodeOperator op, ExpressionNode operand, SourceSpan span)
            : base(span)
        {
            Operator = op;
            Operand = operand;
        }

        public override ExpressionNodeType NodeType => ExpressionNodeType.Unary;

        public ExpressionNodeOperator Operator { get; }

        public ExpressionNode Operand { get; }

        internal override int Precedence => Operator.Precedence();

        public override string ToString()
        {
            return Operator.Symbol() + Operand.ToString(Precedence);
        }
    }

    /// <summary>
    /// A number, string, true, false or null.
    /// </summary>
    internal class ConstantExpressionNode : ExpressionNode
    {
        public ConstantExpressionNode(object value, SourceSpan span)
            : base(span)
        {
            Value = value;
        }

        public override ExpressionNodeType NodeType => ExpressionNodeType.Constant;

        public object Value { get; }

        public override string ToString()
        {
            switch (Value)
            {
                case null:
                    return "null";
                case bool b:
                    return b ? "true" : "false";
                case string s:
                    return Quote(s);
                case double d:
                    var text = d.ToString("R", CultureInfo.InvariantCulture);
                    return text.All(char.IsDigit) ? text + ".0" : text;
                default:
                    return Convert.ToString(Value, CultureInfo.InvariantCulture);
            }
        }

        private static string Quote(string value)
        {
            var builder = new StringBuilder("\"");
            foreach (var c in value)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default: builder.Append(c); break;
                }
            }

            return builder.Append('"').ToString();
        }
    }

    /// <summary>
    /// A name: a variable of the scope, or a member of the unnamed item parameter.
    /// </summary>
    internal class NameExpressionNode : ExpressionNode
    {
        public NameExpressionNode(string name, SourceSpan span)
            : base(span)
        {
            Name = name;
        }

        public override ExpressionNodeType NodeType => ExpressionNodeType.Name;

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A member of a value, written Target.Name.
    /// </summary>
    internal class MemberExpressionNode : ExpressionNode
    {
        public MemberExpressionNode(ExpressionNode target, string name, SourceSpan span)
            : base(span)
        {
            Target = target;
            Name = name;
        }

        public override ExpressionNodeType NodeType => ExpressionNodeType.Member;

        public ExpressionNode Target { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Target.ToString(Precedence) + "." + Name;
        }
    }

    /// <summary>
    /// A call of one of the scope's functions, written Name(argument, ...).
    /// </summary>
    internal class CallExpressionNode : ExpressionNode
    {
        public CallExpressionNode(string name, ExpressionNode[] arguments, SourceSpan span)
            : base(span)
        {
            Name = name;
            Arguments = arguments;
        }

        public override ExpressionNodeType NodeType => ExpressionNodeType.Call;

        public string Name { get; }

        public ExpressionNode[] Arguments { get; }

        public override string ToString()
        {
            return Name + "(" + string.Join(", ", Arguments.Select(a => a.ToString())) + ")";
        }
    }

    /// <summary>
    /// The written symbol and the C# precedence of each <see cref="ExpressionNodeOperator"/>.
    /// </summary>
    internal static class ExpressionNodeOperators
    {
        internal const int UnaryPrecedence = 7;
        internal const int PrimaryPrecedence = 8;

        public static string Symbol(this ExpressionNodeOperator op)
        {
            switch (op)
            {
                case ExpressionNodeOperator.Add: return "+";
                case ExpressionNodeOperator.And: return "&&";
                case ExpressionNodeOperator.Divide: return "/";
                case ExpressionNodeOperator.Equal: return "==";
                case ExpressionNodeOperator.GreaterThan: return ">";
                case ExpressionNodeOperator.GreaterThanOrEqual: return ">=";
                case ExpressionNodeOperator.LessThan: return "<";
                case ExpressionNodeOperator.LessThanOrEqual: return "<=";
                case ExpressionNodeOperator.Modulo: return "%";
                case ExpressionNodeOperator.Multiply: return "*";
                case ExpressionNodeOperator.Negate: return "-";
                case ExpressionNodeOperator.Not: return "!";
                case ExpressionNodeOperator.NotEqual: return "!=";
                case ExpressionNodeOperator.Or: return "||";
                default: return "-";
            }
        }

        /// <summary>
        /// From 1 (||) to <see cref="UnaryPrecedence"/> (unary - and !), as in C#.
        /// </summary>
        public static int Precedence(this ExpressionNodeOperator op)
        {
            switch (op)
            {
                case ExpressionNodeOperator.Or:
                    return 1;
                case ExpressionNodeOperator.And:
                    return 2;
                case ExpressionNodeOperator.Equal:
                case ExpressionNodeOperator.NotEqual:
                    return 3;
                case ExpressionNodeOperator.LessThan:
                case ExpressionNodeOperator.LessThanOrEqual:
                case ExpressionNodeOperator.GreaterThan:
                case ExpressionNodeOperator.GreaterThanOrEqual:
                    return 4;
                case ExpressionNodeOperator.Add:
                case ExpressionNodeOperator.Subtract:
                    return 5;
                case ExpressionNodeOperator.Multiply:
                case ExpressionNodeOperator.Divide:
                case ExpressionNodeOperator.Modulo:
                    return 6;
                default:
                    return UnaryPrecedence;
            }
        }
    }
}
