using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Reads a value from an item through a Binding or a property path, without a target element:
    /// the path is compiled to a member access, and a binding's converter, string format, null
    /// and fallback values are applied to it.
    /// </summary>
    internal static class BindingExpressionHelper
    {
        private static readonly ConditionalWeakTable<Binding, Dictionary<Type, Func<object, object>>> BindingFuncs =
            new ConditionalWeakTable<Binding, Dictionary<Type, Func<object, object>>>();

        /// <summary>
        /// Evaluates the binding against the item; a null item gives null.
        /// </summary>
        public static object GetValue(object item, Binding binding)
        {
            if (item == null)
            {
                return null;
            }

            var funcs = BindingFuncs.GetOrCreateValue(binding);
            Func<object, object> func;
            if (!funcs.TryGetValue(item.GetType(), out func))
            {
                func = binding.CreateMemberAccessFunc(item.GetType(), typeof(object)) ?? (i => binding.FallbackValue == DependencyProperty.UnsetValue ? null : binding.FallbackValue);
                funcs[item.GetType()] = func;
            }

            return func(item);
        }

        /// <summary>
        /// Builds a reader of the path on items of the given type; an empty path reads the item
        /// itself, and a path the type does not have reads null.
        /// </summary>
        public static Func<object, object> CreateGetValueFunc(Type itemType, string path)
        {
            var binding = new Binding { Path = string.IsNullOrEmpty(path) ? null : new PropertyPath(path) };
            return binding.CreateMemberAccessFunc(itemType, typeof(object)) ?? (item => null);
        }
    }
}
