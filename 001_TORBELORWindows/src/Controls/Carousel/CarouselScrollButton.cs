using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Represents a Button attached to one of the scrolling positions of the carousel (home, end, up line, down line, up page, down page), depending on the <see cref="CarouselScrollButtonType"/> property.
    /// </summary>
    public class CarouselScrollButton : RepeatButton, IThemable
    {
        /// <summary>
        /// Represents the CarouselScrollButtonType dependency property.
        /// </summary>
        public static readonly DependencyProperty CarouselScrollButtonTypeProperty = DependencyProperty.Register("CarouselScrollButtonType", typeof(CarouselScrollButtonType), typeof(CarouselScrollButton),
            new PropertyMetadata(CarouselScrollButtonType.LineLeft));

        /// <summary>
        /// Initializes the static members of the CarouselScrollButton type.
        /// </summary>
        static CarouselScrollButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CarouselScrollButton), new FrameworkPropertyMetadata(typeof(CarouselScrollButton)));
        }

        /// <summary>
        /// Gets or sets a value that determines the type of the CarouselScrollButton
        /// </summary>
        /// <value>Indicates the type of the CarouselScrollButton</value>
        public CarouselScrollButtonType CarouselScrollButtonType
        {
            get
            {
                return (CarouselScrollButtonType)this.GetValue(CarouselScrollButtonTypeProperty);
            }

            set
            {
                this.SetValue(CarouselScrollButtonTypeProperty, value);
            }
        }

        /// <summary>
        /// Provides handling for the ApplyTemplate event. Sets the theme from the carousel parent.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            StyleManager.SetThemeFromParent(this, this.ParentOfType<RadCarousel>());
        }

        /// <summary>
        /// Resets the theme to default.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselScrollButton));
        }

        /// <summary>
        /// Used to set the default style of the CarouselScrollButton.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselScrollButton));
        }

        /// <summary>
        /// Creates an AutomationPeer for the CarouselScrollButton.
        /// </summary>
        /// <returns>A CarouselScrollButtonAutomationPeer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CarouselScrollButtonAutomationPeer(this);
        }
    }

}
