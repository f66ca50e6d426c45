/*
 * Keeps a list of items together with a dictionary from each item's key to the item and its
 * position, so that lookups by key or item can skip a linear scan. Every add, insert and remove
 * updates the list and, where it can, the dictionary. Edits that would make stored positions stale
 * mark the dictionary dirty, and the next Contains or unsorted IndexOf rebuilds it. When an
 * optional comparer is given, items are kept in its order through binary search. A null item or a
 * duplicate key found while rebuilding turns hashing off, and most operations then work on the
 * plain list only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Data
{
	internal class KeyedCollection: IList
	{
		/// <summary>
		/// Copies only the key function and the comparer; the new collection starts empty.
		/// </summary>
		public static KeyedCollection Clone(KeyedCollection keyedCollection)
		{
			return new KeyedCollection(keyedCollection.keyFunction, keyedCollection.sortComparerFunc);
		}

		public KeyedCollection() : this(null, null)
		{
		}

		public KeyedCollection(Func<object, object> keyFunction, Func<object, object, int> sortComparerFunc) : this(null, keyFunction, sortComparerFunc)
		{
		}

		public KeyedCollection(IEnumerable items, Func<object, object> keyFunction, Func<object, object, int> sortComparerFunc)
		{
			LastIndexPosition = 0;
			// A null key function becomes identity, so each item is its own key.
			this.keyFunction = keyFunction == null ? o => o : keyFunction;
			this.sortComparerFunc = sortComparerFunc;
			if (items != null)
			{
				AddRange(items);
			}
		}

		/// <summary>
		/// While hashing is on, the first item with a given key wins the dictionary entry, and
		/// later duplicates go to the list only. A null item turns hashing off for the rest of the
		/// loop.
		/// </summary>
		internal void AddRange(IEnumerable items)
		{
			if (hashingDisabled)
			{
				foreach (var o in items)
				{
					InternalList.Add(o);
				}
				return;
			}
			int i = 0;
			foreach (var o in items)
			{
				if (!hashingDisabled && o != null)
				{
					var key = GetKeyByItem(o);
					if (!KeyDictionary.ContainsKey(key))
					{
						KeyDictionary.Add(key, Tuple.Create(o, i));
					}
				}
				else
				{
					hashingDisabled = true;
				}
				InternalList.Add(o);
				i++;
			}
			LastIndexPosition = i;
		}

		/// <summary>
		/// Returns the list index, or -1 when the key is already present and nothing was added.
		/// Example: with the comparer ordering numbers and the list [1,3,5], adding 4 makes
		/// BinarySearch return ~2, so 4 is inserted at 2 and 2 is returned.
		/// </summary>
		public int Add(object value)
		{
			if (hashingDisabled || value == null)
			{
				return AddToInternalListAndDisablesHashing(value);
			}
			var key = GetKeyByItem(value);
			if (!KeyDictionary.ContainsKey(key))
			{
				if (sortComparerFunc == null)
				{
					KeyDictionary.Add(key, Tuple.Create(value, LastIndexPosition));
					InternalList.Add(value);
					LastIndexPosition++;
					return InternalList.Count - 1;
				}
				else
				{
					var i = InternalList.BinarySearch(value, sortComparerFunc);
					if (i < 0)
					{
						i = ~i;
					}
					InternalList.Insert(i, value);
					KeyDictionary.Add(key, Tuple.Create(value, i));
					return i;
				}
			}
			return -1;
		}

		private int AddToInternalListAndDisablesHashing(object value)
		{
			hashingDisabled = true;
			InternalList.Add(value);
			return InternalList.Count - 1;
		}

		/// <summary>
		/// With a comparer, the given index is kept only if it lies inside the list and leaves the
		/// order intact. Any other index, including one equal to Count, falls through to Add, which
		/// picks the place itself and skips duplicate keys.
		/// </summary>
		public void Insert(int index, object value)
		{
			if (hashingDisabled)
			{
				InternalList.Insert(index, value);
				return;
			}
			if (sortComparerFunc != null)
			{
				if (index >= 0 && index < InternalList.Count && CheckIndexAccordingToCurrentSorting(index, value))
				{
					// Later items have shifted, so their stored positions are stale until the next
					// rebuild.
					keyDictionaryIsDirty = true;
					InternalList.Insert(index, value);

					return;
				}
				Add(value);
			}
			else
			{
				if (value == null)
				{
					hashingDisabled = true;
				}
				keyDictionaryIsDirty = true;
				InternalList.Insert(index, value);
			}
		}

		/// <summary>
		/// Accepts the index when value compares at or below the item now at index and at or above
		/// the one before it. Example: for the list [1,3,5], inserting 4 at index 2 gives 4&lt;=5
		/// and 4&gt;=3, so the result is true.
		/// </summary>
		bool CheckIndexAccordingToCurrentSorting(int index, object value)
		{
			if (sortComparerFunc == null) return true;
			if (value == null) return false;
			var itemBefore = index - 1 >= 0 && index - 1 < InternalList.Count ? InternalList[index - 1] : null;
			var itemAfter = index >= 0 && index < InternalList.Count ? InternalList[index] : null;
			var isBigger = false;
			var isSmaller = false;
			isBigger = itemAfter != null ? sortComparerFunc(value, itemAfter) <= 0 : true;
			if (isBigger)
			{
				isSmaller = itemBefore != null ? sortComparerFunc(value, itemBefore) >= 0 : true;
			}
			return isSmaller && isBigger;
		}

		/// <summary>
		/// A null key, or an exception from the key function, maps to the NullValue sentinel, so
		/// Dictionary never sees a null key, which it would reject.
		/// </summary>
		object GetKeyByItem(object value)
		{
			try
			{
				var r = keyFunction(value);
				if (r == null) r = NullValue;
				return r;
			}
			catch (Exception)
			{
				return NullValue;
			}
		}

		public bool Contains(object value)
		{
			if (hashingDisabled)
				return InternalList.Contains(value);
			if (keyDictionaryIsDirty)
			{
				RefreshKeyDictionary();
				// After a rebuild, IndexOf decides membership, because the rebuild may itself have
				// turned hashing off.
				return IndexOf(value) > -1;
			}
			if (value == null)
			{
				return false;
			}
			var key = GetKeyByItem(value);
			return KeyDictionary.ContainsKey(key);
		}

		public int IndexOf(object value)
		{
			if (hashingDisabled)
				return InternalList.IndexOf(value);
			int r = -1;
			if (value == null)
			{
				return r;
			}
			var key = GetKeyByItem(value);
			if (key != null)
			{
				// The binary search result is only a hint. Reference equality is checked at that
				// position, and a linear IndexOf is used when it does not match.
				if (sortComparerFunc != null)
				{
					// We do not need key dictionary here, because the sorting
					// is done by sortComparisonFunc.
					if (InternalList.Count == 0) return -1;
					r = InternalList.BinarySearch(value, sortComparerFunc);
					if (r < 0)
					{
						r = InternalList.Count / 2;
					}
					if (InternalList[r] != value)
					{
						r = InternalList.IndexOf(value);
					}
				}
				else
				{
					if (keyDictionaryIsDirty)
					{
						RefreshKeyDictionary();
					}
					if (hashingDisabled)
						return InternalList.IndexOf(value);
					Tuple<object, int> tp;
					if (KeyDictionary.TryGetValue(key, out tp))
					{
						return tp.Item2;
					}
					return InternalList.IndexOf(value);
				}
			}
			return r;
		}

		/// <summary>
		/// Positions count only the items that received an entry. The first duplicate key turns
		/// hashing off and stops the rebuild, leaving a partial dictionary that the hashing checks
		/// then bypass.
		/// </summary>
		void RefreshKeyDictionary()
		{
			this.KeyDictionary.Clear();
			int i = 0;
			foreach (var value in InternalList)
			{
				var key = GetKeyByItem(value);
				if (!KeyDictionary.ContainsKey(key))
				{
					this.keyDictionary.Add(key, Tuple.Create(value, i));
					i++;
				}
				else
				{
					hashingDisabled = true;
					break;
				}
			}
			LastIndexPosition = i;
			keyDictionaryIsDirty = false;
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public void Remove(object value)
		{
			var index = IndexOf(value);
			RemoveAt(index);
		}

		/// <summary>
		/// An out-of-range index, such as the -1 that Remove passes for a missing item, is ignored.
		/// </summary>
		public void RemoveAt(int index)
		{
			if (index < 0 || index > InternalList.Count - 1)
			{
				return;
			}
			if (hashingDisabled)
			{
				InternalList.RemoveAt(index);
				return;
			}
			var value = InternalList[index];
			var key = GetKeyByItem(value);
			InternalList.RemoveAt(index);
			KeyDictionary.Remove(key);
			// Items after the removed one moved down by one, so their stored positions must be
			// rebuilt before they are used.
			keyDictionaryIsDirty = true;
		}

		public object this[int index]
		{
			get
			{
				return InternalList[index];
			}
			set
			{
				// Direct replacement is refused, since it could bypass both ordering and key
				// tracking.
				throw new InvalidOperationException("This operation could break the sorting of the collection!");
			}
		}

		public int Count
		{
			get
			{
				return InternalList.Count;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			Array.Copy(InternalList.ToArray(), 0, array, index, InternalList.Count);
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		object syncRoot;
		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				if (syncRoot == null) syncRoot = new object();
				return syncRoot;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return InternalList.GetEnumerator();
		}

		public void Clear()
		{
			InternalList.Clear();
			KeyDictionary.Clear();
			this.LastIndexPosition = 0;
		}

		/// <summary>
		/// This reads the dictionary directly, even when hashing is off or the dictionary is dirty,
		/// and it does not map null to NullValue.
		/// </summary>
		public bool ContainsKey(object key)
		{
			return KeyDictionary.ContainsKey(key);
		}

		public object GetItemByKey(object key)
		{
			if (key == null) key = NullValue;
			Tuple<object, int> tp = null;
			if (KeyDictionary.TryGetValue(key, out tp))
			{
				return tp.Item1;
			}
			return null;
		}

		private bool keyDictionaryIsDirty = false;
		bool hashingDisabled;
		readonly Func<object, object> keyFunction;
		Func<object, object, int> sortComparerFunc;
		/// <summary>
		/// Maps each key to the item that holds it and that item's list position at the time it was
		/// recorded.
		/// </summary>
		Dictionary<object, Tuple<object, int>> keyDictionary;
		List<object> internalList;

		Dictionary<object, Tuple<object, int>> KeyDictionary
		{
			get
			{
				if (this.keyDictionary == null) this.keyDictionary = new Dictionary<object, Tuple<object, int>>();
				return this.keyDictionary;
			}
		}

		List<object> InternalList
		{
			get
			{
				if (this.internalList == null) this.internalList = new List<object>();
				return this.internalList;
			}
		}

		/// <summary>
		/// The position that the next unsorted Add records for its new item.
		/// </summary>
		int LastIndexPosition { get; set; }

		/// <summary>
		/// True when the item's current key has no entry, for example because an edit changed it,
		/// or when the item now sits out of order next to its neighbours.
		/// </summary>
		internal bool NeedAdjustmentDueToEdit(object item)
		{
			if (item == null)
				return false;
			var key = GetKeyByItem(item);
			return
				!KeyDictionary.ContainsKey(key)
				|| (KeyDictionary.ContainsKey(key) && IsSortingOrderChanged(item));
		}

		private bool IsSortingOrderChanged(object item)
		{
			if (sortComparerFunc == null)
				return false;

			int itemIndex = InternalList.IndexOf(item);
			int prevSortCompareValue = 0;
			int nextSortCompareValue = 0;

			if (itemIndex - 1 >= 0)
				prevSortCompareValue = sortComparerFunc(InternalList[itemIndex - 1], item);
			if (itemIndex + 1 < InternalList.Count)
				nextSortCompareValue = sortComparerFunc(item, InternalList[itemIndex + 1]);

			// A positive result on either side means a neighbour is out of order. Example: in the
			// list [1,7,5], item 7 compares above 5, so the result is true.
			return prevSortCompareValue > 0 || nextSortCompareValue > 0;
		}

		public static object NullValue
		{
			get
			{
				return KeyedCollectionNullValue.Instance;
			}
		}

		/// <summary>
		/// A private singleton that stands for a null or failed key, so it can never equal any real
		/// key.
		/// </summary>
		sealed class KeyedCollectionNullValue
		{
			public static KeyedCollectionNullValue Instance { get; private set; }
			static KeyedCollectionNullValue()
			{
				KeyedCollectionNullValue.Instance = new KeyedCollectionNullValue();
			}
			public override string ToString()
			{
				return string.Empty;
			}
		}
	}
}
