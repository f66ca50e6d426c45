/*
 * Builds a typed DataRow column read, row.Field<T>(name), with the row as the item parameter.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class DataRowFieldAccessExpressionBuilder : MemberAccessExpressionBuilderBase
    {
        private static readonly MethodInfo DataRowFieldMethod = typeof(DataRowExtensions).GetMethod("Field", new[] { typeof(DataRow), typeof(string) });

        private readonly Type columnDataType;

        public DataRowFieldAccessExpressionBuilder(Type memberType, string memberName)
            : base(typeof(DataRow), memberName)
        {
            // Non-nullable value types are widened to Nullable<T>, so DataRowExtensions.Field
            // returns null for a DBNull cell instead of throwing. An int column is read as int?,
            // while string or int? stays as given.
            if (memberType.IsValueType && !memberType.IsNullableType())
            {
                this.columnDataType = typeof(Nullable<>).MakeGenericType(memberType);
            }
            else
            {
                this.columnDataType = memberType;
            }
        }

        public Type ColumnDataType
        {
            get { return this.columnDataType; }
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            var fieldNameParameterExpression = Expression.Constant(this.MemberName);
            // Field<T> is closed over the widened type, so the expression's result type is
            // ColumnDataType rather than memberType.
            return Expression.Call(DataRowFieldMethod.MakeGenericMethod(this.columnDataType), this.ParameterExpression, fieldNameParameterExpression);
        }
    }
}
