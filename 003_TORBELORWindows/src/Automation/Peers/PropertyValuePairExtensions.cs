/*
 * Builds flat lists of property name and value pairs that describe WPF elements for automation,
 * and serializes such lists. The List methods form a chain that mirrors the WPF class hierarchy:
 * each one first calls the method for its base type and then appends the properties its own type
 * adds, so base properties always come first. A null element gives an empty list at every level,
 * because the FrameworkElement method returns an empty list and every caller hands that list back
 * unchanged when its own argument is null. Values are added as the raw property objects, nulls
 * included.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Provides extensions used for working with property-value pairs that represent TORBELOR types.
    /// </summary>
    internal static class PropertyValuePairExtensions
    {
        /// <summary>
        /// Shorthand so the List methods can add a name and value without building the pair at each
        /// call.
        /// </summary>
        internal static void Add(this IList<PropertyValuePair> list, string propertyName, object propertyValue)
        {
            list.Add(new PropertyValuePair(propertyName, propertyValue));
        }

        /// <summary>
        /// A null sequence is serialized as an empty one, so callers need not check for null before
        /// serializing.
        /// </summary>
        internal static string Serialize(this IEnumerable<PropertyValuePair> enumerable)
        {
            return AutomationXmlSerializer.Serialize(enumerable ?? Enumerable.Empty<PropertyValuePair>());
        }

        internal static List<PropertyValuePair> ListFrameworkElementProperties(this FrameworkElement element)
        {
            // Adds eighteen properties common to all framework elements; the derived lists below
            // extend this count.
            var list = new List<PropertyValuePair>();
            if (element == null)
            { return list; }

            list.Add("ActualHeight", element.ActualHeight);
            list.Add("ActualWidth", element.ActualWidth);
            list.Add("DataContext", element.DataContext);
            list.Add("FlowDirection", element.FlowDirection);
            list.Add("Focusable", element.Focusable);
            list.Add("HorizontalAlignment", element.HorizontalAlignment);
            list.Add("IsFocused", element.IsFocused);
            list.Add("IsVisible", element.IsVisible);
            list.Add("Language", element.Language);
            list.Add("Margin", element.Margin);
            list.Add("MaxHeight", element.MaxHeight);
            list.Add("MaxWidth", element.MaxWidth);
            list.Add("MinHeight", element.MinHeight);
            list.Add("MinWidth", element.MinWidth);
            list.Add("Opacity", element.Opacity);
            list.Add("Tag", element.Tag);
            list.Add("VerticalAlignment", element.VerticalAlignment);
            list.Add("Visibility", element.Visibility);

            return list;
        }

        internal static List<PropertyValuePair> ListControlProperties(this Control control)
        {
            // Adds 13 control properties to the 18 element ones, giving 31 entries for a non-null
            // control. The null check can follow the base call because the base already handles
            // null by returning an empty list.
            var list = ListFrameworkElementProperties(control);
            if (control == null)
            { return list; }

            list.Add("Background", control.Background);
            list.Add("BorderBrush", control.BorderBrush);
            list.Add("BorderThickness", control.BorderThickness);
            list.Add("FontFamily", control.FontFamily);
            list.Add("FontSize", control.FontSize);
            list.Add("FontStyle", control.FontStyle);
            list.Add("FontWeight", control.FontWeight);
            list.Add("Foreground", control.Foreground);
            list.Add("HorizontalContentAlignment", control.HorizontalContentAlignment);
            list.Add("IsTabStop", control.IsTabStop);
            list.Add("Padding", control.Padding);
            list.Add("TabIndex", control.TabIndex);
            list.Add("VerticalContentAlignment", control.VerticalContentAlignment);

            return list;
        }

        internal static List<PropertyValuePair> ListItemsControlProperties(this ItemsControl itemsControl)
        {
            // Builds on the control list: 31 plus 6 items properties gives 37 entries.
            var list = ListControlProperties(itemsControl);
            if (itemsControl == null)
            { return list; }

            list.Add("DisplayMemberPath", itemsControl.DisplayMemberPath);
            list.Add("ItemContainerStyle", itemsControl.ItemContainerStyle);
            list.Add("ItemContainerStyleSelector", itemsControl.ItemContainerStyleSelector);
            list.Add("ItemsPanel", itemsControl.ItemsPanel);
            list.Add("ItemsSource", itemsControl.ItemsSource);
            list.Add("ItemStringFormat", itemsControl.ItemStringFormat);

            return list;
        }

        internal static List<PropertyValuePair> ListSelectorProperties(this Selector selector)
        {
            // Selector adds 4 selection properties on top of the items list, for 41 entries in
            // all.
            var list = ListItemsControlProperties(selector);
            if (selector == null)
            { return list; }

            list.Add("SelectedIndex", selector.SelectedIndex);
            list.Add("SelectedItem", selector.SelectedItem);
            list.Add("SelectedValue", selector.SelectedValue);
            list.Add("SelectedValuePath", selector.SelectedValuePath);

            return list;
        }

        internal static List<PropertyValuePair> ListContentControlProperties(this ContentControl contentControl)
        {
            // Content controls take the control list, not the items one: 31 plus 2 gives 33.
            var list = ListControlProperties(contentControl);
            if (contentControl == null)
            { return list; }

            list.Add("Content", contentControl.Content);
            list.Add("ContentStringFormat", contentControl.ContentStringFormat);

            return list;
        }

        internal static List<PropertyValuePair> ListHeaderedContentControlProperties(this HeaderedContentControl headeredContentControl)
        {
            // Headered content controls add Header and HeaderStringFormat to the 33 content
            // entries, giving 35.
            var list = ListContentControlProperties(headeredContentControl);
            if (headeredContentControl == null)
            { return list; }

            list.Add("Header", headeredContentControl.Header);
            list.Add("HeaderStringFormat", headeredContentControl.HeaderStringFormat);

            return list;
        }

        internal static List<PropertyValuePair> ListListBoxItemProperties(this ListBoxItem listBoxItem)
        {
            // List box items build on the content list and add only IsSelected, for 34 entries.
            var list = ListContentControlProperties(listBoxItem);
            if (listBoxItem == null)
            { return list; }

            list.Add("IsSelected", listBoxItem.IsSelected);

            return list;
        }

        internal static List<PropertyValuePair> ListHeaderedItemsControlProperties(this HeaderedItemsControl headeredItemsControl)
        {
            // Uses the same two header names as the headered content list, but appends them to the
            // 37 items entries for 39. No list repeats a name, because each header pair sits on
            // its own branch of the chain.
            var list = ListItemsControlProperties(headeredItemsControl);
            if (headeredItemsControl == null)
            { return list; }

            list.Add("Header", headeredItemsControl.Header);
            list.Add("HeaderStringFormat", headeredItemsControl.HeaderStringFormat);

            return list;
        }
    }
}
