/*
 * Reads a member by name at run time. Dynamic objects answer for themselves; for any other object
 * the member is read through its type descriptor, so self-describing objects such as data row
 * views work too. A null object gives null.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class SimpleGetMemberBinder : GetMemberBinder
    {
        private static readonly MethodInfo GetMemberValueMethod = typeof(SimpleGetMemberBinder).GetMethod("GetMemberValue", BindingFlags.NonPublic | BindingFlags.Static);

        public SimpleGetMemberBinder(string name)
            : base(name, false)
        {
        }

        public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            var restrictions = target.Value == null
                ? BindingRestrictions.GetInstanceRestriction(target.Expression, null)
                : BindingRestrictions.GetTypeRestriction(target.Expression, target.LimitType);
            var read = Expression.Call(GetMemberValueMethod, Expression.Convert(target.Expression, typeof(object)), Expression.Constant(this.Name));
            return new DynamicMetaObject(read, restrictions);
        }

        private static object GetMemberValue(object instance, string name)
        {
            if (instance == null)
            {
                return null;
            }

            var property = TypeDescriptor.GetProperties(instance)[name];
            if (property != null)
            {
                return property.GetValue(instance);
            }

            var field = instance.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                return field.GetValue(instance);
            }

            throw new MissingMemberException(string.Format(CultureInfo.CurrentCulture,
                "No member {0} exists on type {1}", name, instance.GetType().GetTypeName()));
        }
    }
}
