/*
 * LINQ-style helpers for untyped sequences, and the element-type questions the views ask about
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace TORBELOR.Windows.Data
{
    internal static class EnumerableExtensions
    {
        private static readonly MethodInfo CastMethod = typeof(Enumerable).GetMethod("Cast");

        public static bool Any(this IEnumerable source, Func<object, bool> predicate)
        {
            foreach (object item in source)
            {
                if (predicate(item))
                {
                    return true;
                }
            }

            return false;
        }

        public static object ElementAt(this IEnumerable source, int index)
        {
            var list = source as IList;
            if (list != null)
            {
                return list[index];
            }

            return source.Cast<object>().ElementAt(index);
        }

        public static int Count(this IEnumerable source)
        {
            var collection = source as ICollection;
            if (collection != null)
            {
                return collection.Count;
            }

            int count = 0;
            foreach (object item in source)
            {
                count++;
            }

            return count;
        }

        public static int IndexOf(this IEnumerable source, object item)
        {
            var list = source as IList;
            if (list != null)
            {
                return list.IndexOf(item);
            }

            int index = 0;
            foreach (object element in source)
            {
                if (Equals(element, item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Copies the items into a new list.
        /// </summary>
        public static IList ToObjectList(this IEnumerable source)
        {
            return source.Cast<object>().ToList();
        }

        public static IEnumerable<object> AsGenericEnumerable(this IEnumerable source)
        {
            return source as IEnumerable<object> ?? new GenericEnumerable<object>(source);
        }

        /// <summary>
        /// Wraps the items as a sequence of <paramref name="itemType"/>.
        /// </summary>
        public static IEnumerable AsGenericEnumerable(this IEnumerable source, Type itemType)
        {
            return (IEnumerable)Activator.CreateInstance(typeof(GenericEnumerable<>).MakeGenericType(itemType), source);
        }

        /// <summary>
        /// Casts the items to the runtime type of the first non-null item; a sequence without one
        /// is returned unchanged.
        /// </summary>
        public static IEnumerable CastToFirstElementType(this IEnumerable source)
        {
            object first = source.Cast<object>().FirstOrDefault(i => i != null);
            if (first == null)
            {
                return source;
            }

            return (IEnumerable)CastMethod.MakeGenericMethod(first.GetType()).Invoke(null, new object[] { source });
        }

        /// <summary>
        /// Finds T when the sequence implements IEnumerable&lt;T&gt; for a T other than object.
        /// </summary>
        public static bool TryGetGenericElementType(IEnumerable source, out Type elementType)
        {
            elementType = null;
            if (source == null)
            {
                return false;
            }

            var enumerableType = source.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>) && i.GetGenericArguments()[0] != typeof(object));
            if (enumerableType != null)
            {
                elementType = enumerableType.GetGenericArguments()[0];
            }

            return elementType != null;
        }

        /// <summary>
        /// Whether items of this type describe their members at run time (data rows, XML nodes,
        /// dynamic objects), so a list of them must be typed by the items themselves.
        /// </summary>
        public static bool IsElementTypeSpecial(Type type)
        {
            return typeof(DataRow).IsAssignableFrom(type)
                || typeof(DataRowView).IsAssignableFrom(type)
                || typeof(XmlNode).IsAssignableFrom(type)
                || type.IsDynamicMetaObjectProvider();
        }

        /// <summary>
        /// Gives the most derived type that all non-null items share, or null when there is no item.
        /// </summary>
        public static Type GetCommonBaseType(IEnumerable items)
        {
            var types = items.Cast<object>().Where(i => i != null).Select(i => i.GetType()).Distinct().ToList();
            if (types.Count == 0)
            {
                return null;
            }

            return types[0].SelfAndBaseTypes().First(t => types.All(t.IsAssignableFrom));
        }

        /// <summary>
        /// Flattens a tree in pre-order: each item, then its children's subtrees.
        /// </summary>
        public static IEnumerable<T> SelectRecursive<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> childrenSelector)
        {
            foreach (T item in source)
            {
                yield return item;

                var children = childrenSelector(item);
                if (children != null)
                {
                    foreach (T child in children.SelectRecursive(childrenSelector))
                    {
                        yield return child;
                    }
                }
            }
        }

        public static ReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> source)
        {
            return new ReadOnlyCollection<T>(source as IList<T> ?? source.ToList());
        }
    }
}
