/*
 * Defines one attached Boolean setting that turns on improved Tab key movement in a tree, and it
 * is on by default. No change callback is registered, so changing the value runs nothing here. It
 * only has an effect where code reads it through GetEnhanceTabNavigation.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Runtime;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls.TreeView
{
  /// <summary>
  /// Backing settings for additional behaviors/improvements of the RadTreeView control
  /// </summary>
  public static class TreeViewAdvancedSettings
  {
    /// <summary>
    /// Denotes whether the tab navigation should be improved for the RadTreeView control
    /// </summary>
    public static readonly DependencyProperty EnhanceTabNavigationProperty =
        DependencyProperty.RegisterAttached("EnhanceTabNavigation", typeof(bool), typeof(TreeViewAdvancedSettings), new PropertyMetadata(true));

    /// <summary>
    /// Returns whether the Tab navigation is improved for the provided RadTreeView instance
    /// </summary>
    public static bool GetEnhanceTabNavigation(DependencyObject obj)
    {
      // Returns true for any object on which the value was never set, because the registered
      // default is true.
      return (bool)obj.GetValue(EnhanceTabNavigationProperty);
    }

    /// <summary>
    /// Sets whether to improve the tab navigation for the provided RadTreeView instance
    /// </summary>
    public static void SetEnhanceTabNavigation(DependencyObject obj, bool value)
    {
      obj.SetValue(EnhanceTabNavigationProperty, value);
    }
  }
}
