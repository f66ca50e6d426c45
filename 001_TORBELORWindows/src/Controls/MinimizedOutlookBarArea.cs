/*
 * The strip of a RadOutlookBar that holds the items outside its active list, each as a small
 * button with its SmallIcon (or its header) and its header as tool tip. A click selects the item;
 * the button of the selected item is checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    public class MinimizedOutlookBarArea : ItemsControl
    {
        private List<RadOutlookBarItem> shownItems = new List<RadOutlookBarItem>();

        static MinimizedOutlookBarArea()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MinimizedOutlookBarArea), new FrameworkPropertyMetadata(typeof(MinimizedOutlookBarArea)));
        }

        internal void SetItems(List<RadOutlookBarItem> items)
        {
            if (items.SequenceEqual(this.shownItems))
            {
                return;
            }

            this.shownItems = items;
            this.Items.Clear();
            foreach (RadOutlookBarItem item in items)
            {
                // An element can't stand in two places, so a header that is one is not repeated here.
                object header = item.Header is Visual ? null : item.Header;
                ToggleButton button = new ToggleButton { ToolTip = header };
                if (item.SmallIcon != null)
                {
                    Image image = new Image();
                    image.SetBinding(Image.SourceProperty, new Binding("SmallIcon") { Source = item });
                    button.Content = image;
                }
                else
                {
                    button.Content = header;
                }

                button.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { Source = item, Mode = BindingMode.OneWay });
                button.Click += (s, e) =>
                {
                    item.SetCurrentValue(RadTabItem.IsSelectedProperty, true);
                    // A click on the selected item's button would uncheck it.
                    button.SetCurrentValue(ToggleButton.IsCheckedProperty, true);
                };
                this.Items.Add(button);
            }
        }
    }
}
