/*
 * Stands for one item in a hierarchical view. It keeps only the parent's item, not the parent
 * view, and looks the parent up in the root view's ChildrenViewByItem table on every access. It
 * therefore follows whatever view the root currently maps to that item. Parents walks upward from
 * there, and Level is the length of that walk.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace TORBELOR.Windows.Data
{
    internal class SingleItemHierarchicalCollectionView : IHierarchicalChildCollectionView
    {
        private readonly HierarchicalCollectionView rootView;
        private readonly object item;
        private readonly object parentItem;

        /// <summary>
        /// A null parentView marks a top-level item: parentItem stays null, ParentView returns null
        /// and Level is 0.
        /// </summary>
        internal SingleItemHierarchicalCollectionView(HierarchicalChildCollectionView parentView, HierarchicalCollectionView rootView, object item)
        {
            if (parentView != null)
            {
                this.parentItem = parentView.Item;
            }

            this.rootView = rootView;
            this.item = item;
        }

        HierarchicalCollectionView IHierarchicalChildCollectionView.RootView
        { 
            get { return this.rootView; }
        }

        HierarchicalChildCollectionView IHierarchicalChildCollectionView.ParentView
        { 
            get
            {
                // ParentView is also null when the root no longer maps the parent item.
                if (this.parentItem != null && this.rootView.ChildrenViewByItem.ContainsKey(this.parentItem))
                {
                    return this.rootView.ChildrenViewByItem[this.parentItem] as HierarchicalChildCollectionView;
                }

                return null;
            }
        }

        object IHierarchicalChildCollectionView.Item
        { 
            get { return this.item; }
        }

        private int Level
        {
            // Recounted on each read by walking the ancestors. Example: a parent view P whose
            // ParentView is R, where R's ParentView is null, yields P then R, so Level is 2.
            get { return this.Parents.Count(); }
        }

        int IHierarchicalChildCollectionView.Level
        { 
            get { return this.Level; }
        }

        IEnumerable<HierarchicalChildCollectionView> IHierarchicalChildCollectionView.Parents
        { 
            get { return this.Parents; } 
        }

        internal IEnumerable<HierarchicalChildCollectionView> Parents
        {
            get
            {
                // This is a lazy iterator: nothing is looked up until enumeration, and the nearest
                // parent comes first.
                if (this.parentItem != null && this.rootView.ChildrenViewByItem.ContainsKey(this.parentItem))
                {
                    IHierarchicalChildCollectionView parent = this.rootView.ChildrenViewByItem[this.parentItem];

                    while (parent != null)
                    {
                        yield return parent as HierarchicalChildCollectionView;
                        parent = parent.ParentView;
                    }
                }
            }
        }
    }
}
