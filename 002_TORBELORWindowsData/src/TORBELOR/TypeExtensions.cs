using System;

namespace TORBELOR
{
    /// <summary>
    /// Facts about types that the data layer and the helper library ask for.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Returns whether the type is a <see cref="Nullable{T}"/>.
        /// </summary>
        public static bool IsNullableType(this Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
