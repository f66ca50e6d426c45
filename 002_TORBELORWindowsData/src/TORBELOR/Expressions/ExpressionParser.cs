/*
 * Parses formula text into ExpressionNodes: literals (numbers, "strings", true, false, null),
 * names, Target.Member, Name(arguments), parentheses, unary - and !, and the binary operators
 * with C# precedence. Each error goes to the context's listener with its span, and parsing goes
 * on past it where it can.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TORBELOR.Expressions
{
    /// <summary>
    /// Recursive-descent parser that keeps exactly one token of lookahead in the fields below; it
    /// is created only through Parse, and each precedence level from 1 to 6 is one call of
    /// ParseBinary.
    /// </summary>
    internal sealed class ExpressionParser
    {
        private enum TokenKind
        {
            End,
            Literal,
            Identifier,
            Symbol
        }

        /// <summary>
        /// Every token Next accepts as a symbol; a lone "=", "&amp;" or "|" is not listed, so it is
        /// reported as an unexpected character.
        /// </summary>
        private static readonly string[] Symbols = { "+", "-", "*", "/", "%", "<", ">", "!", "(", ")", ",", ".", "&&", "||", "==", "!=", "<=", ">=" };

        /// <summary>
        /// Every operator value, searched by TryOperator; "-" matches Subtract at binary level 5
        /// and Negate at the unary level, because TryOperator compares precedence as well as
        /// symbol.
        /// </summary>
        private static readonly ExpressionNodeOperator[] Operators = (ExpressionNodeOperator[])Enum.GetValues(typeof(ExpressionNodeOperator));

        private readonly StringSourceReader reader;
        private readonly ParserErrorListener errorListener;

        // The current token: its kind, its text as written, its value if a literal, and its span.
        private TokenKind kind;
        private string text;
        private object value;
        private SourceSpan span;

        // The end of the token before the current one.
        private int previousEnd;
        /// <summary>
        /// Start of the most recently reported error; -1 matches no real span, so the first error
        /// is always reported.
        /// </summary>
        private int lastErrorStart = -1;

        private ExpressionParser(ParserContext context)
        {
            reader = context.Reader;
            errorListener = context.ErrorListener;
            // Reads the first token, so the parse methods can inspect kind, text and span before
            // consuming anything.
            Next();
        }

        /// <summary>
        /// Parses the whole text of the context's reader. Returns the tree, which may be partial
        /// or null when errors were reported.
        /// </summary>
        public static ExpressionNode Parse(ParserContext context)
        {
            var parser = new ExpressionParser(context);
            // Level 1 (||) is the loosest, so this call takes in every operator.
            var node = parser.ParseBinary(1);
            // Text left after a complete expression, such as the "b" in "a b", is reported but the
            // tree for "a" is still returned.
            if (parser.kind != TokenKind.End)
            {
                parser.Error(parser.span, "Unexpected '" + parser.text + "'.");
            }

            return node;
        }

        private void Error(SourceSpan errorSpan, string message)
        {
            // A token that stops several rules is reported once.
            if (errorSpan.Start != lastErrorStart)
            {
                lastErrorStart = errorSpan.Start;
                errorListener.ReportError(errorSpan, message);
            }
        }

        #region Parsing

        private ExpressionNode ParseBinary(int precedence)
        {
            // Level 7 is where unary operators, primaries and member access take over.
            if (precedence == ExpressionNodeOperators.UnaryPrecedence)
            {
                return ParseUnary();
            }

            // The loop makes operators left-associative: "1 - 2 - 3" builds (1 - 2) first, then
            // subtracts 3 from it.
            var left = ParseBinary(precedence + 1);
            while (TryOperator(precedence, out var op))
            {
                Next();
                var right = ParseBinary(precedence + 1);
                // When one side failed to parse and is null, the other side is kept so a partial
                // tree survives; when both are null the result is null.
                left = left == null || right == null
                    ? left ?? right
                    : new BinaryExpressionNode(op, left, right, new SourceSpan(left.Span().Start, right.Span().End));
            }

            return left;
        }

        private ExpressionNode ParseUnary()
        {
            // Recursion lets prefixes nest, so "!!x" gives Not(Not(x)).
            if (TryOperator(ExpressionNodeOperators.UnaryPrecedence, out var op))
            {
                var start = span.Start;
                Next();
                var operand = ParseUnary();
                // A missing operand drops the operator too, since the error is already reported.
                return operand == null ? null : new UnaryExpressionNode(op, operand, new SourceSpan(start, operand.Span().End));
            }

            var node = ParsePrimary();
            // Member access binds tighter than a prefix operator: "-a.b" parses as -(a.b).
            while (node != null && IsSymbol("."))
            {
                Next();
                if (kind != TokenKind.Identifier)
                {
                    Error(span, "Member name expected.");
                    break;
                }

                // The span runs from the target's start to the end of the member name.
                node = new MemberExpressionNode(node, text, new SourceSpan(node.Span().Start, span.End));
                Next();
            }

            return node;
        }

        private ExpressionNode ParsePrimary()
        {
            var start = span.Start;
            switch (kind)
            {
                case TokenKind.Literal:
                    // The node is built before Next, because Next clears value.
                    var constant = new ConstantExpressionNode(value, span);
                    Next();
                    return constant;
                case TokenKind.Identifier:
                    var name = text;
                    Next();
                    if (!IsSymbol("("))
                    {
                        // After Next, previousEnd is the identifier's end, so whitespace before
                        // the next token is left out of the span.
                        return new NameExpressionNode(name, new SourceSpan(start, previousEnd));
                    }

                    Next();
                    var arguments = new List<ExpressionNode>();
                    // "f()" gives no arguments; the loop also stops at the end of text, and Expect
                    // then reports the missing ")".
                    while (!IsSymbol(")") && kind != TokenKind.End)
                    {
                        var argument = ParseBinary(1);
                        // An argument that failed to parse is left out, so the call can have fewer
                        // arguments than were written.
                        if (argument != null)
                        {
                            arguments.Add(argument);
                        }

                        if (!IsSymbol(","))
                        {
                            break;
                        }

                        Next();
                    }

                    Expect(")");
                    // The call node is returned even when ")" was missing.
                    return new CallExpressionNode(name, arguments.ToArray(), new SourceSpan(start, previousEnd));
                case TokenKind.End:
                    Error(span, "Expression expected.");
                    return null;
                default:
                    if (IsSymbol("("))
                    {
                        Next();
                        // Parentheses make no node of their own and the inner span excludes them;
                        // ToString adds them back only where precedence needs them.
                        var inner = ParseBinary(1);
                        Expect(")");
                        return inner;
                    }

                    Error(span, "Unexpected '" + text + "'.");
                    // The ")" is not consumed, so its Expect still matches it.
                    if (IsSymbol(")"))
                    {
                        // Left for the enclosing parenthesis or call.
                        return null;
                    }

                    // The bad token is skipped and parsing resumes: in "* 2", "*" is reported and
                    // 2 becomes the primary.
                    Next();
                    return ParsePrimary();
            }
        }

        private void Expect(string symbol)
        {
            if (IsSymbol(symbol))
            {
                Next();
            }
            else
            {
                Error(span, "'" + symbol + "' expected.");
            }
        }

        private bool IsSymbol(string symbol)
        {
            return kind == TokenKind.Symbol && text == symbol;
        }

        private bool TryOperator(int precedence, out ExpressionNodeOperator op)
        {
            foreach (var candidate in Operators)
            {
                // A symbol of the wrong level does not match, so "*" is left for level 6 when a
                // looser level asks.
                if (kind == TokenKind.Symbol && candidate.Precedence() == precedence && candidate.Symbol() == text)
                {
                    op = candidate;
                    return true;
                }
            }

            op = default(ExpressionNodeOperator);
            return false;
        }

        #endregion

        #region Tokens

        private void Next()
        {
            // Saved before span is overwritten, as the parse methods use it to end names and
            // calls.
            previousEnd = span.End;
            // Only literal tokens set value; every other token leaves it null.
            value = null;
            while (reader.Peek() >= 0 && char.IsWhiteSpace((char)reader.Peek()))
            {
                reader.Read();
            }

            var start = reader.Position;
            var c = reader.Read();
            if (c < 0)
            {
                // The end token has an empty span at the end of the text.
                SetToken(TokenKind.End, string.Empty, start);
            }
            else if (char.IsLetter((char)c) || c == '_')
            {
                var builder = new StringBuilder().Append((char)c);
                while (reader.Peek() >= 0 && (char.IsLetterOrDigit((char)reader.Peek()) || reader.Peek() == '_'))
                {
                    builder.Append((char)reader.Read());
                }

                var word = builder.ToString();
                var isKeyword = word == "true" || word == "false" || word == "null";
                // The keyword null keeps value null, which ConstantExpressionNode prints as
                // "null".
                value = word == "true" ? (object)true : word == "false" ? (object)false : null;
                SetToken(isKeyword ? TokenKind.Literal : TokenKind.Identifier, word, start);
            }
            else if (char.IsDigit((char)c))
            {
                ReadNumber((char)c, start);
            }
            else if (c == '"')
            {
                ReadString(start);
            }
            else
            {
                var symbol = ((char)c).ToString();
                var next = reader.Peek();
                // Only "==", "!=", "<=", ">=", "&&" and "||" take a second character; "<" followed
                // by ">" stays "<".
                if ((next == '=' && "=!<>".IndexOf((char)c) >= 0) || (next == c && (c == '&' || c == '|')))
                {
                    symbol += (char)reader.Read();
                }

                if (!Symbols.Contains(symbol))
                {
                    // The span covers what was consumed, and the recursive call carries on with
                    // the following token, so an unknown character never stops tokenizing.
                    Error(new SourceSpan(start, reader.Position), "Unexpected character '" + symbol + "'.");
                    Next();
                    return;
                }

                SetToken(TokenKind.Symbol, symbol, start);
            }
        }

        private void SetToken(TokenKind tokenKind, string tokenText, int start)
        {
            kind = tokenKind;
            text = tokenText;
            // The span ends at the reader's position, just after the token's last character.
            span = new SourceSpan(start, reader.Position);
        }

        /// <summary>
        /// Digits give an int (a long if too large for one); a fraction or an exponent gives a
        /// double.
        /// </summary>
        private void ReadNumber(char first, int start)
        {
            var builder = new StringBuilder().Append(first);
            ReadDigits(builder);
            var isReal = false;
            // A dot after digits always joins the number, so "1.x" reads "1." and then the
            // identifier x, never a member access.
            if (reader.Peek() == '.')
            {
                isReal = true;
                builder.Append((char)reader.Read());
                ReadDigits(builder);
            }

            if (reader.Peek() == 'e' || reader.Peek() == 'E')
            {
                isReal = true;
                builder.Append((char)reader.Read());
                if (reader.Peek() == '+' || reader.Peek() == '-')
                {
                    builder.Append((char)reader.Read());
                }

                ReadDigits(builder);
            }

            var number = builder.ToString();
            // The token is set first so the error below has the number's span.
            SetToken(TokenKind.Literal, number, start);
            // "42" gives int 42, "3000000000" is too large for int and gives a long, and "1.5" or
            // "2e3" gives a double.
            if (isReal && double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var real))
            {
                value = real;
            }
            else if (!isReal && int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out var integer))
            {
                value = integer;
            }
            else if (!isReal && long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out var longInteger))
            {
                value = longInteger;
            }
            else
            {
                Error(span, "Invalid number '" + number + "'.");
                // A number that fits no type, such as twenty nines, is reported and becomes int 0
                // so parsing can go on.
                value = 0;
            }
        }

        private void ReadDigits(StringBuilder builder)
        {
            while (reader.Peek() >= 0 && char.IsDigit((char)reader.Peek()))
            {
                builder.Append((char)reader.Read());
            }
        }

        /// <summary>
        /// A string in double quotes, with the escapes \" \\ \n \r \t.
        /// </summary>
        private void ReadString(int start)
        {
            var builder = new StringBuilder();
            int c;
            while ((c = reader.Read()) >= 0 && c != '"')
            {
                if (c == '\\')
                {
                    // The backslash has been read, so the escape's span starts one character back.
                    var escapeStart = reader.Position - 1;
                    c = reader.Read();
                    var index = "\"\\nrt".IndexOf((char)c);
                    // An unknown escape is reported and both its characters are dropped; at the
                    // end of text the loop then stops and the string counts as unterminated.
                    if (c < 0 || index < 0)
                    {
                        Error(new SourceSpan(escapeStart, reader.Position), "Unknown escape sequence.");
                        continue;
                    }

                    // Maps the escape letter to its character at the same index, so "n" gives a
                    // newline.
                    c = "\"\\\n\r\t"[index];
                }

                builder.Append((char)c);
            }

            // The token text is the opening quote plus the decoded content, not the raw source.
            SetToken(TokenKind.Literal, "\"" + builder, start);
            value = builder.ToString();
            // A negative c means the loop reached the end of text without a closing quote; the
            // string read so far is still kept as the value.
            if (c < 0)
            {
                Error(span, "Unterminated string.");
            }
        }

        #endregion
    }
}
