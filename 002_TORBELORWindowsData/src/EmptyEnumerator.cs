/*
 * An enumerator over no items, shared through one lazily created instance, for callers that need
 * an IEnumerator but have nothing to enumerate.
 */
using System.Collections;

namespace TORBELOR.Windows.Data {
	/// <summary>
	/// Implements an empty <see cref="IEnumerator" />.
	/// </summary>
	internal class EmptyEnumerator : IEnumerator {
		/// <summary>
		/// Type excludes use of the constructor, hence making this class is a singleton.
		/// </summary>
		private EmptyEnumerator() { }

		private static IEnumerator instance;

		/// <summary>
		/// Gets the instance of the <see cref="EmptyEnumerator" />.
		/// </summary>
		/// <value>The instance as an <see cref="IEnumerator" />.</value>
		public static IEnumerator Instance {
			get {
				// The instance is made on first access and the same object is returned every time
				// afterwards.
				if (instance == null) {
					instance = new EmptyEnumerator();
				}

				return instance;
			}
		}

		/// <summary>
		/// Moves to the next element in the <see cref="EmptyEnumerator" />.
		/// </summary>
		/// <returns><c>true</c> if the enumerator moved to the next element, <c>false</c> otherwise.</returns>
		public bool MoveNext() {
			// There is never a next element, so a foreach over this enumerator runs its body zero
			// times.
			return false;
		}

		/// <summary>
		/// Resets the <see cref="EmptyEnumerator" /> to its starting position.
		/// </summary>
		public void Reset() { }

		/// <summary>
		/// Gets the current element in the <see cref="EmptyEnumerator" />.
		/// </summary>
		/// <value>Always throws an <see cref="System.InvalidOperationException" />.</value>
		public object Current {
			get {
				// Since MoveNext never succeeds, reading Current is always outside a valid
				// position.
				throw new System.InvalidOperationException();
			}
		}
	}
}
