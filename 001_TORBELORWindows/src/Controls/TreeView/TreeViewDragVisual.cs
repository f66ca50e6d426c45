/*
 * Provides the control shown under the pointer during a tree drag.
 * TreeViewDragDropOptions.UpdateDragVisual writes its four dependency properties and its Content.
 * A theme template can therefore bind to the action text, the drop-possible flag, and the drop
 * target drawn with the target's own header template. The static constructor, ResetTheme and
 * OnInitialized all point the default style key at this type; the last two go through the theme
 * helpers so the look follows the current theme.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls.TreeView
{
  /// <summary>
  /// A visual used for the drag operation with the RadTreeView.
  /// </summary>
  public class TreeViewDragVisual : ContentControl
  {
    /// <summary>
    /// Backing dependency property for the <see cref="DropActionText"/> property.
    /// </summary>
    public static readonly DependencyProperty DropActionTextProperty = DependencyProperty.Register("DropActionText", typeof(string), typeof(TreeViewDragVisual), new PropertyMetadata(null));
    /// <summary>
    /// Backing dependency property for the <see cref="IsDropPossible"/> property.
    /// </summary>
    public static readonly DependencyProperty IsDropPossibleProperty = DependencyProperty.Register("IsDropPossible", typeof(bool), typeof(TreeViewDragVisual), new PropertyMetadata(false));
    /// <summary>
    /// Backing dependency property for the <see cref="DropTarget"/> property.
    /// </summary>
    public static readonly DependencyProperty DropTargetProperty = DependencyProperty.Register("DropTarget", typeof(object), typeof(TreeViewDragVisual), new PropertyMetadata(null));
    /// <summary>
    /// Backing dependency property for the <see cref="DropTargetTemplate"/> property.
    /// </summary>
    public static readonly DependencyProperty DropTargetTemplateProperty = DependencyProperty.Register("DropTargetTemplate", typeof(DataTemplate), typeof(TreeViewDragVisual), new PropertyMetadata(null));

    /// <summary>
    /// Gets or sets the optional additional drop action information text.
    /// </summary>
    public string DropActionText
    {
      get { return (string)this.GetValue(DropActionTextProperty); }
      set { this.SetValue(DropActionTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets whether the current drop operation is possible (i.e. the dragged items can be added to the current <see cref="DropTarget"/>)
    /// </summary>
    public bool IsDropPossible
    {
      // Defaults to false, so a fresh visual shows no drop as possible until UpdateDragVisual sets
      // it.
      get { return (bool)this.GetValue(IsDropPossibleProperty); }
      set { this.SetValue(IsDropPossibleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the drop target that will receive the drop operation.
    /// </summary>
    public object DropTarget
    {
      get { return this.GetValue(DropTargetProperty); }
      set { this.SetValue(DropTargetProperty, value); }
    }

    /// <summary>
    /// Gets or sets a DataTemplate that will be used to render the drop target in the visual.
    /// </summary>
    public DataTemplate DropTargetTemplate
    {
      get { return (DataTemplate)this.GetValue(DropTargetTemplateProperty); }
      set { this.SetValue(DropTargetTemplateProperty, value); }
    }

    static TreeViewDragVisual()
    {
      // Overriding the metadata once for the type makes WPF look up the default style keyed by
      // TreeViewDragVisual rather than by ContentControl.
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeViewDragVisual), new FrameworkPropertyMetadata(typeof(TreeViewDragVisual)));
    }

    /// <summary>
    /// Resets the style for the TreeViewDragVisual object, as defined by the theme's implicit style key.
    /// </summary>
    public void ResetTheme()
    {
      // The key is worked out again from whatever theme StyleManager reports for this instance
      // now, so calling this after a theme change picks up that theme's style.
      this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(TreeViewDragVisual));
    }

    /// <summary>
    /// Builds what is shown for the target. The data is the item's non-visual form. The template is
    /// the item's HeaderTemplate or, failing that, what its HeaderTemplateSelector picks for that
    /// data with the item as container. A null item, or an item with neither template nor selector,
    /// leaves the template null.
    /// </summary>
    internal void SetDropTargetRepresentation(RadTreeViewItem treeViewItem)
    {
      object value = null;
      DataTemplate template = null;

      if (treeViewItem != null)
      {
        value = TreeViewDragCue.GetNonVisualRepresentation(treeViewItem);
        template = treeViewItem.HeaderTemplate;
        if (template == null && treeViewItem.HeaderTemplateSelector != null)
          template = treeViewItem.HeaderTemplateSelector.SelectTemplate(value, treeViewItem);
      }

      // Both are always written, even as null, so a target from an earlier call never lingers.
      this.DropTarget = value;
      this.DropTargetTemplate = template;
    }

    /// <summary>
    /// Raises the Initialized Event
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data</param>
    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      StyleManager.SetDefaultStyleKey(this, typeof(TreeViewDragVisual));
    }
  }
}
