/*
 * The children of one item of a hierarchical view, with their place in the tree.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
    internal interface IHierarchicalChildCollectionView
    {
        HierarchicalCollectionView RootView { get; }

        HierarchicalChildCollectionView ParentView { get; }

        object Item { get; }

        int Level { get; }

        IEnumerable<HierarchicalChildCollectionView> Parents { get; }
    }
}
