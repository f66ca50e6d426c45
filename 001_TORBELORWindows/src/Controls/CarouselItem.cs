/*
 * A selectable container that hands selection to the carousel in ParentCarousel. A left click
 * passes the item to that carousel's HandleMouseDownSelection, and GetSelector returns the same
 * carousel. The default style key is set once for the type and again on each instance through
 * StyleManager, both at initialization and in ResetTheme. Creating an automation peer also stores
 * the element's current automation id.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using TORBELOR.Windows;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Data.Selection;


namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a CarouselItem container (placed inside or around a RadCarousel) that can be selected by the end user.
    /// </summary>
    [TemplatePart(Name = "PART_LayoutRoot", Type=typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_VirtualWrapper", Type = typeof(FrameworkElement))]
    public class CarouselItem : RadRowItem, IThemable
    {
        /// <summary>
        /// AddOwner reuses RadCarousel's property identifier instead of registering a new one.
        /// </summary>
        public static readonly DependencyProperty ReflectionSettingsProperty = RadCarousel.ReflectionSettingsProperty.AddOwner(typeof(CarouselItem));
        private string cachedAutomationId;
        
        internal string CachedAutomationId
        {
            get
            {
                return this.cachedAutomationId;
            }
            set
            {
                this.cachedAutomationId = value;
            }
        }

        /// <summary>
        /// Null means no owning carousel: clicks then select nothing and GetSelector returns null.
        /// </summary>
        internal RadCarousel ParentCarousel { get; set; }

        static CarouselItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CarouselItem), new FrameworkPropertyMetadata(typeof(CarouselItem)));
        }

        #region Override Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        #endregion

        #region Public Methods

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselItem));
        }

        #endregion

        #region Internal Methods

        internal override ISelectorInternal GetSelector()
        {
            return this.ParentCarousel;
        }
        #endregion

        #region Protected Methods

        protected internal override bool IsSelectable()
        {
            return true;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (this.ParentCarousel == null)
            {
                return;
            }

            this.ParentCarousel.HandleMouseDownSelection(this);
            
            // Marking the routed event handled stops it bubbling, so ancestors do not handle the
            // same click again.
            e.Handled = true;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base initialization and sets the same key that ResetTheme sets.
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselItem));
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Overwrites the cached id each time a peer is created.
            this.CachedAutomationId = AutomationProperties.GetAutomationId(this);
            return new CarouselItemAutomationPeer(this);
        }

        #endregion
    }
}
