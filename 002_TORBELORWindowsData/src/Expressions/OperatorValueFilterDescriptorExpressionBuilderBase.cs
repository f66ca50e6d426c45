/*
 * Builds the body of an operator/value filter: the member read from the item, compared with the
 * value by the descriptor's operator. The value is converted to the member's type; a member read
 * at run time (typed as object) is converted to the descriptor's data type or else to the value's
 * type. String operators read other members through ToString, and unless the descriptor is case
 * sensitive both sides are lower-cased. An inactive descriptor gives the unset-value marker, which
 * filters nothing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    /// <summary>
    /// CreateBodyExpression asks the subclass for the member read, types it with TypeMember, and
    /// then sends it to the null, empty, string or comparison helper that matches the operator.
    /// </summary>
    internal abstract class OperatorValueFilterDescriptorExpressionBuilderBase : ExpressionBuilderBase
    {
        /// <summary>
        /// Looks up the private static ChangeType below by name, so generated expressions can call
        /// it when they run; renaming that method leaves this field null.
        /// </summary>
        private static readonly MethodInfo ChangeTypeMethod = typeof(OperatorValueFilterDescriptorExpressionBuilderBase).GetMethod("ChangeType", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Ordering strings goes through String.Compare(string, string), because expression trees
        /// give string no less-than operator.
        /// </summary>
        private static readonly MethodInfo StringCompareMethod = typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) });

        private readonly OperatorValueFilterDescriptorBase descriptor;

        protected OperatorValueFilterDescriptorExpressionBuilderBase(ParameterExpression parameterExpression, OperatorValueFilterDescriptorBase descriptor)
            : base(parameterExpression.Type)
        {
            this.ParameterExpression = parameterExpression;
            this.descriptor = descriptor;
        }

        /// <summary>
        /// Creates the expression that reads the filtered member from the item parameter.
        /// </summary>
        protected abstract Expression CreateMemberExpression();

        public Expression CreateBodyExpression()
        {
            // Returns before CreateMemberExpression is called, so the member of an inactive
            // descriptor is never resolved.
            if (!this.descriptor.IsActive)
            {
                return ExpressionParser.FilterDescriptorUnsetValueLiteral;
            }

            var filterOperator = this.descriptor.Operator;
            // Unary operators ignore any stored Value. Passing null also keeps TypeMember from
            // typing the member by a value left over from another operator.
            object value = filterOperator.IsUnary() ? null : this.descriptor.Value;
            var member = this.TypeMember(this.CreateMemberExpression(), value);

            switch (filterOperator)
            {
                case FilterOperator.IsNull:
                    return this.CreateIsNullExpression(member);
                case FilterOperator.IsNotNull:
                    return Expression.Not(this.CreateIsNullExpression(member));
                case FilterOperator.IsEmpty:
                    return Expression.Equal(this.AsString(member), ExpressionParser.EmptyStringLiteral);
                case FilterOperator.IsNotEmpty:
                    return Expression.NotEqual(this.AsString(member), ExpressionParser.EmptyStringLiteral);
                case FilterOperator.StartsWith:
                    return this.CreateStringExpression(member, value, (m, v) => Expression.Call(m, "StartsWith", null, v));
                case FilterOperator.EndsWith:
                    return this.CreateStringExpression(member, value, (m, v) => Expression.Call(m, "EndsWith", null, v));
                case FilterOperator.Contains:
                    return this.CreateStringExpression(member, value, (m, v) => Expression.Call(m, "Contains", null, v));
                case FilterOperator.DoesNotContain:
                    return Expression.Not(this.CreateStringExpression(member, value, (m, v) => Expression.Call(m, "Contains", null, v)));
                case FilterOperator.IsContainedIn:
                    // The roles are swapped here: the value text is searched for the member text.
                    // For example, member "ab" and value "cab" match.
                    return this.CreateStringExpression(member, value, (m, v) => Expression.Call(v, "Contains", null, m));
                case FilterOperator.IsNotContainedIn:
                    return Expression.Not(this.CreateStringExpression(member, value, (m, v) => Expression.Call(v, "Contains", null, m)));
                default:
                    return this.CreateComparisonExpression(member, value, filterOperator);
            }
        }

        /// <summary>
        /// Gives a member read at run time (typed as object) the type it is compared as.
        /// </summary>
        private Expression TypeMember(Expression member, object value)
        {
            // Only members typed as object are changed. A statically typed member is returned as
            // it is, and the value is converted to its type later.
            if (member.Type != typeof(object))
            {
                return member;
            }

            // DataType takes precedence over the value's run-time type. For example, with no
            // DataType and a value of 5, the target is int.
            var targetType = this.descriptor.DataType ?? (value != null ? value.GetType() : null);
            if (targetType == null || targetType == typeof(object))
            {
                return member;
            }

            // A nullable target is unwrapped so ChangeType converts to the underlying type. For
            // example, int? becomes int.
            var underlyingType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            var changed = Expression.Call(ChangeTypeMethod, member, Expression.Constant(underlyingType));
            // Value types are cast to their nullable form because ChangeType returns null for null
            // or DBNull. An int target therefore gives (int?)ChangeType(member, int); reference
            // types are cast directly.
            return Expression.Convert(changed, underlyingType.IsValueType ? typeof(Nullable<>).MakeGenericType(underlyingType) : underlyingType);
        }

        private Expression CreateIsNullExpression(Expression member)
        {
            // A non-nullable value type cannot be null, so IsNull becomes the false literal and
            // IsNotNull becomes its negation.
            if (member.Type.IsValueType && !member.Type.IsNullableType())
            {
                return ExpressionParser.FalseLiteral;
            }

            return Expression.Equal(member, Expression.Constant(null, member.Type));
        }

        private Expression CreateStringExpression(Expression member, object value, Func<Expression, Expression, Expression> operation)
        {
            // A null value becomes empty text, so StartsWith, EndsWith and Contains then match any
            // non-null member text.
            var text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            var memberText = this.AsString(member);
            Expression body;
            if (this.descriptor.IsCaseSensitive)
            {
                body = operation(memberText, Expression.Constant(text));
            }
            else
            {
                // The member is lowered when the filter runs, and the value is lowered now; both
                // use string.ToLower with the current culture.
                body = operation(Expression.Call(memberText, "ToLower", null), Expression.Constant(text.ToLower()));
            }

            // With lifting on, null member text fails the test instead of throwing on the call.
            // DoesNotContain and IsNotContainedIn wrap this in Not, so a null member then matches
            // those.
            if (this.Options.LiftMemberAccessToNull)
            {
                return Expression.AndAlso(Expression.NotEqual(memberText, ExpressionParser.NullLiteral), body);
            }

            return body;
        }

        private Expression CreateComparisonExpression(Expression member, object value, FilterOperator filterOperator)
        {
            Expression valueExpression;
            // For a null value, a non-nullable value member is lifted so it can be compared with a
            // typed null. For example, an int member with IsEqualTo null gives (int?)member ==
            // null, which is false for every item.
            if (value == null)
            {
                if (member.Type.IsValueType && !member.Type.IsNullableType())
                {
                    member = Expression.Convert(member, typeof(Nullable<>).MakeGenericType(member.Type));
                }

                valueExpression = Expression.Constant(null, member.Type);
            }
            else
            {
                // The value is converted to the member's type; for example, "5" against an int?
                // member becomes the constant 5 typed as int?.
                valueExpression = Expression.Constant(ConvertValue(value, member.Type), member.Type);
            }

            if (member.Type == typeof(string) && !this.descriptor.IsCaseSensitive)
            {
                member = this.ToLower(member);
                // The cast holds because ConvertValue returns a string for a string member. A null
                // value keeps its null constant instead of being lowered.
                valueExpression = value == null ? valueExpression : Expression.Constant(((string)((ConstantExpression)valueExpression).Value).ToLower());
            }

            if (filterOperator == FilterOperator.IsEqualTo)
            {
                return Expression.Equal(member, valueExpression);
            }

            if (filterOperator == FilterOperator.IsNotEqualTo)
            {
                return Expression.NotEqual(member, valueExpression);
            }

            Expression left = member;
            Expression right = valueExpression;
            // For strings, String.Compare(member, value) is compared with 0. For example,
            // IsLessThan with "apple" against "banana" gives a negative result, so the filter is
            // true.
            if (member.Type == typeof(string))
            {
                left = Expression.Call(StringCompareMethod, member, valueExpression);
                right = Expression.Constant(0);
            }
            else if (!HasComparisonOperators(member.Type))
            {
                var comparer = typeof(System.Collections.Generic.Comparer<>).MakeGenericType(member.Type).GetProperty("Default").GetValue(null, null);
                left = Expression.Call(Expression.Constant(comparer), "Compare", null, member, valueExpression);
                right = Expression.Constant(0);
            }

            switch (filterOperator)
            {
                case FilterOperator.IsLessThan:
                    return Expression.LessThan(left, right);
                case FilterOperator.IsLessThanOrEqualTo:
                    return Expression.LessThanOrEqual(left, right);
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return Expression.GreaterThanOrEqual(left, right);
                case FilterOperator.IsGreaterThan:
                    return Expression.GreaterThan(left, right);
                // Any operator not matched earlier throws.
                default:
                    throw new NotSupportedException(filterOperator.ToString());
            }
        }

        private static bool HasComparisonOperators(Type type)
        {
            // Probes by building LessThan on a throwaway parameter; Expression.LessThan throws
            // InvalidOperationException when the type defines no such operator. The probe is
            // repeated on every build, not cached.
            var parameter = Expression.Parameter(type, "value");
            try
            {
                Expression.LessThan(parameter, parameter);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        private Expression AsString(Expression member)
        {
            if (member.Type == typeof(string))
            {
                return member;
            }

            if (member.Type.IsValueType && !member.Type.IsNullableType())
            {
                return Expression.Call(member, "ToString", null);
            }

            if (member.Type.IsNullableType())
            {
                // An empty nullable gives null text instead of the text of an empty value, so
                // IsEmpty and the string operators treat it like a null reference.
                return Expression.Condition(Expression.Property(member, "HasValue"), Expression.Call(member, "ToString", null), Expression.Constant(null, typeof(string)));
            }

            // A null reference gives null text instead of calling ToString on null.
            return Expression.Condition(Expression.Equal(member, Expression.Constant(null, member.Type)), Expression.Constant(null, typeof(string)), Expression.Call(member, "ToString", null));
        }

        private Expression ToLower(Expression member)
        {
            var lower = Expression.Call(member, "ToLower", null);
            // Without lifting, ToLower is called directly, so a null string member throws when the
            // filter runs in memory.
            if (!this.Options.LiftMemberAccessToNull)
            {
                return lower;
            }

            return Expression.Condition(Expression.Equal(member, Expression.Constant(null, typeof(string))), Expression.Constant(null, typeof(string)), lower);
        }

        /// <summary>
        /// Converts a filter value to the type of the member it is compared with.
        /// </summary>
        internal static object ConvertValue(object value, Type targetType)
        {
            // The nullable wrapper is stripped first. A value already of the target type is
            // returned as it is, for example a boxed int for an int? member.
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }

            if (type.IsEnum)
            {
                var text = value as string;
                // Enum text is parsed ignoring case, and numbers go through ToObject. For example,
                // 1 becomes the enum member whose value is 1.
                return text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
            }

            var converter = TypeDescriptor.GetConverter(type);
            // Other string values use the type's TypeConverter with the current culture, for
            // example the Guid converter for a Guid member.
            if (value is string && converter.CanConvertFrom(typeof(string)))
            {
                return converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            }

            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        private static object ChangeType(object value, Type type)
        {
            // DBNull becomes null, so TypeMember's cast to a nullable type receives null instead
            // of failing to convert.
            return value == null || value is DBNull ? null : ConvertValue(value, type);
        }
    }
}
