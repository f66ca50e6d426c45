/*
 * Reads an indexer at run time. Dynamic objects answer for themselves; for any other object the
 * indexer that accepts the arguments is found by reflection. A null object gives null.
 */
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class SimpleGetIndexBinder : GetIndexBinder
    {
        private static readonly MethodInfo GetIndexValueMethod = typeof(SimpleGetIndexBinder).GetMethod("GetIndexValue", BindingFlags.NonPublic | BindingFlags.Static);

        public SimpleGetIndexBinder(int argumentCount)
            : base(new CallInfo(argumentCount))
        {
        }

        public override DynamicMetaObject FallbackGetIndex(DynamicMetaObject target, DynamicMetaObject[] indexes, DynamicMetaObject errorSuggestion)
        {
            // A null target binds by instance, and any other target binds by its exact run-time
            // type. Both are merged with the restrictions of the indexes, so a cached rule is
            // reused only for a matching target and matching index arguments.
            var restrictions = (target.Value == null
                    ? BindingRestrictions.GetInstanceRestriction(target.Expression, null)
                    : BindingRestrictions.GetTypeRestriction(target.Expression, target.LimitType))
                .Merge(BindingRestrictions.Combine(indexes));
            // Index values are boxed and packed into one object array, so a single static helper
            // serves any argument count and any argument types.
            var arguments = Expression.NewArrayInit(typeof(object), indexes.Select(i => Expression.Convert(i.Expression, typeof(object))));
            var read = Expression.Call(GetIndexValueMethod, Expression.Convert(target.Expression, typeof(object)), arguments);
            return new DynamicMetaObject(read, restrictions);
        }

        private static object GetIndexValue(object instance, object[] arguments)
        {
            // A null instance gives null instead of an indexer lookup, so a missing item in a path
            // reads as null.
            return instance == null ? null : IndexerPropertyDescriptor.GetIndexerValue(instance, arguments);
        }
    }
}
