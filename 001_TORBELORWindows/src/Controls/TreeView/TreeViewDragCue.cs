/*
 * What a drag shows for a tree item: the data item a generated container stands for, or the header
 * of an item that is its own container (nothing when that header is an element, which cannot be
 * shown twice).
 */
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.TreeView
{
    internal static class TreeViewDragCue
    {
        internal static object GetNonVisualRepresentation(RadTreeViewItem treeViewItem)
        {
            object item = treeViewItem.Item;
            if (item != treeViewItem)
            {
                return item;
            }

            return treeViewItem.Header is Visual ? null : treeViewItem.Header;
        }
    }
}
