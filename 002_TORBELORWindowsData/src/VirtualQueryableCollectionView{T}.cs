namespace TORBELOR.Windows.Data
{
    /// <summary>
	/// Wraps an IQueryable instance into an collection view that is capable of loading
	/// virtual data on demand.
	/// </summary>
	/// <typeparam name="T">The type of object within the collection view.</typeparam>
	public class VirtualQueryableCollectionView<T>
		: VirtualQueryableCollectionView
	{
		/// <summary>
		/// Initializes a new <see cref="VirtualQueryableCollectionView&lt;T&gt;"/>.
		/// </summary>
		public VirtualQueryableCollectionView()
		{
			SetElementType(typeof(T));
		}
	}
}
