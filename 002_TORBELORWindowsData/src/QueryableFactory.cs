/*
 * Turns any non-null sequence into an IQueryable, cheapest case first: a source that is already
 * queryable comes back unchanged, a collection view is wrapped in a proxy, and any other sequence
 * is made generic and queried in memory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal static class QueryableFactory
    {
        internal static IQueryable CreateQueryable(IEnumerable source)
        {
            return CreateQueryable(source, (Type)null);
        }

        internal static IQueryable CreateQueryable(IEnumerable source, Type itemType)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // This is tested before the collection-view case, so a view that is itself queryable
            // is returned as is rather than proxied.
            IQueryable queryable = source as IQueryable;
            if (queryable != null)
            {
                return queryable;
            }

            // Check whether we are dealing with a CollectionView.
            ICollectionView collectionView = source as ICollectionView;
            if (collectionView != null)
            {
                return new CollectionViewQueryableProxy(collectionView);
            }

            if (itemType != null)
            {
                return source.AsGenericEnumerable(itemType).AsQueryable();
            }

            return source.AsGenericEnumerable().CastToFirstElementType().AsQueryable();
        }
    }
}
