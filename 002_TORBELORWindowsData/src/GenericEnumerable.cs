/*
 * Wraps an untyped sequence so it can be enumerated as a typed one, casting each item to T as it
 * is read. Nothing is copied or checked up front: every enumeration goes back to the source.
 */
using System.Collections;
using System.Collections.Generic;

namespace TORBELOR.Windows.Data {
	/// <summary>
	/// Allows an <see cref="IEnumerator{T}" /> to be built from a non-generic <see cref="IEnumerable" />.
	/// </summary>
	/// <remarks>Based on https://msdn.microsoft.com/en-us/library/system.collections.ienumerator.aspx.</remarks>
	/// <typeparam name="T">Type of element in the <see cref="GenericEnumerable{T}" />.</typeparam>
	public class GenericEnumerable<T> : IEnumerable<T> {
		private readonly IEnumerable source;

		/// <summary>
		/// Initializes an instance of <see cref="GenericEnumerable{T}" />.
		/// </summary>
		/// <param name="source">The <see cref="IEnumerable" /> to turn into an <see cref="IEnumerator{T}" />.</param>
		public GenericEnumerable(IEnumerable source) {
			// The source is only stored here, so a wrong or null source shows up when enumeration
			// starts, not when the wrapper is made.
			this.source = source;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator" /> object that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator() {
			// The untyped path hands back the source's own enumerator, with no casting.
			return source.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A <see cref="IEnumerator{T}" /> that can be used to iterate through the collection.</returns>
		IEnumerator<T> IEnumerable<T>.GetEnumerator() {
			foreach (var item in source) {
				// The cast runs item by item, so an item that isn't a T throws only when
				// enumeration reaches it, after the earlier items have already been yielded.
				yield return (T)item;
			}
		}
	}
}
