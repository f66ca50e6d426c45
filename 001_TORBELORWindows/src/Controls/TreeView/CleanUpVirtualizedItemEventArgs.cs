/*
 * Event data for a routed event raised while a recycled item container is being cleaned up. It
 * hands handlers the container and its data item, both fixed at construction. A handler can set
 * the writable Cancel flag to ask that the cleanup be skipped.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.TreeView
{
  /// <summary>
  /// Provides arguments for the CleanUpVirtualizedItem event.
  /// </summary>
  public class CleanUpVirtualizedItemEventArgs : RoutedEventArgs
  {
    private bool cancel;
    private UIElement targetElement;
    private object elementValue;

    /// <summary>
    /// Gets or sets whether the container should be cleaned-up.
    /// </summary>
    public bool Cancel
    {
      get
      {
        return this.cancel;
      }
      set
      {
        this.cancel = value;
      }
    }

    /// <summary>
    /// Returns the target container that is being cleaned-up.
    /// </summary>
    public UIElement UIElement
    {
      get
      {
        return this.targetElement;
      }
    }

    /// <summary>
    /// Retrieves the data content of the container.
    /// </summary>
    public object Value
    {
      get
      {
        return this.elementValue;
      }
    }

    /// <summary>
    /// Internal, so only this assembly creates it. The base call ties these arguments to
    /// TreeViewPanel.CleanUpVirtualizedItemEvent, and Cancel starts false, so cleanup goes ahead
    /// unless a handler sets it.
    /// </summary>
    internal CleanUpVirtualizedItemEventArgs(object value, UIElement element)
      : base(TreeViewPanel.CleanUpVirtualizedItemEvent)
    {
      this.elementValue = value;
      this.targetElement = element;
    }
  }
}
