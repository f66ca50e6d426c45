/*
 * An outlook-style navigation bar on top of the tab control: a title with the selected item's
 * header, the selected content, a horizontal splitter, the active list of items (large icon and
 * header) and the minimized area, where the other items sit as small buttons. The active list
 * holds the first ActiveItemsMaxCount items (all with a negative count), as many of them as leave
 * the content MinContentHeight. Dragging the splitter up by an item's height moves one more item
 * into the active list, down moves one out. The vertical resizer, on the edge VerticalResizerAlignment
 * names, resizes the bar; narrower than MinimizedWidthThreshold it minimizes to MinimizedWidth,
 * and dragged wider again it comes back. While minimized (IsMinimized, also toggled by the
 * minimize button) the content area shows the selected item's MinimizedContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.OutlookBar;

namespace TORBELOR.Windows.Controls
{
    public class RadOutlookBar : RadTabControl
    {
        private static readonly DependencyPropertyKey ActiveItemsCountPropertyKey =
            DependencyProperty.RegisterReadOnly("ActiveItemsCount", typeof(int), typeof(RadOutlookBar), new PropertyMetadata(0));

        public static readonly DependencyProperty ActiveItemsCountProperty = ActiveItemsCountPropertyKey.DependencyProperty;

        public static readonly DependencyProperty ActiveItemsMaxCountProperty =
            DependencyProperty.Register("ActiveItemsMaxCount", typeof(int), typeof(RadOutlookBar), new PropertyMetadata(-1, OnItemsLayoutChanged));

        public static readonly DependencyProperty HeaderVisibilityProperty =
            DependencyProperty.Register("HeaderVisibility", typeof(Visibility), typeof(RadOutlookBar), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsMinimizedProperty =
            DependencyProperty.Register("IsMinimized", typeof(bool), typeof(RadOutlookBar), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsMinimizedChanged));

        public static readonly DependencyProperty IsVerticalResizerVisibleProperty =
            DependencyProperty.Register("IsVerticalResizerVisible", typeof(bool), typeof(RadOutlookBar), new PropertyMetadata(true));

        public static readonly DependencyProperty MinContentHeightProperty =
            DependencyProperty.Register("MinContentHeight", typeof(double), typeof(RadOutlookBar), new PropertyMetadata(30d, OnItemsLayoutChanged));

        public static readonly DependencyProperty MinimizedAreaMinHeightProperty =
            DependencyProperty.Register("MinimizedAreaMinHeight", typeof(double), typeof(RadOutlookBar), new PropertyMetadata(32d));

        public static readonly DependencyProperty MinimizedAreaVisibilityProperty =
            DependencyProperty.Register("MinimizedAreaVisibility", typeof(Visibility), typeof(RadOutlookBar), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty MinimizedButtonContentProperty =
            DependencyProperty.Register("MinimizedButtonContent", typeof(object), typeof(RadOutlookBar), new PropertyMetadata(null));

        public static readonly DependencyProperty MinimizedWidthProperty =
            DependencyProperty.Register("MinimizedWidth", typeof(double), typeof(RadOutlookBar), new PropertyMetadata(40d, OnMinimizedWidthChanged));

        public static readonly DependencyProperty MinimizedWidthThresholdProperty =
            DependencyProperty.Register("MinimizedWidthThreshold", typeof(double), typeof(RadOutlookBar), new PropertyMetadata(100d));

        public static readonly DependencyProperty VerticalResizerAlignmentProperty =
            DependencyProperty.Register("VerticalResizerAlignment", typeof(ResizerAlignment), typeof(RadOutlookBar), new PropertyMetadata(ResizerAlignment.Right, OnVerticalResizerAlignmentChanged));

        // The width to come back to when the bar is no longer minimized (NaN: sized by its parent).
        private double restoredWidth = double.NaN;

        // The height of an item in the active list, once one has been laid out.
        private double itemHeight;

        static RadOutlookBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadOutlookBar), new FrameworkPropertyMetadata(typeof(RadOutlookBar)));
            DropDownDisplayModeProperty.OverrideMetadata(typeof(RadOutlookBar), new PropertyMetadata(TabControlDropDownDisplayMode.Visible));
        }

        public RadOutlookBar()
        {
            this.ItemContainerGenerator.StatusChanged += (s, e) => this.UpdateItemsPositions();
        }

        public int ActiveItemsCount
        {
            get { return (int)this.GetValue(ActiveItemsCountProperty); }
        }

        /// <summary>
        /// Gets or sets how many items the active list holds at most; a negative count sets no limit.
        /// </summary>
        public int ActiveItemsMaxCount
        {
            get { return (int)this.GetValue(ActiveItemsMaxCountProperty); }
            set { this.SetValue(ActiveItemsMaxCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the title, which shows the selected item's header.
        /// </summary>
        public Visibility HeaderVisibility
        {
            get { return (Visibility)this.GetValue(HeaderVisibilityProperty); }
            set { this.SetValue(HeaderVisibilityProperty, value); }
        }

        public bool IsMinimized
        {
            get { return (bool)this.GetValue(IsMinimizedProperty); }
            set { this.SetValue(IsMinimizedProperty, value); }
        }

        public bool IsVerticalResizerVisible
        {
            get { return (bool)this.GetValue(IsVerticalResizerVisibleProperty); }
            set { this.SetValue(IsVerticalResizerVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height the content keeps: items leave the active list rather than shorten it more.
        /// </summary>
        public double MinContentHeight
        {
            get { return (double)this.GetValue(MinContentHeightProperty); }
            set { this.SetValue(MinContentHeightProperty, value); }
        }

        public double MinimizedAreaMinHeight
        {
            get { return (double)this.GetValue(MinimizedAreaMinHeightProperty); }
            set { this.SetValue(MinimizedAreaMinHeightProperty, value); }
        }

        public Visibility MinimizedAreaVisibility
        {
            get { return (Visibility)this.GetValue(MinimizedAreaVisibilityProperty); }
            set { this.SetValue(MinimizedAreaVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets what the minimized bar shows, turned a quarter, below its minimize button.
        /// </summary>
        public object MinimizedButtonContent
        {
            get { return this.GetValue(MinimizedButtonContentProperty); }
            set { this.SetValue(MinimizedButtonContentProperty, value); }
        }

        public double MinimizedWidth
        {
            get { return (double)this.GetValue(MinimizedWidthProperty); }
            set { this.SetValue(MinimizedWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width below which resizing the bar minimizes it.
        /// </summary>
        public double MinimizedWidthThreshold
        {
            get { return (double)this.GetValue(MinimizedWidthThresholdProperty); }
            set { this.SetValue(MinimizedWidthThresholdProperty, value); }
        }

        public ResizerAlignment VerticalResizerAlignment
        {
            get { return (ResizerAlignment)this.GetValue(VerticalResizerAlignmentProperty); }
            set { this.SetValue(VerticalResizerAlignmentProperty, value); }
        }

        public Thumb HorizontalSplitter { get; private set; }

        public Thumb VerticalResizer { get; private set; }

        public RadToggleButton MinimizeButton { get; private set; }

        public MinimizedOutlookBarArea MinimizedArea { get; private set; }

        public ContentControl TitleElement { get; private set; }

        public override void OnApplyTemplate()
        {
            if (this.HorizontalSplitter != null)
            {
                this.HorizontalSplitter.DragDelta -= this.OnHorizontalSplitterDragDelta;
            }

            if (this.VerticalResizer != null)
            {
                this.VerticalResizer.DragDelta -= this.OnVerticalResizerDragDelta;
            }

            this.TitleElement = this.GetTemplateChild("PART_TitleElement") as ContentControl;
            this.MinimizeButton = this.GetTemplateChild("PART_MinimizeButton") as RadToggleButton;
            this.HorizontalSplitter = this.GetTemplateChild("PART_HorizontalSplitter") as Thumb;
            this.VerticalResizer = this.GetTemplateChild("PART_VerticalResizer") as Thumb;
            this.MinimizedArea = this.GetTemplateChild("PART_MinimizedArea") as MinimizedOutlookBarArea;
            base.OnApplyTemplate();
            if (this.HorizontalSplitter != null)
            {
                this.HorizontalSplitter.DragDelta += this.OnHorizontalSplitterDragDelta;
            }

            if (this.VerticalResizer != null)
            {
                this.VerticalResizer.DragDelta += this.OnVerticalResizerDragDelta;
            }

            this.UpdateVerticalResizerAlignment();
            this.UpdateItemsPositions();
        }

        internal override object GetTabContent(RadTabItem tab)
        {
            RadOutlookBarItem item = tab as RadOutlookBarItem;
            return this.IsMinimized && item != null ? item.MinimizedContent : base.GetTabContent(tab);
        }

        /// <summary>
        /// Shows the selected content, and the selected item's header as the title.
        /// </summary>
        internal override void UpdateContent()
        {
            base.UpdateContent();
            if (this.TitleElement == null)
            {
                return;
            }

            HeaderedContentControl selected = this.SelectedIndex < 0 ? null : this.ItemContainerGenerator.ContainerFromIndex(this.SelectedIndex) as HeaderedContentControl;
            this.TitleElement.ClearValue(ContentControl.ContentProperty);
            this.TitleElement.ClearValue(ContentControl.ContentTemplateProperty);
            // An element can't stand in two places, so a header that is one is not repeated here.
            if (selected != null && !(selected.Header is Visual))
            {
                this.TitleElement.SetBinding(ContentControl.ContentProperty, new Binding("Header") { Source = selected });
                this.TitleElement.SetBinding(ContentControl.ContentTemplateProperty, new Binding("HeaderTemplate") { Source = selected });
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadOutlookBarItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadOutlookBarItem();
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            this.UpdateItemsPositions();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.HeightChanged)
            {
                this.UpdateItemsPositions();
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadOutlookBarAutomationPeer(this);
        }

        private static void OnItemsLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadOutlookBar)d).UpdateItemsPositions();
        }

        private static void OnIsMinimizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadOutlookBar bar = (RadOutlookBar)d;
            if ((bool)e.NewValue)
            {
                bar.restoredWidth = bar.Width;
                bar.SetCurrentValue(WidthProperty, bar.MinimizedWidth);
            }
            else
            {
                bar.SetCurrentValue(WidthProperty, bar.restoredWidth);
            }

            bar.UpdateContent();
        }

        private static void OnMinimizedWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadOutlookBar bar = (RadOutlookBar)d;
            if (bar.IsMinimized)
            {
                bar.SetCurrentValue(WidthProperty, bar.MinimizedWidth);
            }
        }

        private static void OnVerticalResizerAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadOutlookBar)d).UpdateVerticalResizerAlignment();
        }

        private static double HeightOf(FrameworkElement element)
        {
            return element != null && element.IsVisible ? element.ActualHeight : 0;
        }

        private void UpdateVerticalResizerAlignment()
        {
            if (this.VerticalResizer != null)
            {
                this.VerticalResizer.HorizontalAlignment = this.VerticalResizerAlignment == ResizerAlignment.Left ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }
        }

        /// <summary>
        /// Puts the first ActiveItemsCount items in the active list and the others in the minimized area.
        /// </summary>
        private void UpdateItemsPositions()
        {
            int count = this.ActiveItemsMaxCount < 0 ? this.Items.Count : Math.Min(this.ActiveItemsMaxCount, this.Items.Count);
            this.SetValue(ActiveItemsCountPropertyKey, Math.Min(count, this.GetFittingItemsCount()));
            List<RadOutlookBarItem> minimized = new List<RadOutlookBarItem>();
            for (int i = 0; i < this.Items.Count; i++)
            {
                RadOutlookBarItem item = this.ItemContainerGenerator.ContainerFromIndex(i) as RadOutlookBarItem;
                if (item == null)
                {
                    continue;
                }

                bool isActive = i < this.ActiveItemsCount;
                ((IOutlookBarItem)item).Location = isActive ? OutlookBarItemPosition.ActiveArea : OutlookBarItemPosition.MinimizedArea;
                if (!isActive)
                {
                    minimized.Add(item);
                }
            }

            if (this.MinimizedArea != null)
            {
                this.MinimizedArea.SetItems(minimized);
            }
        }

        /// <summary>
        /// Gets how many items the active list can hold and leave the content MinContentHeight,
        /// once the bar and an item have been laid out.
        /// </summary>
        private int GetFittingItemsCount()
        {
            RadOutlookBarItem shown = this.GetContainers<RadOutlookBarItem>().FirstOrDefault(item => item.ActualHeight > 0);
            if (shown != null)
            {
                this.itemHeight = shown.ActualHeight;
            }

            if (this.itemHeight <= 0 || this.ActualHeight <= 0)
            {
                return int.MaxValue;
            }

            double free = this.ActualHeight - HeightOf(this.TitleElement) - HeightOf(this.HorizontalSplitter) - HeightOf(this.MinimizedArea) - this.MinContentHeight;
            return Math.Max((int)(free / this.itemHeight), 0);
        }

        private void OnHorizontalSplitterDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.itemHeight <= 0)
            {
                return;
            }

            if (e.VerticalChange <= -this.itemHeight && this.ActiveItemsCount < this.Items.Count)
            {
                this.SetCurrentValue(ActiveItemsMaxCountProperty, this.ActiveItemsCount + 1);
            }
            else if (e.VerticalChange >= this.itemHeight && this.ActiveItemsCount > 0)
            {
                this.SetCurrentValue(ActiveItemsMaxCountProperty, this.ActiveItemsCount - 1);
            }
        }

        private void OnVerticalResizerDragDelta(object sender, DragDeltaEventArgs e)
        {
            double width = this.ActualWidth + (this.VerticalResizerAlignment == ResizerAlignment.Left ? -e.HorizontalChange : e.HorizontalChange);
            if (width < this.MinimizedWidthThreshold)
            {
                this.SetCurrentValue(IsMinimizedProperty, true);
            }
            else
            {
                this.SetCurrentValue(IsMinimizedProperty, false);
                this.SetCurrentValue(WidthProperty, width);
            }
        }
    }
}
