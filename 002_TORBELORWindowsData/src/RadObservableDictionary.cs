/*
 * Keeps key/value pairs in an inner Dictionary and raises PropertyChanged with a null property
 * name after each change made through the public Add, indexer setter, Remove and Clear. WPF
 * bindings read a null name as every property having changed. A call that changes nothing raises
 * nothing: clearing an empty dictionary, removing a missing key, or storing the same instance
 * again. Values must be reference types, so a missing key reads as null, and the indexer and Add
 * reject null keys and values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
	internal class RadObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyPropertyChanged
		where TValue : class
	{
		/// <summary>
		/// This is the sole storage, and the notifying members fire only after it has actually been
		/// changed.
		/// </summary>
		private Dictionary<TKey, TValue> nameValues = new Dictionary<TKey, TValue>();

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets the size of the collection.
		/// </summary>
		/// <value>The number of elements in the collection.</value>
		public int Count
		{
			get
			{
				return this.nameValues.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		/// <value><c>true</c> if this collection is read-only; otherwise, <c>false</c>.</value>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the collection of keys in the dictionary.
		/// </summary>
		/// <value>The keys.</value>
		public ICollection<TKey> Keys
		{
			// Returns the inner dictionary's live key view, so it reflects later changes.
			get
			{
				return this.nameValues.Keys;
			}
		}

		/// <summary>
		/// Gets the collection of values in the dictionary.
		/// </summary>
		/// <value>The values.</value>
		public ICollection<TValue> Values
		{
			get
			{
				return this.nameValues.Values;
			}
		}

		#region Accessor
		/// <summary>
		/// Gets or sets the specified key.
		/// </summary>
		public TValue this[TKey key]
		{
			// Unlike Dictionary, a missing key yields null, the default of the reference type
			// TValue, instead of throwing KeyNotFoundException.
			get
			{
				if (key == null)
				{
					throw new ArgumentNullException("key");
				}

				var value = default(TValue);
				this.nameValues.TryGetValue(key, out value);
				return value;
			}
			set
			{
				if (key == null)
				{
					throw new ArgumentNullException("key");
				}

				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// Fetches the current value so that an unchanged assignment can be skipped without
				// notifying.
				var oldValue = default(TValue);
				this.nameValues.TryGetValue(key, out oldValue);

				// Because TValue is constrained to class, != compares references. Storing the
				// instance already held under the key changes nothing and raises no event, while
				// an equal but distinct instance replaces it and notifies. Example: setting d[k] =
				// a twice raises PropertyChanged once.
				if (oldValue == null || oldValue != value)
				{
					this.nameValues[key] = value;
					this.FireDictionaryChanged();
				}
			}
		}
		#endregion

		#region Add methods
		/// <summary>
		/// Adds a specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		public void Add(TKey key, TValue value)
		{
			// A duplicate key makes Dictionary.Add throw ArgumentException before the
			// notification, so a failed add raises nothing.
			if (key == null || value == null)
			{
				throw new ArgumentNullException(key == null ? "key" : "value");
			}

			this.nameValues.Add(key, value);
			this.FireDictionaryChanged();
		}

		#endregion

		#region Clear method
		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			// The event is skipped when the dictionary is already empty, so clearing twice
			// notifies once.
			if (this.nameValues.Count > 0)
			{
				this.nameValues.Clear();
				this.FireDictionaryChanged();
			}
		}
		#endregion

		#region Contains methods
		/// <summary>
		/// Determines whether the dictionary contains the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the dictionary.</param>
		/// <returns>
		/// 	<c>true</c> if the dictionary contains an element with the specified key;
		/// otherwise, <c>false</c>.
		/// </returns>
		public bool ContainsKey(TKey key)
		{
			return this.nameValues.ContainsKey(key);
		}
		#endregion

		#region GetEnumerator method
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Dictionary's enumerator struct is boxed as the generic interface, so the as cast
			// always succeeds.
			return this.nameValues.GetEnumerator() as IEnumerator<KeyValuePair<TKey, TValue>>;
		}
		#endregion

		#region Remove methods
		/// <summary>
		/// Removes the element with the specified key from the dictionary.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		/// <returns><c>true</c> if the element is successfully remove; otherwise <c>false</c>.
		/// This method also returns <c>false</c> if key was not found in the original dictionary.</returns>
		public bool Remove(TKey key)
		{
			var result = this.nameValues.Remove(key);

			// Only a key that was actually present raises the event.
			if (result)
			{
				this.FireDictionaryChanged();
			}
			return result;
		}

		#endregion

		#region TryGetValue method
		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <param name="key">The key whose value to get.</param>
		/// <param name="value">When this method returns, the value associated with the specified key, if the
		/// key is found; otherwise, the default value for the type of the value parameter.
		/// This parameter is passed uninitialized.</param>
		/// <returns><c>true</c> if the the <see cref="T:System.Collections.Generic.Dictionary`2"></see>
		/// contains an element with the specified key; otherwise, <c>false</c>.</returns>
		public bool TryGetValue(TKey key, out TValue value)
		{
			// Null keys are rejected here explicitly, matching the indexer.
			if (key == null)
			{
				throw new System.ArgumentNullException("key");
			}

			return this.nameValues.TryGetValue(key, out value);
		}
		#endregion

		#region ICollection and IEnumerable methods
		/// <summary>
		/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="pair">
		/// The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		void System.Collections.Generic.ICollection<KeyValuePair<TKey, TValue>>.Add(
			KeyValuePair<TKey, TValue> pair)
		{
			this.Add(pair.Key, pair.Value);
		}

		/// <summary>
		/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
		/// </summary>
		/// <param name="pair">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// true if <paramref name="pair"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>;
		/// otherwise, false.
		/// </returns>
		bool System.Collections.Generic.ICollection<KeyValuePair<TKey, TValue>>.Contains(
			KeyValuePair<TKey, TValue> pair)
		{
			// This resolves to LINQ's Contains, which hands off to the dictionary's own pair
			// lookup: the key must be present and its value equal to the pair's value.
			return this.nameValues.Contains(pair);
		}

		/// <summary>
		/// Delegates to the dictionary's own CopyTo, which throws if the array is null, the index
		/// is negative, or too little room is left after the index.
		/// </summary>
		void System.Collections.Generic.ICollection<KeyValuePair<TKey, TValue>>.CopyTo(
			KeyValuePair<TKey, TValue>[] target, int startIndex)
		{
			((ICollection<KeyValuePair<TKey, TValue>>)this.nameValues).CopyTo(target, startIndex);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the
		/// <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="pair">The object to remove from the
		/// <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// <c>true</c> if item was successfully removed from the
		/// <see cref="T:System.Collections.Generic.ICollection`1"></see>;
		/// otherwise, <c>false</c>. This method also returns <c>false</c> if
		/// <paramref name="pair"/> is not found in the original
		/// <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		bool System.Collections.Generic.ICollection<KeyValuePair<TKey, TValue>>.Remove(
			KeyValuePair<TKey, TValue> pair)
		{
			// Removes only when the key is present and its stored value equals the pair's value.
			var result = ((ICollection<KeyValuePair<TKey, TValue>>)this.nameValues).Remove(pair);
			if (result)
			{
				this.FireDictionaryChanged();
			}
			return result;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.nameValues.GetEnumerator() as IEnumerator;
		}
		#endregion

		#region FireDictionaryChanged method
		/// <summary>
		/// Called only after a successful change; the null property name tells listeners to refresh
		/// everything rather than a single property.
		/// </summary>
		private void FireDictionaryChanged()
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(null));
			}
		}

		#endregion
	}
}
