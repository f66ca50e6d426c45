using System.Collections;
using System.Windows;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines an interface for methods to be implemented by the host control.
    /// </summary>
    public interface ISelectorInteraction
    {
        /// <summary>
        /// Gets a value indicating whether the DataSource is IEnumerable or IList.
        /// </summary>
        bool IsDefaultCollectionView { get; }

        /// <summary>
        /// Returns the general dataSource.
        /// </summary>
        /// <returns>Returns the general dataSource.</returns>
        IEnumerable GetItems();

        /// <summary>
        /// Returns the item relative to the container.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>The data item.</returns>
        object GetDataItem(UIElement container);

        /// <summary>
        /// Gets value indicating whether the given item is selectable.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>True if succeded.</returns>
        bool IsItemSelectable(object item);

        /// <summary>
        /// Moves the current item in the collection view to the specified item.
        /// </summary>
        /// <param name="item">The item to change.</param>
        void MoveCurrentItemInCollectionView(object item);
    }
}
