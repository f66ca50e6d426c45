/*
 * Caches one compiled untyped reader per runtime item type for a fixed member path and member
 * type. The first time GetMemberValue sees a type, it builds the reader through
 * ExpressionBuilderFactory and BindingToExpressionHelper, then reuses it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class MemberAccessExpressionCache
    {
        public static MethodInfo CacheMethod
        {
            // The method is found by name, so renaming GetMemberValue makes this return null.
            get { return typeof(MemberAccessExpressionCache).GetMethod("GetMemberValue"); }
        }

        private IDictionary<Type, Func<object, object>> funcCache;
        private readonly string memberPath;
        private readonly Type memberType;

        public MemberAccessExpressionCache(string memberPath, Type memberType)
        {
            this.memberPath = memberPath;
            this.memberType = memberType;
            this.funcCache = new Dictionary<Type, Func<object, object>>();
        }

        public object GetMemberValue(object item)
        {
            // The cache is keyed by runtime type, so two subclasses in one list compile two
            // readers. A null item throws here.
            var type = item.GetType();

            Func<object, object> func = null;
            if (!this.funcCache.TryGetValue(type, out func))
            {
                var builder = ExpressionBuilderFactory.MemberAccess(type, this.memberType, this.memberPath);
                func = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(builder.CreateLambdaExpression());
                this.funcCache.Add(type, func);
            }

            return func.Invoke(item);
        }
    }
}
