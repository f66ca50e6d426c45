/*
 * Builds object-to-value readers from WPF bindings. The binding path is reduced to a member name,
 * an expression builder turns that name into a typed lambda, and the compiled lambda is wrapped as
 * an untyped Func<object, object>. That reader is then wrapped in layers, innermost first:
 * converter, string format, TargetNullValue, FallbackValue. Because the fallback is outermost, it
 * catches exceptions from every inner layer, and a layer whose binding setting is absent leaves
 * the function unchanged.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Xml;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
	internal static class BindingToExpressionHelper
	{
		internal static string ExtractNameFromBinding(Binding binding, Type objectType)
		{
			if (binding != null)
			{
				// An empty path means the item itself, so "." is returned; a null binding gives an
				// empty string instead.
				if (binding.Path == null || string.IsNullOrEmpty(binding.Path.Path))
				{
					return ".";
				}
				else
				{
					var name = binding.Path.Path;

					if (objectType != null)
					{
						// IsAssignableFrom is also true for base types and interfaces of these
						// types, including object, so for example "[Price]" becomes "Price" even
						// when objectType is object.
						if (objectType.IsAssignableFrom(typeof(DataRow)) ||
							objectType.IsAssignableFrom(typeof(DataRowView)) ||
							objectType.IsAssignableFrom(typeof(XmlNode)))
						{
							// DataRow, DataRowView, and XmlNode values are accessed using a column name enclosed in square braces.
							name = RemoveBraces(name);
						}
					}

					return name;
				}
			}

			return string.Empty;
		}

		private static string RemoveBraces(string result)
		{
			result = result.Replace("[", string.Empty).Replace("]", string.Empty);
			return result;
		}

		internal static Func<object, object> CreateUntypedMemberAccessFunc(LambdaExpression memberAccessLambda)
		{
			if (memberAccessLambda != null)
			{
				// The lambda needs at least one parameter. Its type and the body's type close
				// ToUntypedFuncMethod, which is invoked by reflection with the compiled delegate.
				var inputType = memberAccessLambda.Parameters[0].Type;
				var memberAccessDelegate = memberAccessLambda.Compile();

				return (Func<object, object>)FuncExtensions.ToUntypedFuncMethod
					.MakeGenericMethod(inputType, memberAccessLambda.Body.Type)
					.Invoke(null, new object[] { memberAccessDelegate });
			}

			return null;
		}

		internal static LambdaExpression CreateMemberAccessLambdaExpression(Binding binding, Type objectType, Type memberType)
		{
			var name = ExtractNameFromBinding(binding, objectType);
			MemberAccessExpressionBuilderBase memberBuildExpression = ExpressionBuilderFactory.MemberAccess(objectType, memberType, name);

			try
			{
				// An ArgumentException from building the lambda yields null, and
				// CreateUntypedMemberAccessFunc then turns that null into a null reader.
				return memberBuildExpression.CreateLambdaExpression();
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		internal static LambdaExpression CreateDynamicMemberAccessLambdaExpression(Binding binding, Type objectType, Type memberType)
		{
			var name = ExtractNameFromBinding(binding, objectType);
			MemberAccessExpressionBuilderBase memberBuildExpression = ExpressionBuilderFactory.MemberAccess(objectType, memberType, name);

			try
			{
				return memberBuildExpression.CreateLambdaExpression();
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		internal static Func<object, object> ApplyBindingConverterAndStringFormat(Binding binding, string stringFormat, Func<object, object> func)
		{
			if (binding != null)
			{
				func = ApplyBindingConverter(binding, func);

				var culture = (binding.ConverterCulture != null) ? binding.ConverterCulture : CultureInfo.CurrentCulture;
				// An explicit stringFormat wins over binding.StringFormat; if both are empty, no
				// format layer is added.
				var format = string.IsNullOrEmpty(stringFormat) ? binding.StringFormat : stringFormat;

				func = ApplyEffectiveStringFormat(culture, format, func);
				func = ApplyBindingTargetNullValue(binding, func);
				func = ApplyBindingFallbackValue(binding, func);
			}

			return func;
		}

		internal static Func<object, object> ApplyBindingConverterAndStringFormat(Binding binding, Func<object, object> func)
		{
			// The binding must not be null here, because its StringFormat is read before the other
			// overload checks for null.
			return ApplyBindingConverterAndStringFormat(binding, binding.StringFormat, func);
		}

		private static Func<object, object> ApplyBindingConverter(Binding binding, Func<object, object> func)
		{
			if (binding != null && binding.Converter != null)
			{
				// The converter is given typeof(object) as the target type and uses the current
				// culture when ConverterCulture is null.
				return item => binding.Converter.Convert(func.Invoke(item), typeof(object), binding.ConverterParameter, binding.ConverterCulture ?? CultureInfo.CurrentCulture);
			}

			return func;
		}

		private static Func<object, object> ApplyStringFormat(CultureInfo culture, string format, Func<object, object> func)
		{
			if (!string.IsNullOrEmpty(format))
			{
				return item => string.Format(culture, format, func.Invoke(item));
			}

			return func;
		}

		internal static string PrepareStringFormat(string format)
		{
			if (!string.IsNullOrEmpty(format))
			{
				if (!format.Contains("{"))
				{
					// A bare specifier becomes the first placeholder: "N2" turns into "{0:N2}",
					// while "{0:C} each" already has a brace and is kept as it is.
					format = "{0:" + format + "}";
				}
			}

			return format;
		}

		internal static Func<object, object> ApplyEffectiveStringFormat(CultureInfo culture, string format, Func<object, object> func)
		{
			return ApplyStringFormat(culture, PrepareStringFormat(format), func);
		}

		private static Func<object, object> ApplyBindingTargetNullValue(Binding binding, Func<object, object> func)
		{
			if (binding != null && binding.TargetNullValue != null && binding.TargetNullValue != DependencyProperty.UnsetValue)
			{
				// Only a null result is replaced. A format layer already returns a string, so the
				// replacement only matters when there is no format.
				return item => func.Invoke(item) ?? binding.TargetNullValue;
			}

			return func;
		}

		private static Func<object, object> ApplyBindingFallbackValue(Binding binding, Func<object, object> func)
		{
			if (binding != null && binding.FallbackValue != null && binding.FallbackValue != DependencyProperty.UnsetValue)
			{
				return item =>
				{
					try
					{
						return func.Invoke(item);
					}
					catch
					{
						// Any exception from the member access, converter or formatter is
						// swallowed and replaced by FallbackValue.
						return binding.FallbackValue;
					}
				};
			}

			return func;
		}
	}
}
