/*
 * Builds the full value reader for a binding: a compiled member access on objectType, wrapped by
 * the binding's converter, format, null and fallback layers. An explicit stringFormat overrides
 * the binding's own. When no lambda can be built, the result is null and no layers are added.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Data;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
	internal static class BindingToExpressionExtensions
	{
		internal static Func<object, object> CreateMemberAccessFunc(this Binding binding, string stringFormat, Type objectType, Type memberType)
		{
			var func = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(BindingToExpressionHelper.CreateMemberAccessLambdaExpression(binding, objectType, memberType));

			if (func != null && binding != null)
			{
				var format = string.IsNullOrEmpty(stringFormat) ? binding.StringFormat : stringFormat;
				func = BindingToExpressionHelper.ApplyBindingConverterAndStringFormat(binding, format, func);
			}

			return func;
		}

		internal static Func<object, object> CreateMemberAccessFunc(this Binding binding, Type objectType, Type memberType)
		{
			return binding.CreateMemberAccessFunc((string)null, objectType, memberType);
		}
	}
}
