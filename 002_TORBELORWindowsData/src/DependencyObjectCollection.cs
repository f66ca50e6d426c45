using System.Windows;

namespace TORBELOR.Windows.Data {
	/// <summary>
	/// A collection used to hold <see cref="DependencyObject" />s.
	/// </summary>
	/// <typeparam name="T">Type of <see cref="DependencyObject" /> contained in the <see cref="DependencyObjectCollection{T}" />.</typeparam>
	public class DependencyObjectCollection<T> : FreezableCollection<T>
		where T : DependencyObject {
		/// <summary>
		/// Initializes an instance of <see cref="DependencyObjectCollection{T}" />.
		/// </summary>
		public DependencyObjectCollection() { }
	}
}
