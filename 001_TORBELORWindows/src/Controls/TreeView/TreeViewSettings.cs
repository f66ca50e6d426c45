/*
 * Holds an attached setting that picks which drag-and-drop execution mode a tree uses, with
 * TreeViewDragDropExecutionMode.Legacy as the default. The value can be stored on any
 * DependencyObject, but only a RadTreeView reacts to it. Each change runs the callback below,
 * which asks that tree to set up its drag-drop handling again, so switching modes at runtime takes
 * effect without recreating the tree.
 */
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls.TreeView
{
  /// <summary>
  /// Extensions for RadTreeView related to DragDrop functionality
  /// </summary>
  public static class TreeViewSettings
  {
    /// <summary>
    /// Backing dependency property for the DragDropExecutionMode attached property
    /// </summary>
    public static readonly DependencyProperty DragDropExecutionModeProperty
      = DependencyPropertyExtensions.RegisterAttached("DragDropExecutionMode", typeof(TreeViewDragDropExecutionMode), typeof(TreeViewSettings),
        new PropertyMetadata(TreeViewDragDropExecutionMode.Legacy, OnDragDropExecutionModePropertyChanged));

    /// <summary>
    /// Gets the drag drop execution mode that the TreeView should use to perform actions.
    /// </summary>
    /// <param name="obj">The dependency object.</param>
    /// <returns>The current execution mode</returns>
    public static TreeViewDragDropExecutionMode GetDragDropExecutionMode(DependencyObject obj)
    {
      return (TreeViewDragDropExecutionMode)obj.GetValue(DragDropExecutionModeProperty);
    }

    /// <summary>
    /// Sets the drag drop execution mode that the TreeView should use to perform actions.
    /// </summary>
    /// <param name="obj">The dependency object.</param>
    /// <param name="value">The new execution mode</param>
    public static void SetDragDropExecutionMode(DependencyObject obj, TreeViewDragDropExecutionMode value)
    {
      obj.SetValue(DragDropExecutionModeProperty, value);
    }

    /// <summary>
    /// WPF calls this only when the effective value actually changes. Setting Legacy on a tree that
    /// still has the default therefore does not trigger a new setup.
    /// </summary>
    static void OnDragDropExecutionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      RadTreeView tree = d as RadTreeView;
      if (tree == null)
        return;

      tree.SetupDragDrop();
    }
  }
}
