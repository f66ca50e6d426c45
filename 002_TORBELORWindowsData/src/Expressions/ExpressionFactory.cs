/*
 * Builds statically typed member paths such as "Customer.Orders[0].Total" over an instance
 * expression. Properties and fields are looked up on the type, its base types and, for
 * interfaces, the interfaces it extends. With liftMemberAccessToNull each step gives the default
 * value of its type when the object it reads from is null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    /// <summary>
    /// Builds a member path as a chain of expressions over an instance, where each token becomes a
    /// property, field, indexer or array access on the previous token's result. Names are resolved
    /// by walking up the type hierarchy, and lifting wraps every step in a null test.
    /// </summary>
    internal static class ExpressionFactory
    {
        public static Expression MakeMemberAccess(Expression instance, string memberPath, Type memberType, bool liftMemberAccessToNull)
        {
            var current = instance;
            foreach (var token in MemberAccessTokenizer.GetTokens(memberPath))
            {
                var step = MakeTokenAccess(current, token);
                // When lifting, the step is wrapped in a null test on the expression it reads
                // from, and that wrapped expression becomes the instance for the next token.
                current = liftMemberAccessToNull ? LiftToNull(current, step) : step;
            }

            return current;
        }

        private static Expression MakeTokenAccess(Expression instance, IMemberAccessToken token)
        {
            var propertyToken = token as PropertyToken;
            if (propertyToken != null)
            {
                return MakePropertyAccess(instance, propertyToken.PropertyName);
            }

            var indexerToken = (IndexerToken)token;
            object[] arguments;
            var indexer = IndexerPropertyDescriptor.FindIndexer(instance.Type, indexerToken.Arguments.ToArray(), out arguments);
            if (indexer == null)
            {
                // With no indexer on the type, the instance is indexed as an array, and each
                // argument becomes an int constant index.
                return Expression.ArrayIndex(instance, arguments.Select(a => Expression.Constant(a, typeof(int))));
            }

            var parameters = indexer.GetIndexParameters();
            // Each argument constant is typed as the matching indexer parameter, so a string-keyed
            // indexer gets a string constant.
            return Expression.Property(instance, indexer, arguments.Select((a, i) => Expression.Constant(a, parameters[i].ParameterType)));
        }

        private static Expression MakePropertyAccess(Expression instance, string memberName)
        {
            // DeclaredOnly means the nearest declaring type wins, and on each level a property is
            // tried before a field; properties with index parameters are skipped because indexers
            // arrive as separate tokens.
            foreach (var type in instance.Type.SelfAndBaseTypes())
            {
                var property = type.GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return Expression.Property(instance, property);
                }

                var field = type.GetField(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return Expression.Field(instance, field);
                }
            }

            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "No property or field {0} exists on type {1}", memberName, instance.Type.GetTypeName()));
        }

        private static Expression LiftToNull(Expression instance, Expression access)
        {
            // A non-nullable value type cannot be null, so the access needs no test.
            if (instance.Type.IsValueType && !instance.Type.IsNullableType())
            {
                return access;
            }

            // For example, Customer.Name with a null Customer gives null, while an int Age gives
            // 0, so a missing object and a real 0 read alike.
            return Expression.Condition(
                Expression.Equal(instance, Expression.Constant(null, instance.Type)),
                Expression.Default(access.Type),
                access);
        }
    }
}
