/*
 * Binary search over a list sorted by compareFunc(item, value). A match returns its index.
 * Otherwise the result is the complement of the insertion point: searching for 4 in [1,3,5] ends
 * with lower at 2 and returns ~2, which is -3.
 */
using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
	internal static class ListExtensions
	{
		public static int BinarySearch<T>(this IList<T> items, T value, Func<T, T, int> compareFunc)
		{
			int lower = 0;
			int upper = items.Count - 1;

			while (lower <= upper)
			{
				var middle = GetMedian(lower, upper);

				int comparisonResult = compareFunc.Invoke(items[middle], value);

				if (comparisonResult < 0)
				{
					lower = middle + 1;
				}
				else if (comparisonResult > 0)
				{
					upper = middle - 1;
				}
				else
				{
					return middle;
				}
			}

			return ~lower;
		}

		private static int GetMedian(int lowerIndex, int upperIndex)
		{
			// The midpoint is computed from the difference so that lower + upper cannot overflow.
			return lowerIndex + ((upperIndex - lowerIndex) >> 1);
		}
	}
}
