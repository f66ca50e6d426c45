/*
 * Picks a view for a source by testing its interfaces in a fixed order and returning the first
 * match, or null when none applies.
 */
using System.Collections;
using System.Linq;
using System.Windows.Data;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal static class CollectionViewFactory
    {
        /// <summary>
        /// Creates a <see cref="ICollectionView"/> for a given source collection.
        /// </summary>
        /// <param name="sourceCollection">The source collection of the view.</param>
        /// <returns>The created view.</returns>
        public static ICollectionView CreateView(IEnumerable sourceCollection)
        {
            // A source that already is a view is returned as it is, so the caller gets the same
            // view object and no wrapper.
            ICollectionView collectionView = sourceCollection as ICollectionView;
            if (collectionView != null)
            {
                return collectionView;
            }

            IBindingList bindingList = sourceCollection as IBindingList;
            if (bindingList != null)
            {
                return new BindingListCollectionView(bindingList);
            }

            // Tested after IBindingList, so a source that implements both gets a
            // BindingListCollectionView.
            IQueryable queryable = sourceCollection as IQueryable;
            if (queryable != null)
            {
                return new QueryableCollectionView(queryable);
            }

            // Also reached when the source is null, since each as-cast then yields null.
            return null;
        }
    }
}
