/*
 * Extends collections and sequences with bulk add and remove for generic lists, non-generic lists
 * and WPF ItemCollection, and with slicing of a sequence before, after, up to, from or between
 * elements that match a predicate or equal a given item. The item-based slicing overloads delegate
 * to the predicate ones through object.Equals. Several slicing methods enumerate the source more
 * than once, so they expect a sequence that can be read again.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using TORBELOR.Common;


#endregion
namespace TORBELOR.WPF.Helper
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Throws before adding anything when items is null; items are then added one at a time, so
        /// if Add throws partway the items already added remain.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            items.ForEach(item => collection.Add(item));
        }

        public static void AddRange(this IList list, IEnumerable items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            foreach (object item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// More specific than the IList overload, so this one is chosen for an ItemsControl's
        /// Items.
        /// </summary>
        public static void AddRange(this ItemCollection list, IEnumerable items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            foreach (object item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Matches are copied into an array first so the collection is not changed while it is
        /// being enumerated; each Remove takes out one equal element, so for {1, 1, 2} with x == 1
        /// both 1s go and 2 is returned.
        /// </summary>
        public static int RemoveAll<T>(this ICollection<T> collection, Predicate<T> match)
        {
            var array = (from item in collection where match(item) select item).ToArray();
            foreach (T item in array)
            {
                collection.Remove(item);
            }
            return array.Length;
        }

        /// <summary>
        /// Empties the list by removing index 0 until Count reaches 0.
        /// </summary>
        public static void RemoveAll<T>(this IList<T> collection)
        {
            while (collection.Count != 0)
            {
                collection.RemoveAt(0);
            }
        }

        /// <summary>
        /// Same two-pass approach for non-generic lists: collect the matches, then remove them,
        /// returning how many matched.
        /// </summary>
        public static int RemoveAll(this IList list, Predicate<object> match)
        {
            var tobe_removed = new List<object>();
            foreach (object item in list)
            {
                if (match(item))
                {
                    tobe_removed.Add(item);
                }
            }
            foreach (object item in tobe_removed)
            {
                list.Remove(item);
            }
            return tobe_removed.Count;
        }

        /// <summary>
        /// Wraps one value as a one-element lazy sequence.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Elements before the first match; with no match the result is empty rather than the whole
        /// sequence. Example: [1, 2, 3, 4] with x == 3 gives [1, 2], with x == 9 gives [].
        /// </summary>
        public static IEnumerable<T> TakeBefore<T>(
            this IEnumerable<T> target, Func<T, bool> predicate)
        {
            return target.Any(predicate)
                       ? target.TakeWhile(Reverse(predicate))
                       : Enumerable.Empty<T>();
        }

        /// <summary>
        /// Skips to the first match, then past the run of matches that starts there: [1, 3, 3, 4,
        /// 3] with x == 3 gives [4, 3].
        /// </summary>
        public static IEnumerable<T> TakeAfter<T>(this IEnumerable<T> target, Func<T, bool> predicate)
        {
            return target.TakeFrom(predicate).SkipWhile(predicate);
        }

        /// <summary>
        /// Yields up to and including the run of matches that begins at the first match, and yields
        /// nothing when no element matches: [1, 3, 3, 4] with x == 3 gives [1, 3, 3].
        /// </summary>
        public static IEnumerable<T> TakeTo<T>(this IEnumerable<T> target, Func<T, bool> predicate)
        {
            if (target.Any(predicate))
            {
                bool shouldBreak = false;
                foreach (T item in target)
                {
                    if (shouldBreak && !predicate(item))
                    {
                        yield break;
                    }
                    yield return item;
                    if (predicate(item))
                    {
                        shouldBreak = true;
                    }
                }
            }
        }

        /// <summary>
        /// The first match and everything after it; empty when nothing matches.
        /// </summary>
        public static IEnumerable<T> TakeFrom<T>(this IEnumerable<T> target, Func<T, bool> predicate)
        {
            return target.SkipWhile(Reverse(predicate));
        }

        private static Func<T, bool> Reverse<T>(Func<T, bool> f)
        {
            return a => !f(a);
        }

        /// <summary>
        /// Works whichever boundary comes first and includes both ends. Example: [a, b, c, d, e]
        /// between b and d gives [] from the first half and [b, c, d] from the second; Union also
        /// removes duplicate elements.
        /// </summary>
        public static IEnumerable<T> TakeBetween<T>(
            this IEnumerable<T> target, Func<T, bool> predicate1, Func<T, bool> predicate2)
        {
            return target.TakeTo(predicate1).TakeFrom(predicate2).Union(target.TakeTo(predicate2).TakeFrom(predicate1));
        }

        /// <summary>
        /// Uses static object.Equals, so null items and null targets compare without throwing.
        /// </summary>
        public static IEnumerable<T> TakeTo<T>(this IEnumerable<T> target, T item)
        {
            return target.TakeTo(i => Equals(i, item));
        }

        public static IEnumerable<T> TakeFrom<T>(this IEnumerable<T> target, T item)
        {
            return target.TakeFrom(i => Equals(i, item));
        }

        public static IEnumerable<T> TakeBetween<T>(this IEnumerable<T> target, T item1, T item2)
        {
            return target.TakeBetween(i => Equals(i, item1), i => Equals(i, item2));
        }

        /// <summary>
        /// Lazy concatenation: all of source, then all of other, read only as the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<T> Append<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            foreach (T item in source)
            {
                yield return item;
            }
            foreach (T item in other)
            {
                yield return item;
            }
        }

        public static IEnumerable<T> Append<T>(this IEnumerable<T> source, T other)
        {
            foreach (T item in source)
            {
                yield return item;
            }
            yield return other;
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this loop into the action.
        /// </summary>
        [DebuggerStepThrough]
        internal static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Order-sensitive comparison; reuses the input when it is already an IList and otherwise
        /// copies it to an array. A null element in the first sequence makes the Equals call throw.
        /// </summary>
        internal static bool HaveSameElements<T>(this IEnumerable<T> c1, IEnumerable<T> c2)
        {
            IList<T> list1 = c1 as IList<T> ?? c1.ToArray();
            IList<T> list2 = c2 as IList<T> ?? c2.ToArray();
            if (list1.Count != list2.Count)
            {
                return false;
            }
            for (int i = 0; i < list1.Count; i++)
            {
                if (!list1[i].Equals(list2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Equal counts plus containment in both directions: {1, 1, 2} against {1, 2, 2} gives true.
        /// </summary>
        internal static bool HaveSameElementsAsSet<T>(this IEnumerable<T> c1, IEnumerable<T> c2)
        {
            // note: this is a naive way to check if sets have the same elements.
            return c1.Count() == c2.Count() && c1.All(e1 => c2.Contains(e1)) && c2.All(e2 => c1.Contains(e2));
        }
    }
}
