using System;
using System.Collections.Generic;
using System.Dynamic;

namespace TORBELOR
{
    /// <summary>
    /// Facts about types that the data layer and the helper library ask for.
    /// </summary>
    public static class TypeExtensions
    {
        private static readonly Dictionary<Type, object> DefaultValues = new Dictionary<Type, object>();

        /// <summary>
        /// Implicit numeric conversions: each type and the types it widens to.
        /// </summary>
        private static readonly Dictionary<TypeCode, TypeCode[]> Widenings = new Dictionary<TypeCode, TypeCode[]>
        {
            { TypeCode.SByte, new[] { TypeCode.Int16, TypeCode.Int32, TypeCode.Int64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.Byte, new[] { TypeCode.Int16, TypeCode.UInt16, TypeCode.Int32, TypeCode.UInt32, TypeCode.Int64, TypeCode.UInt64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.Int16, new[] { TypeCode.Int32, TypeCode.Int64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.UInt16, new[] { TypeCode.Int32, TypeCode.UInt32, TypeCode.Int64, TypeCode.UInt64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.Char, new[] { TypeCode.UInt16, TypeCode.Int32, TypeCode.UInt32, TypeCode.Int64, TypeCode.UInt64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.Int32, new[] { TypeCode.Int64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.UInt32, new[] { TypeCode.Int64, TypeCode.UInt64, TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.Int64, new[] { TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.UInt64, new[] { TypeCode.Single, TypeCode.Double, TypeCode.Decimal } },
            { TypeCode.Single, new[] { TypeCode.Double } },
        };

        /// <summary>
        /// The result types of the selectors that Enumerable.Sum, Average, Min and Max take without a
        /// result type argument.
        /// </summary>
        private static readonly HashSet<Type> NumericTypes = new HashSet<Type>
        {
            typeof(int), typeof(long), typeof(float), typeof(double), typeof(decimal),
            typeof(int?), typeof(long?), typeof(float?), typeof(double?), typeof(decimal?),
        };

        /// <summary>
        /// Returns whether the type is a <see cref="Nullable{T}"/>.
        /// </summary>
        public static bool IsNullableType(this Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>
        /// Returns whether a value of <paramref name="source"/> converts implicitly to <paramref name="target"/>.
        /// </summary>
        public static bool IsCompatibleWith(this Type source, Type target)
        {
            if (source == target || (!target.IsValueType && target.IsAssignableFrom(source)))
            {
                return true;
            }

            if (source.IsNullableType() && !target.IsNullableType())
            {
                return false;
            }

            Type sourceType = Nullable.GetUnderlyingType(source) ?? source;
            Type targetType = Nullable.GetUnderlyingType(target) ?? target;
            if (sourceType == targetType)
            {
                return true;
            }

            if (sourceType.IsEnum || targetType.IsEnum)
            {
                return false;
            }

            TypeCode[] widerTypes;
            return Widenings.TryGetValue(Type.GetTypeCode(sourceType), out widerTypes)
                && Array.IndexOf(widerTypes, Type.GetTypeCode(targetType)) >= 0;
        }

        /// <summary>
        /// Returns whether the type is one that Enumerable.Sum, Average, Min and Max aggregate directly.
        /// </summary>
        public static bool IsNumericType(this Type type)
        {
            return NumericTypes.Contains(type);
        }

        /// <summary>
        /// Returns the default value of the type; for value types always the same boxed instance.
        /// </summary>
        public static object DefaultValue(this Type type)
        {
            if (type == null || !type.IsValueType || type.IsNullableType())
            {
                return null;
            }

            lock (DefaultValues)
            {
                object value;
                if (!DefaultValues.TryGetValue(type, out value))
                {
                    value = Activator.CreateInstance(type);
                    DefaultValues.Add(type, value);
                }

                return value;
            }
        }

        /// <summary>
        /// Returns whether values of the type can be ordered.
        /// </summary>
        public static bool CanSort(this Type type)
        {
            return type != null && typeof(IComparable).IsAssignableFrom(Nullable.GetUnderlyingType(type) ?? type);
        }

        /// <summary>
        /// Returns whether items can be grouped by values of the type; groups are ordered by their keys.
        /// </summary>
        public static bool CanGroup(this Type type)
        {
            return type.CanSort();
        }

        /// <summary>
        /// Returns the full name of the type, or its name when it has no full name.
        /// </summary>
        public static string GetTypeName(this Type type)
        {
            return type.FullName ?? type.Name;
        }

        /// <summary>
        /// Returns whether the type is a simple value that is shown and compared as a whole.
        /// </summary>
        public static bool IsBindableType(this Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        /// <summary>
        /// Returns whether instances of the type resolve their members at run time.
        /// </summary>
        public static bool IsDynamicMetaObjectProvider(this Type type)
        {
            return typeof(IDynamicMetaObjectProvider).IsAssignableFrom(type);
        }

        /// <summary>
        /// Gives the type and its base types; for an interface, the interface and the interfaces it extends.
        /// </summary>
        public static IEnumerable<Type> SelfAndBaseTypes(this Type type)
        {
            if (type.IsInterface)
            {
                yield return type;
                foreach (Type baseInterface in type.GetInterfaces())
                {
                    yield return baseInterface;
                }

                yield break;
            }

            for (Type current = type; current != null; current = current.BaseType)
            {
                yield return current;
            }
        }
    }
}
