/*
 * A legend control that gives each of its items a visual state name based on pointer hover. When
 * Items is assigned, the legend moves its collection-change and item-change subscriptions from the
 * old collection to the new one. A change to the collection, or a change to an item's IsHovered,
 * then runs UpdateItemsVisualStates. That method sets every item's VisualState to Highlighted,
 * Faded or Normal according to HoverMode. The template is located through the default style key
 * set in the static constructor.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.Legend;

namespace TORBELOR.Windows.Controls
{
    [TORBELORToolboxCategory("Visualization")]
    public class RadLegend : Control
    {
        public static readonly DependencyProperty ItemsPanelProperty =
            DependencyProperty.Register("ItemsPanel", typeof(ItemsPanelTemplate), typeof(RadLegend), new PropertyMetadata());

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(RadLegend), new PropertyMetadata());

        /// <summary>
        /// Only this property has a change callback, because the legend must subscribe to the
        /// events of whichever collection it holds.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(LegendItemCollection), typeof(RadLegend), new PropertyMetadata(ItemsChanged));

        public static readonly DependencyProperty DefaultMarkerGeometryProperty =
            DependencyProperty.Register("DefaultMarkerGeometry", typeof(Geometry), typeof(RadLegend), new PropertyMetadata());

        /// <summary>
        /// No default value is supplied, so HoverMode starts at the enum's default value.
        /// </summary>
        public static readonly DependencyProperty HoverModeProperty =
            DependencyProperty.Register("HoverMode", typeof(LegendHoverMode), typeof(RadLegend), new PropertyMetadata());

        /// <summary>
        /// Points the default style key at this type, so a theme style keyed to RadLegend supplies
        /// the template.
        /// </summary>
        static RadLegend()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadLegend), new FrameworkPropertyMetadata(typeof(RadLegend)));
        }

        [Description("Represents the items panel that will be used for the legend presenter to display data.")]
        public ItemsPanelTemplate ItemsPanel
        {
            get { return (ItemsPanelTemplate)this.GetValue(ItemsPanelProperty); }
            set { this.SetValue(ItemsPanelProperty, value); }
        }

        [Description("Gets or sets the DataTemplate used to display each legend item.")]
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)this.GetValue(ItemTemplateProperty); }
            set { this.SetValue(ItemTemplateProperty, value); }
        }

        [Description("Gets or sets the legend items that will be displayed.")]
        public LegendItemCollection Items
        {
            get { return (LegendItemCollection)this.GetValue(ItemsProperty); }
            set { this.SetValue(ItemsProperty, value); }
        }

        [Description("Gets or sets the default Geometry for the markers.")]
        public Geometry DefaultMarkerGeometry
        {
            get { return (Geometry)this.GetValue(DefaultMarkerGeometryProperty); }
            set { this.SetValue(DefaultMarkerGeometryProperty, value); }
        }

        [Description("Gets or sets the hover mode.")]
        public LegendHoverMode HoverMode
        {
            get { return (LegendHoverMode)this.GetValue(HoverModeProperty); }
            set { this.SetValue(HoverModeProperty, value); }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadLegendAutomationPeer(this);
        }

        /// <summary>
        /// The first pass with Size.Empty is discarded; the desired size returned comes only from
        /// the second pass against the real available size.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            base.MeasureOverride(Size.Empty);
            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// Either argument becomes null when Items is cleared or was unset, and OnItemsChanged
        /// skips that side.
        /// </summary>
        private static void ItemsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ((RadLegend)target).OnItemsChanged(args.OldValue as LegendItemCollection, args.NewValue as LegendItemCollection);
        }

        /// <summary>
        /// Example with items A, B, C and B hovered: HighlightItem gives B Highlighted and A, C
        /// Normal, while FadeOtherItems gives A, C Faded and B Normal. With nothing hovered, every
        /// item is Normal in both modes.
        /// </summary>
        private static string GetVisualStateName(LegendItem item, bool isAtLeastOneItemHovered, LegendHoverMode hoverMode)
        {
            if (hoverMode == LegendHoverMode.HighlightItem && item.IsHovered && isAtLeastOneItemHovered)
            {
                return "Highlighted";
            }

            if (hoverMode == LegendHoverMode.FadeOtherItems && !item.IsHovered && isAtLeastOneItemHovered)
            {
                return "Faded";
            }

            return "Normal";
        }

        /// <summary>
        /// Unsubscribing from the old collection stops a replaced collection from updating this
        /// legend and from keeping it referenced through the handlers.
        /// </summary>
        private void OnItemsChanged(LegendItemCollection oldItems, LegendItemCollection newItems)
        {
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= this.Items_CollectionChanged;
                oldItems.ItemChanged -= this.Items_ItemChanged;
            }

            if (newItems != null)
            {
                newItems.CollectionChanged += this.Items_CollectionChanged;
                newItems.ItemChanged += this.Items_ItemChanged;
            }
        }

        /// <summary>
        /// Changes to other item properties are ignored because they cannot change any item's
        /// visual state.
        /// </summary>
        private void Items_ItemChanged(object sender, LegendItemChangedEventArgs e)
        {
            if (e.PropertyName == "IsHovered")
            {
                this.UpdateItemsVisualStates();
            }
        }

        /// <summary>
        /// Any add, remove or reset recomputes every item, so newly added items get a state at
        /// once.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateItemsVisualStates();
        }

        private void UpdateItemsVisualStates()
        {
            // Computed once before the loop so every item is judged against the same answer; Items
            // is non-null here because handlers are attached only to a non-null assigned
            // collection.
            bool isAtLeastOneItemHovered = this.Items.Any(legendItem => legendItem.IsHovered);
            LegendHoverMode hoverMode = this.HoverMode;
            foreach (LegendItem item in this.Items)
            {
                // Each item is overwritten, including with Normal, so states left over from an
                // earlier hover are cleared.
                item.VisualState = GetVisualStateName(item, isAtLeastOneItemHovered, hoverMode);
            }
        }
    }
}
