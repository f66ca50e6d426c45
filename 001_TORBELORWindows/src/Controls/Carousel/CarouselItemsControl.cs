using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Represents an ItemsControl specialized for the RadCarousel.
    /// It takes care of reporting the containers to the Owner, which performs purposeful UI Virtualization.
    /// </summary>
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(CarouselItem))]
    public class CarouselItemsControl : ItemsControl, IThemable
    {
        /// <summary>
        /// Initializes the static members of the CarouselItemsControl type.
        /// </summary>
        static CarouselItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CarouselItemsControl), new FrameworkPropertyMetadata(typeof(CarouselItemsControl)));
        }

        internal RadCarousel Owner { get; set; }

        /// <summary>
        /// Provides handling for the ApplyTemplate event. Sets the theme from the controls parent.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            StyleManager.SetThemeFromParent(this, this.ParentOfType<RadCarousel>());
        }

        /// <summary>
        /// Resets the theme to default
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselItemsControl));
        }

        /// <summary>
        /// When overridden in a derived class, returns a new CarouselItem to use as the container.
        /// </summary>
        /// <returns>A new CarouselItem to use as the container.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CarouselItem();
        }

        /// <summary>
        /// Prepares the element to display the specified item.
        /// </summary>
        /// <param name="element">Element used to display the specified item.</param>
        /// <param name="item">Specified item to display.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var carouselItem = element as CarouselItem;

            if (carouselItem != null)
            {
                carouselItem.Item = item;
            }

            if (this.Owner == null)
            {
                return;
            }

            carouselItem.ParentCarousel = this.Owner;

            this.Owner.PrepareCarouselItem(carouselItem, item);
        }

        /// <summary>
        /// Undoes the effects of the PrepareContainerForItemOverride method.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The element to use as the item.</param>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            var carouselItem = element as CarouselItem;

            carouselItem.ParentCarousel = null;

            if (this.Owner == null)
            {
                return;
            }

            this.Owner.ClearCarouselItem(carouselItem, item);
        }

        /// <summary>
        /// Determines whether the specified item is a CarouselItem.
        /// </summary>
        /// <param name="item">Specified item</param>
        /// <returns>True, if the item is a CarouselItem</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CarouselItem;
        }

        /// <summary>
        /// Used to set the default style of the CarouselItemsControl
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselItemsControl));
        }
    }
}
