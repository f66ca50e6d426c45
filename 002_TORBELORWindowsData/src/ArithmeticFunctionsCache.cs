/*
 * Builds, compiles and caches two-operand operations (add, subtract, multiply, divide,
 * greater-than and less-than) for operand types known only at run time, so merge code can do
 * arithmetic on boxed values. Each public getter names an operation and goes through GetFunction.
 * GetFunction looks in a per-operation dictionary keyed by a hash of the two type names and
 * compiles a new delegate only on a miss. CreateFunction builds an expression tree over typed
 * parameters, converts one side when the types differ, compiles it and wraps the typed delegate as
 * Func<object, object, object>. The dictionaries are static and shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// A cache used to store compiled arithmetic functions.
    /// </summary>
    internal static class ArithmeticFunctionsCache
    {
        /// <summary>
        /// Store these functions per type as they cannot be accessed generically.
        /// </summary>
        private static readonly Dictionary<ArithmeticOperation, Dictionary<int, Func<object, object, object>>> Functions;

        static ArithmeticFunctionsCache()
        {
            // All six inner dictionaries are created up front, so the lookup by operation in
            // GetFunction always finds an entry for these operations.
            Functions = new Dictionary<ArithmeticOperation, Dictionary<int, Func<object, object, object>>>();
            Functions[ArithmeticOperation.Addition] = new Dictionary<int, Func<object, object, object>>();
            Functions[ArithmeticOperation.Subtraction] = new Dictionary<int, Func<object, object, object>>();
            Functions[ArithmeticOperation.Multiplication] = new Dictionary<int, Func<object, object, object>>();
            Functions[ArithmeticOperation.Division] = new Dictionary<int, Func<object, object, object>>();
            Functions[ArithmeticOperation.IsGreaterThan] = new Dictionary<int, Func<object, object, object>>();
            Functions[ArithmeticOperation.IsLessThan] = new Dictionary<int, Func<object, object, object>>();
        }

        public static Func<object, object, object> GetAdditionFunction(Type t1, Type t2)
        {
            return GetFunction(t1, t2, ArithmeticOperation.Addition);
        }

        public static Func<object, object, object> GetSubtractionFunction(Type t1, Type t2)
        {
            return GetFunction(t1, t2, ArithmeticOperation.Subtraction);
        }

        public static Func<object, object, object> GetMultiplicationFunction(Type t1, Type t2)
        {
            return GetFunction(t1, t2, ArithmeticOperation.Multiplication);
        }

        public static Func<object, object, object> GetDivisionFunction(Type t1, Type t2)
        {
            return GetFunction(t1, t2, ArithmeticOperation.Division);
        }

        public static Func<object, object, object> GetIsGreaterThanFunction(Type t1, Type t2)
        {
            return GetFunction(t1, t2, ArithmeticOperation.IsGreaterThan);
        }

        public static Func<object, object, object> GetIsLessThanFunction(Type t1, Type t2)
        {
            return GetFunction(t1, t2, ArithmeticOperation.IsLessThan);
        }


        /// <summary>
        /// The two full names are joined in order, so (Int32, Double) and (Double, Int32) are
        /// hashed from different strings and get separate delegates.
        /// </summary>
        private static int GetKey(Type t1, Type t2)
        {
            return (t1.FullName + t2.FullName).GetHashCode();
        }

        /// <summary>
        /// Compile on miss: the first request for a type pair and operation pays for building and
        /// compiling the expression; later requests reuse the stored delegate.
        /// </summary>
        private static Func<object, object, object> GetFunction(Type t1, Type t2, ArithmeticOperation operation)
        {
            int key = GetKey(t1, t2);
            Func<object, object, object> result = null;
            var typeCache = Functions[operation];
            if (!typeCache.TryGetValue(key, out result))
            {
                result = CreateFunction(t1, t2, operation);
                typeCache[key] = result;
            }
            return result;
        }

        /// <summary>
        /// Creates the arithmetic function.
        /// </summary>
        /// <param name="leftType">Type of the left value.</param>
        /// <param name="rightType">Type of the right value.</param>
        /// <param name="arithmeticOperation">Kind of arithmetic operation.</param>
        /// <returns>An instance of
        /// <see cref="System.Func&lt;System.Object,System.Object,System.Object&gt;"/> that
        /// takes two parameters of the above types.</returns>
        private static Func<object, object, object> CreateFunction(Type leftType, Type rightType, ArithmeticOperation arithmeticOperation)
        {
            // The parameters carry the actual operand types, so the operator expressions below
            // resolve against those types' numeric or user-defined operators.
            ParameterExpression p1 = Expression.Parameter(leftType, "left");
            ParameterExpression p2 = Expression.Parameter(rightType, "right");

            Expression convertLeft = null;
            Expression convertRight = null;

            // When the types differ, the right operand is converted to the left type if
            // IsCompatibleWith accepts it, otherwise the left to the right type; if neither
            // direction is accepted, the exception names the operation and both types.
            if (rightType != leftType)
            {
                if (rightType.IsCompatibleWith(leftType))
                {
                    convertRight = Expression.Convert(p2, leftType);
                }
                else if (leftType.IsCompatibleWith(rightType))
                {
                    convertLeft = Expression.Convert(p1, rightType);
                }
                else
                {
                    throw new InvalidOperationException(
                        string.Format("Cannot perform {0} of {1} and {2}",
                            arithmeticOperation, leftType, rightType));
                }
            }

            BinaryExpression operation = null;

            // Expression.Add and the other factory methods throw InvalidOperationException when
            // the (possibly converted) operand type defines no such operator.
            switch (arithmeticOperation)
            {
                case ArithmeticOperation.Addition:
                    operation = Expression.Add(convertLeft ?? p1, convertRight ?? p2);
                    break;
                case ArithmeticOperation.Subtraction:
                    operation = Expression.Subtract(convertLeft ?? p1, convertRight ?? p2);
                    break;
                case ArithmeticOperation.Multiplication:
                    operation = Expression.Multiply(convertLeft ?? p1, convertRight ?? p2);
                    break;
                case ArithmeticOperation.Division:
                    operation = Expression.Divide(convertLeft ?? p1, convertRight ?? p2);
                    break;
                // The comparisons produce a bool body, so these delegates return a boxed bool,
                // which MaxFunction and MinFunction cast back.
                case ArithmeticOperation.IsGreaterThan:
                    operation = Expression.GreaterThan(convertLeft ?? p1, convertRight ?? p2);
                    break;
                case ArithmeticOperation.IsLessThan:
                    operation = Expression.LessThan(convertLeft ?? p1, convertRight ?? p2);
                    break;
                default:
                    throw new NotSupportedException("Arithmetic operation is not supported yet!");
            }

            // Without an explicit delegate type, Lambda infers a Func over the two parameter types
            // and the body type, for example Func<int, int, bool> for IsLessThan on two ints.
            var lambda = Expression.Lambda(operation, p1, p2);
            var func = lambda.Compile();

            // The helper is closed over the left type, the right type and the body's result type
            // by reflection, then invoked with the compiled delegate to get the object-typed
            // wrapper.
            var result = (Func<object, object, object>)FuncExtensions.ToUntypedTwoParameterFuncMethod
                .MakeGenericMethod(leftType, rightType, lambda.Body.Type)
                .Invoke(null, new object[] { func });

            return result;
        }

        enum ArithmeticOperation
        {
            Addition,
            Subtraction,
            Multiplication,
            Division,
            IsGreaterThan,
            IsLessThan,
        }
    }
}
