/*
 * AddRange uses List<T>.AddRange when it can and otherwise adds items one at a time. RemoveItems
 * calls Remove once per item, so an item that is not present is skipped.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
	internal static class CollectionExtensions
	{
		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			if (collection is List<T> list)
			{
				list.AddRange(items);
			}
			else
			{
				foreach (var item in items)
				{
					collection.Add(item);
				}
			}
		}

		public static void RemoveItems<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				collection.Remove(item);
			}
		}
	}
}
