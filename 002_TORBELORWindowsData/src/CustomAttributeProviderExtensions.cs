/*
 * Typed attribute lookup: both overloads ask for attributes of type T and filter them with
 * OfType<T>. The one-argument form does not include inherited attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
	internal static class CustomAttributeProviderExtensions
	{
		internal static IEnumerable<T> GetCustomAttributes<T>(this ICustomAttributeProvider provider) where T : Attribute
		{
			return provider.GetCustomAttributes<T>(false).OfType<T>();
		}

		internal static IEnumerable<T> GetCustomAttributes<T>(this ICustomAttributeProvider provider, bool inherit) where T : Attribute
		{
			return provider.GetCustomAttributes(typeof(T), inherit).OfType<T>();
		}
	}
}
