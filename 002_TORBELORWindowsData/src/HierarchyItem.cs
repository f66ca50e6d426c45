/*
 * Pairs an item with its children view, fetched from the root when the item is wrapped. The first
 * read of Children turns that view into child HierarchyItems and caches them for this wrapper's
 * lifetime.
 */
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal class HierarchyItem
    {
        private readonly object item;
        private readonly IHierarchicalChildCollectionView childView;
        private IEnumerable<HierarchyItem> children;

        public HierarchyItem(object item, HierarchicalCollectionViewBase view)
        {
            this.item = item;
            childView = view.RootView.GetChildrenView(item, view);
        }

        public object Item
        {
            get
            {
                return this.item;
            }
        }
        public IEnumerable<HierarchyItem> Children
        {
            get
            {
                if (this.children == null)
                {
                    if (this.childView != null)
                    {
                        // A leaf's view is not a HierarchicalChildCollectionView, so the cast
                        // yields null and CreateHierachyView returns no children.
                        this.children = HierarchicalCollectionViewBase.CreateHierachyView(this.childView as HierarchicalChildCollectionView);
                    }
                    else
                    {
                        this.children = Enumerable.Empty<HierarchyItem>();
                    }
                }
                return this.children;
            }
        }
    }
}
