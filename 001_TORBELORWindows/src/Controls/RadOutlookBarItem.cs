/*
 * An item of a RadOutlookBar: a tab with a large Icon, shown with its header in the bar's active
 * list, and a SmallIcon, shown on its button in the minimized area. The bar sets its Location.
 * While the bar is minimized, the bar shows the selected item's MinimizedContent in place of its
 * Content.
 */
using System.Windows;
using System.Windows.Media;
using TORBELOR.Windows.Controls.OutlookBar;

namespace TORBELOR.Windows.Controls
{
    public class RadOutlookBarItem : RadTabItem, IOutlookBarItem
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(RadOutlookBarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty SmallIconProperty =
            DependencyProperty.Register("SmallIcon", typeof(ImageSource), typeof(RadOutlookBarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty MinimizedContentProperty =
            DependencyProperty.Register("MinimizedContent", typeof(object), typeof(RadOutlookBarItem), new PropertyMetadata(null, OnMinimizedContentChanged));

        private static readonly DependencyPropertyKey LocationPropertyKey =
            DependencyProperty.RegisterReadOnly("Location", typeof(OutlookBarItemPosition), typeof(RadOutlookBarItem), new PropertyMetadata(OutlookBarItemPosition.None));

        public static readonly DependencyProperty LocationProperty = LocationPropertyKey.DependencyProperty;

        static RadOutlookBarItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadOutlookBarItem), new FrameworkPropertyMetadata(typeof(RadOutlookBarItem)));
        }

        public ImageSource Icon
        {
            get { return (ImageSource)this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        public ImageSource SmallIcon
        {
            get { return (ImageSource)this.GetValue(SmallIconProperty); }
            set { this.SetValue(SmallIconProperty, value); }
        }

        public object MinimizedContent
        {
            get { return this.GetValue(MinimizedContentProperty); }
            set { this.SetValue(MinimizedContentProperty, value); }
        }

        /// <summary>
        /// Gets where the item stands: in the bar's active list or in its minimized area.
        /// </summary>
        public OutlookBarItemPosition Location
        {
            get { return (OutlookBarItemPosition)this.GetValue(LocationProperty); }
        }

        OutlookBarItemPosition IOutlookBarItem.Location
        {
            get { return this.Location; }
            set { this.SetValue(LocationPropertyKey, value); }
        }

        private static void OnMinimizedContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTabControl bar = ((RadOutlookBarItem)d).ParentTabControl;
            if (bar != null)
            {
                bar.UpdateContent();
            }
        }
    }
}
