/*
 * Decides whether an editable view's underlying collection has a fixed size, trying the most exact
 * answer first: a QueryableCollectionView's own flag, then the IsFixedSize of the source obtained
 * as a list, and lastly the view's CanAddNew.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Data {
	/// <summary>
	/// Utility methods used to determine whether the collection underlying an <see cref="IEditableCollectionView" /> is fixed size.
	/// </summary>
	internal static class EditableCollectionViewExtensions {
		/// <summary>
		/// Determines whether the collection underlying the <see cref="ICollectionView" /> has a fixed size.
		/// </summary>
		/// <returns><c>true</c>, if the collection underlying the <see cref="IEditableCollectionView" /> is fixed size, <c>false</c> otherwise.</returns>
		/// <param name="editableCollectionView"><see cref="IEditableCollectionView" /> to check.</param>
		public static bool IsSourceCollectionFixedSize(this IEditableCollectionView editableCollectionView) {
			var queryableCollectionView = editableCollectionView as QueryableCollectionView;
			if (queryableCollectionView != null) {
				return queryableCollectionView.IsSourceCollectionFixedSize;
			}

			// This branch is reached only by views that aren't QueryableCollectionViews, and only
			// while a list can be obtained from their source.
			var collectionView = editableCollectionView as ICollectionView;
			if (collectionView != null) {
				var sourceAsList = collectionView.GetSourceList();
				if (sourceAsList != null) {
					return sourceAsList.IsFixedSize;
				}
			}

			// Without a list to ask, a view that can't add new items is treated as fixed size. For
			// example, CanAddNew false gives true.
			return !editableCollectionView.CanAddNew;
		}
	}
}
