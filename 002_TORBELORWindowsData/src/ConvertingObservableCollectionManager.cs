/*
 * Extends the two-way collection sync with a conversion step for each side. Items reported by the
 * left collection pass through LeftConverter, and items from the right through RightConverter,
 * before the base manager applies them to the other collection. The Track overloads set the
 * converters, and optionally the comparers, in the object initializer, so they are in place before
 * the first change is handled.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;

namespace TORBELOR.Windows.Data
{
	internal class ConvertingObservableCollectionManager
		: ObservableCollectionManager
	{
		public static ConvertingObservableCollectionManager Track(INotifyCollectionChanged left, INotifyCollectionChanged right, Func<Object,Object> leftConverter, Func<Object,Object> rightConverter)
		{
			return new ConvertingObservableCollectionManager(left,right) { LeftConverter = leftConverter, RightConverter = rightConverter};
		}

		public static ConvertingObservableCollectionManager Track(INotifyCollectionChanged left, INotifyCollectionChanged right, Func<Object,Object> leftConverter, Func<Object,Object> rightConverter, IEqualityComparer leftComparer, IEqualityComparer rightComparer)
		{
			return new ConvertingObservableCollectionManager(left,right) { LeftConverter = leftConverter, RightConverter = rightConverter, LeftComparer = leftComparer, RightComparer = rightComparer };
		}

		protected ConvertingObservableCollectionManager(INotifyCollectionChanged left, INotifyCollectionChanged right)
			: base(left,right)
		{
			
		}
		
		private Func<Object, Object> LeftConverter { get; set; }

		private Func<Object, Object> RightConverter { get; set; }

		protected override IEnumerable GetSourceItems(Object source, IEnumerable items)
		{
			Func<Object,Object> converter = GetEffectiveConverter(source);

			// The converted items are materialized with ToList, so each converter runs once per
			// item. Null results are dropped, so a converter that returns null keeps that item out
			// of the target.
			return items.Cast<Object>()
				.Select(converter)
				.Where(r => (r != null))
				.ToList();
		}

		private Func<Object, Object> GetEffectiveConverter(Object sender)
		{
			// The side is chosen by reference comparison against the weakly held lists. A sender
			// that matches neither list gives null.
			if (LeftCollection == sender)
			{
				return LeftConverter;
			}

			if (RightCollection == sender)
			{
				return RightConverter;
			}

			return null;
		}
	}
}
