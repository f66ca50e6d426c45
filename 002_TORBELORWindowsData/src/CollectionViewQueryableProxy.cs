/*
 * Exposes the items a collection view currently shows as an IQueryable by copying them into a
 * List<> and passing that list to QueryableFactory. The copy is built lazily, on first use of
 * Expression, Provider, ElementType or enumeration, and rebuilt on every CollectionChanged of the
 * view. The element type is cached in elementType, which a rebuild clears and then refills from
 * the new queryable. Dispose detaches the CollectionChanged handler and drops the view reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    internal class CollectionViewQueryableProxy : IQueryable, IDisposable
    {
        private ICollectionView sourceCollectionView;
        private IQueryable queryableView;
        private Type elementType;

        private bool disposed;

        public CollectionViewQueryableProxy(ICollectionView collectionView)
        {
            this.sourceCollectionView = collectionView;

            // The view's event holds a reference to this proxy, so Dispose must remove this
            // handler to let the two be separated.
            this.sourceCollectionView.CollectionChanged += this.OnSourceViewCollectionChanged;
        }

        public Type ElementType
        {
            get
            {
                // When nothing is cached, this reads the type from the queryable and so builds the
                // copy first if none exists.
                this.EnsureElementType();

                return this.elementType;
            }
        }

        public Expression Expression
        {
            get
            {
                return this.QueryableView.Expression;
            }
        }

        public IQueryProvider Provider
        {
            get
            {
                return this.QueryableView.Provider;
            }
        }

        public ICollectionView SourceCollectionView
        {
            get
            {
                return this.sourceCollectionView;
            }
        }

        private IQueryable QueryableView
        {
            get
            {
                // Built on first access only, and after that replaced by
                // OnSourceViewCollectionChanged.
                if (this.queryableView == null)
                {
                    this.CreateQueryableView();
                }

                return this.queryableView;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.QueryableView.GetEnumerator();
        }

        private IList CreateEmptySourceCollectionList()
        {
            if (this.elementType == null)
            {
                this.elementType = this.GetEmptySourceCollectionType();
            }

            return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(this.elementType));
        }

        private void CreateQueryableView()
        {
            IList sourceCollectionList = null;

            // Enumerating the view rather than its SourceCollection copies the items the view
            // shows, in the view's order.
            foreach (object item in this.sourceCollectionView)
            {
                if (item != CollectionView.NewItemPlaceholder)
                {
                    // The list is made only when the first real item appears, so an empty view
                    // falls through to CreateEmptySourceCollectionList.
                    if (sourceCollectionList == null)
                    {
                        Type elementType = null;
                        // The list is typed by the source collection's generic element type when
                        // one is found, or else holds object.
                        TORBELOR.Windows.Data.EnumerableExtensions.TryGetGenericElementType(this.sourceCollectionView.SourceCollection, out elementType);

                        if (elementType != null)
                        {
                            sourceCollectionList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                        }
                        else
                        {
                            sourceCollectionList = new List<object>();
                        }

                        // Cleared so EnsureElementType at the end reads the type from the new
                        // queryable instead of keeping the one from an earlier copy.
                        this.InvalidateElementType();

                        // Check if we need a special concrete.
                        if (item != null)
                        {
                            Type itemType = item.GetType();
                            // If the first item's runtime type passes IsElementTypeSpecial, the
                            // list is recreated with that type; only the first item decides this.
                            if (TORBELOR.Windows.Data.EnumerableExtensions.IsElementTypeSpecial(itemType))
                            {
                                sourceCollectionList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                            }
                        }
                    }

                    sourceCollectionList.Add(item);
                }
            }

            // With no items, the empty list uses the cached elementType if one is still set,
            // otherwise the source's generic element type or object.
            if (sourceCollectionList == null)
            {
                sourceCollectionList = this.CreateEmptySourceCollectionList();
            }

            this.queryableView = QueryableFactory.CreateQueryable(sourceCollectionList);

            this.EnsureElementType();
        }

        private void EnsureElementType()
        {
            if (this.elementType == null)
            {
                this.elementType = this.QueryableView.ElementType;
            }
        }

        private Type GetEmptySourceCollectionType()
        {
            Type sourceCollectionInnerType;
            if (EnumerableExtensions.TryGetGenericElementType(this.sourceCollectionView.SourceCollection, out sourceCollectionInnerType))
            {
                return sourceCollectionInnerType;
            }
            else
            {
                return typeof(object);
            }
        }

        private void InvalidateElementType()
        {
            this.elementType = null;
        }

        private void OnSourceViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change, whatever its action, rebuilds the whole copy; there is no incremental
            // update.
            this.CreateQueryableView();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CollectionViewQueryableProxy()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing, so Dispose may be called more than once.
            if (disposed)
            {
                return;
            }

            // The handler is removed only on an explicit Dispose; the finalizer path does not
            // touch the view.
            if (disposing)
            {
                if (this.sourceCollectionView != null)
                {
                    this.sourceCollectionView.CollectionChanged -= this.OnSourceViewCollectionChanged;
                }
            }

            this.sourceCollectionView = null;
            disposed = true;
        }
    }
}
