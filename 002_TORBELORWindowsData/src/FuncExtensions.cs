/*
 * Wraps typed delegates as delegates over object, so compiled expressions of types known only at
 * run time can be called uniformly. The MethodInfo fields let callers close the wrappers over
 * such types by reflection.
 */
using System;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
    internal static class FuncExtensions
    {
        internal static readonly MethodInfo ToUntypedFuncMethod = typeof(FuncExtensions).GetMethod("ToUntypedFunc");
        internal static readonly MethodInfo ToUntypedTwoParameterFuncMethod = typeof(FuncExtensions).GetMethod("ToUntypedTwoParameterFunc");
        internal static readonly MethodInfo ToUntypedBooleanFuncMethod = typeof(FuncExtensions).GetMethod("ToUntypedBooleanFunc");

        public static Func<object, object> ToUntypedFunc<T, TResult>(this Func<T, TResult> func)
        {
            return item => func((T)item);
        }

        public static Func<object, object, object> ToUntypedTwoParameterFunc<T1, T2, TResult>(this Func<T1, T2, TResult> func)
        {
            return (first, second) => func((T1)first, (T2)second);
        }

        public static Func<object, bool> ToUntypedBooleanFunc<T>(this Func<T, bool> func)
        {
            return item => func((T)item);
        }
    }
}
