/*
 * Carries the state of one tree drag operation and turns it into what the drag visual shows.
 * Drag-drop code fills in the action, position, target and dragged items. UpdateDragVisual then
 * reads them to set the visual's text, drop target representation, content and drop-possible flag.
 * GetTreeViewForTarget resolves which tree would receive the drop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls.TreeView
{
  /// <summary>
  /// Drag drop options for the RadTreeView. Includes information about the drag and drop operation.
  /// </summary>
  public class TreeViewDragDropOptions
  {
    /// <summary>
    /// Access to the Key used for working with the <see cref="TreeViewDragDropOptions"/> instance in the DragDropState.Data dictionary.
    /// </summary>
    public static readonly string Key = "TreeViewDragDropOptions";

    /// <summary>
    /// The action that will be executed at the drop position.
    /// </summary>
    public DropAction DropAction { get; set; }
    /// <summary>
    /// The drop position over the <see cref="DropTargetItem"/>.
    /// </summary>
    public DropPosition DropPosition { get; set; }
    /// <summary>
    /// The current drag visual used for drag and drop operations.
    /// </summary>
    public object DragVisual { get; set; }
    /// <summary>
    /// The RadTreeViewItem that was the source of the drag operation.
    /// </summary>
    public RadTreeViewItem DragSourceItem { get; set; }
    /// <summary>
    /// The RadTreeViewItem that is the current drop target.
    /// </summary>
    public RadTreeViewItem DropTargetItem { get; set; }
    /// <summary>
    /// The current RadTreeView that is the drop target. This is equal to the TreeView containing the <see cref="DropTargetItem"/> if there is one. Otherwise it would be the tree as last drop target.
    /// </summary>
    public RadTreeView DropTargetTree { get; set; }

    /// <summary>
    /// A collection of all dragged items.
    /// </summary>
    public IEnumerable<object> DraggedItems { get; internal set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeViewDragDropOptions" /> class.
    /// </summary>
    public TreeViewDragDropOptions()
    {
      this.DropPosition = DropPosition.Undefined;
      // Starting with an empty list lets UpdateDragVisual call ToList on DraggedItems before
      // SetDraggedItems has ever run.
      this.DraggedItems = new List<object>();
    }

    /// <summary>
    /// Updates the collection of dragged items with the new value.
    /// </summary>
    public void SetDraggedItems(IEnumerable<object> draggedItems)
    {
      // Null becomes an empty sequence; anything else is copied with ToList, so later changes to
      // the caller's collection do not change the dragged items.
      this.DraggedItems = draggedItems == null ? Enumerable.Empty<object>() : draggedItems.ToList();
    }

    /// <summary>
    /// Updates the drag visual with the current drag drop information.
    /// </summary>
    public void UpdateDragVisual()
    {
      // Only a TreeViewDragVisual can be updated; a null or other kind of visual makes this method
      // return with nothing changed.
      var dragVisual = this.DragVisual as TreeViewDragVisual;

      if (dragVisual == null)
        return;

      var dropPossible = (this.DropAction != DropAction.None);
      var dropTargetTree = this.DropTargetTree;
      var overTree = (dropTargetTree != null && this.DropTargetItem == null);

      if (dropPossible)
      {
        // A set DropTargetTree with no DropTargetItem means the text and target refer to
        // that tree's last item. When that item is null, the text reads as dropping as the last
        // tree child and no target is shown.
        if (overTree)
        {
          // dragging over the end of a tree
          var item = RadTreeView.GetLastTreeViewItem(dropTargetTree);
          dragVisual.DropActionText = GetDropOverTreeText(item);
          dragVisual.SetDropTargetRepresentation(item);
        }
        else
        {
          dragVisual.DropActionText = GetDropOverItemText(this.DropTargetItem, this.DropPosition);
          dragVisual.SetDropTargetRepresentation(this.DropTargetItem);
        }
      }
      else
      {
        // Both are cleared so that a target from an earlier pass does not stay visible once no
        // drop is possible.
        dragVisual.DropActionText = null;
        dragVisual.SetDropTargetRepresentation(null);
      }

      // Content is rebuilt on every call from a fresh copy of the dragged items. DragSourceItem
      // must already be set, because its parent tree is read here.
      dragVisual.Content = RadTreeView.CreateDragVisualContent(this.DragSourceItem.ParentTreeView, this.DraggedItems.ToList());
      dragVisual.IsDropPossible = dropPossible;
    }

    /// <summary>
    /// Checks DropTargetTree first, then the tree that holds DropTargetItem, and returns null when
    /// neither is set.
    /// </summary>
    internal RadTreeView GetTreeViewForTarget()
    {
      var result = this.DropTargetTree;
      if (result != null)
        return result;

      if (this.DropTargetItem == null)
        return null;

      return this.DropTargetItem.ParentTreeView;
    }

    private static string GetDropOverTreeText(RadTreeViewItem treeViewItem)
    {
      if (treeViewItem == null)
        return "Drop as last tree child";

      return "Drop After ";
    }

    private static string GetDropOverItemText(RadTreeViewItem treeViewItem, DropPosition dropPosition)
    {
      if (treeViewItem == null)
        return null;

      // The position's enum name goes between the word Drop and a trailing space, so each position
      // yields its own label.
      return "Drop " + dropPosition.ToString() + " ";
    }
  }
}
