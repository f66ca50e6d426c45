/*
 * A toolbar whose items stand in a row. Items that do not fit, and those whose attached
 * OverflowMode is Always, go to the overflow panel that the overflow button opens; an item with
 * OverflowMode Never always stays in the row. The two panels of the template hold the item
 * elements without becoming their logical parents, so an item moves between them freely. In a
 * RadToolBarTray, Band and BandIndex give the row and the place in it; dragging the grip
 * (PART_Grip) lets the tray set them to the place the grip is let go at.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TORBELOR.Windows.Controls.ToolBar;

namespace TORBELOR.Windows.Controls
{
    [TemplatePart(Name = "PART_ToolBarPanel", Type = typeof(RadToolBarPanel))]
    [TemplatePart(Name = "PART_OverflowPanel", Type = typeof(RadToolBarOverflowPanel))]
    [TemplatePart(Name = "PART_Grip", Type = typeof(Thumb))]
    public class RadToolBar : ItemsControl
    {
        public static readonly DependencyProperty BandProperty =
            DependencyProperty.Register("Band", typeof(int), typeof(RadToolBar), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty BandIndexProperty =
            DependencyProperty.Register("BandIndex", typeof(int), typeof(RadToolBar), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty IsOverflowOpenProperty =
            DependencyProperty.Register("IsOverflowOpen", typeof(bool), typeof(RadToolBar), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty OverflowButtonVisibilityProperty =
            DependencyProperty.Register("OverflowButtonVisibility", typeof(Visibility), typeof(RadToolBar), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty GripVisibilityProperty =
            DependencyProperty.Register("GripVisibility", typeof(Visibility), typeof(RadToolBar), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty OverflowModeProperty =
            DependencyProperty.RegisterAttached("OverflowMode", typeof(OverflowMode), typeof(RadToolBar), new FrameworkPropertyMetadata(OverflowMode.AsNeeded, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        private readonly Dictionary<object, UIElement> itemElements = new Dictionary<object, UIElement>();
        private RadToolBarPanel toolBarPanel;
        private RadToolBarOverflowPanel overflowPanel;
        private Thumb grip;

        static RadToolBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadToolBar), new FrameworkPropertyMetadata(typeof(RadToolBar)));
        }

        public int Band
        {
            get { return (int)this.GetValue(BandProperty); }
            set { this.SetValue(BandProperty, value); }
        }

        public int BandIndex
        {
            get { return (int)this.GetValue(BandIndexProperty); }
            set { this.SetValue(BandIndexProperty, value); }
        }

        public bool IsOverflowOpen
        {
            get { return (bool)this.GetValue(IsOverflowOpenProperty); }
            set { this.SetValue(IsOverflowOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the overflow button; the toolbar shows it while the
        /// overflow panel holds items.
        /// </summary>
        public Visibility OverflowButtonVisibility
        {
            get { return (Visibility)this.GetValue(OverflowButtonVisibilityProperty); }
            set { this.SetValue(OverflowButtonVisibilityProperty, value); }
        }

        public Visibility GripVisibility
        {
            get { return (Visibility)this.GetValue(GripVisibilityProperty); }
            set { this.SetValue(GripVisibilityProperty, value); }
        }

        public static OverflowMode GetOverflowMode(DependencyObject element)
        {
            return (OverflowMode)element.GetValue(OverflowModeProperty);
        }

        public static void SetOverflowMode(DependencyObject element, OverflowMode value)
        {
            element.SetValue(OverflowModeProperty, value);
        }

        public override void OnApplyTemplate()
        {
            if (this.toolBarPanel != null)
            {
                this.toolBarPanel.Children.Clear();
            }
            if (this.overflowPanel != null)
            {
                this.overflowPanel.Children.Clear();
            }
            if (this.grip != null)
            {
                this.grip.DragCompleted -= this.OnGripDragCompleted;
            }

            base.OnApplyTemplate();
            this.toolBarPanel = this.GetTemplateChild("PART_ToolBarPanel") as RadToolBarPanel;
            this.overflowPanel = this.GetTemplateChild("PART_OverflowPanel") as RadToolBarOverflowPanel;
            this.grip = this.GetTemplateChild("PART_Grip") as Thumb;
            if (this.grip != null)
            {
                this.grip.DragCompleted += this.OnGripDragCompleted;
            }
            this.InvalidateMeasure();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            this.InvalidateMeasure();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (this.toolBarPanel == null || this.overflowPanel == null)
            {
                return base.MeasureOverride(constraint);
            }

            List<UIElement> elements = this.GetItemElements();
            this.toolBarPanel.Children.Clear();
            this.overflowPanel.Children.Clear();
            foreach (UIElement element in elements)
            {
                if (GetOverflowMode(element) != OverflowMode.Always)
                {
                    this.toolBarPanel.Children.Add(element);
                }
            }

            this.SetCurrentValue(OverflowButtonVisibilityProperty, elements.Count == this.toolBarPanel.Children.Count ? Visibility.Collapsed : Visibility.Visible);
            Size desired = this.MeasureTemplate(constraint);

            // The last items that may overflow leave the row until the toolbar fits.
            List<UIElement> movable = this.toolBarPanel.Children.Cast<UIElement>().Where(element => GetOverflowMode(element) == OverflowMode.AsNeeded).ToList();
            while (DoubleUtil.GreaterThan(desired.Width, constraint.Width) && movable.Count > 0)
            {
                this.toolBarPanel.Children.Remove(movable[movable.Count - 1]);
                movable.RemoveAt(movable.Count - 1);
                this.SetCurrentValue(OverflowButtonVisibilityProperty, Visibility.Visible);
                desired = this.MeasureTemplate(constraint);
            }

            foreach (UIElement element in elements)
            {
                if (!this.toolBarPanel.Children.Contains(element))
                {
                    this.overflowPanel.Children.Add(element);
                }
            }

            return desired;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.ToolBarAutomationPeer(this);
        }

        /// <summary>
        /// Measures the template with the panel's new children. An element measured before with the
        /// same size would keep its old size, so the elements from the panel up to the toolbar are
        /// marked for measuring again.
        /// </summary>
        private Size MeasureTemplate(Size constraint)
        {
            for (UIElement element = this.toolBarPanel; element != null && element != this; element = VisualTreeHelper.GetParent(element) as UIElement)
            {
                element.InvalidateMeasure();
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// The grip, which captures the mouse while pressed, is let go: the tray moves the toolbar
        /// to the place under the pointer.
        /// </summary>
        private void OnGripDragCompleted(object sender, DragCompletedEventArgs e)
        {
            RadToolBarTray tray = ItemsControl.ItemsControlFromItemContainer(this) as RadToolBarTray;
            if (tray != null && !e.Canceled)
            {
                tray.OnToolBarDropped(this);
            }
        }

        private List<UIElement> GetItemElements()
        {
            List<UIElement> elements = new List<UIElement>();
            foreach (object item in this.Items)
            {
                UIElement element = item as UIElement;
                if (element == null && !this.itemElements.TryGetValue(item, out element))
                {
                    element = new ContentPresenter { Content = item, ContentTemplate = this.ItemTemplate, ContentTemplateSelector = this.ItemTemplateSelector };
                    this.itemElements[item] = element;
                }

                FrameworkElement frameworkElement = element as FrameworkElement;
                if (frameworkElement != null && this.ItemContainerStyleSelector != null && frameworkElement.ReadLocalValue(StyleProperty) == DependencyProperty.UnsetValue)
                {
                    frameworkElement.Style = this.ItemContainerStyleSelector.SelectStyle(item, frameworkElement);
                }

                elements.Add(element);
            }

            foreach (object item in this.itemElements.Keys.Where(key => !this.Items.Contains(key)).ToList())
            {
                this.itemElements.Remove(item);
            }

            return elements;
        }
    }
}
