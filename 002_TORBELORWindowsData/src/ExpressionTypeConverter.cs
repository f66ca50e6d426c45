/*
 * Converts a string in markup into a NodeExpression. The text is parsed into an ExpressionNode
 * with a listener that counts errors, and any parse error, or an input that is not a string,
 * yields null instead of an exception.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using TORBELOR.Expressions;

namespace TORBELOR.Windows.Data
{
	public class ExpressionTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string input && TryParseExpression(input, out var node))
			{
				return new NodeExpression(node);
			}

			return null;
		}

		private static bool TryParseExpression(string input, out ExpressionNode node)
		{
			using (var sourceReader = new StringSourceReader(input))
			{
				var errorListener = new CountingParserErrorListener();
				var parserContext = new ParserContext(sourceReader, errorListener);

				node = TORBELOR.Expressions.ExpressionParser.Parse(parserContext);

				// The node may still be set when errors occurred, but ConvertFrom discards it in
				// that case.
				return !errorListener.HasErrors;
			}
		}
	}
}
