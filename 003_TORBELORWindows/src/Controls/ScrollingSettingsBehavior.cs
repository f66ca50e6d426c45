/*
 * Attached properties that turn on drag-time auto-scrolling for an element and hold its tuning
 * values: edge-zone padding, step size and step interval. The first change of IsEnabled attaches
 * two private values to the element. One is a ScrollingSettings adapter that reads the other
 * attached properties live. The other is a ScrollingHelper that receives the element itself as
 * both its scrolling service and its scrolling info. Every later change of IsEnabled, on or off,
 * hands the element back to that helper, which hooks or unhooks its drag handlers. Because the
 * helper reads settings on demand, later changes to padding, step or interval need no extra call.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

using TORBELOR.Windows.DragDrop;


namespace TORBELOR.Windows.Controls
{
    public static class ScrollingSettingsBehavior
    {
        #region Attached Property Definitions

        /// <summary>
        /// Private store for the per-element settings adapter. It is created on the first IsEnabled
        /// change and reused after that.
        /// </summary>
        static readonly DependencyProperty ScrollingSettingsProperty =
            DependencyProperty.RegisterAttached("ScrollingSettings", typeof(ScrollingSettings), typeof(ScrollingSettingsBehavior), new PropertyMetadata());

        private static ScrollingSettings GetScrollingSettings(DependencyObject obj)
        {
            return (ScrollingSettings)obj.GetValue(ScrollingSettingsProperty);
        }

        private static void SetScrollingSettings(DependencyObject obj, ScrollingSettings value)
        {
            obj.SetValue(ScrollingSettingsProperty, value);
        }

        /// <summary>
        /// Private store for the per-element helper. Repeated toggles of IsEnabled reuse the same
        /// helper and its timer instead of creating new ones.
        /// </summary>
        static readonly DependencyProperty ScrollingHelperProperty =
            DependencyProperty.RegisterAttached("ScrollingHelper", typeof(ScrollingHelper), typeof(ScrollingSettingsBehavior), new PropertyMetadata());

        private static ScrollingHelper GetScrollingHelper(DependencyObject obj)
        {
            return (ScrollingHelper)obj.GetValue(ScrollingHelperProperty);
        }

        private static void SetScrollingHelper(DependencyObject obj, ScrollingHelper value)
        {
            obj.SetValue(ScrollingHelperProperty, value);
        }

        #endregion //Attached Property Definitions
        

        #region ScrollAreaPadding

        /// <summary>
        /// Sizes of the edge zones, in viewport units. Left and Right give the widths of the side
        /// zones, and Top and Bottom give the heights of the top and bottom zones. The default is a
        /// zero Thickness.
        /// </summary>
        public static readonly DependencyProperty ScrollAreaPaddingProperty =
            DependencyProperty.RegisterAttached("ScrollAreaPadding", typeof(Thickness), typeof(ScrollingSettingsBehavior), new PropertyMetadata());

        public static Thickness GetScrollAreaPadding(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(ScrollAreaPaddingProperty);
        }

        public static void SetScrollAreaPadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ScrollAreaPaddingProperty, value);
        }

        #endregion //ScrollAreaPadding

        #region ScrollStepTime

        /// <summary>
        /// Interval between scroll steps, with a default of TimeSpan.Zero. It is copied into the
        /// helper's timer only when a drag enters an edge zone while the timer is stopped, so a
        /// change takes effect at the next timer start.
        /// </summary>
        public static readonly DependencyProperty ScrollStepTimeProperty =
            DependencyProperty.RegisterAttached("ScrollStepTime", typeof(TimeSpan), typeof(ScrollingSettingsBehavior), 
            new PropertyMetadata(OnScrollStepTimeChanged));

        private static void OnScrollStepTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        public static TimeSpan GetScrollStepTime(DependencyObject obj)
        {
            return (TimeSpan)obj.GetValue(ScrollStepTimeProperty);
        }

        public static void SetScrollStepTime(DependencyObject obj, TimeSpan value)
        {
            obj.SetValue(ScrollStepTimeProperty, value);
        }

        #endregion //ScrollStepTime

        #region ScrollStep

        /// <summary>
        /// Distance moved on each timer tick, in the same units as the offsets. The default of 0
        /// leaves the view where it is.
        /// </summary>
        public static readonly DependencyProperty ScrollStepProperty =
            DependencyProperty.RegisterAttached("ScrollStep", typeof(double), typeof(ScrollingSettingsBehavior), new PropertyMetadata(0d));

        public static double GetScrollStep(DependencyObject obj)
        {
            return (double)obj.GetValue(ScrollStepProperty);
        }

        public static void SetScrollStep(DependencyObject obj, double value)
        {
            obj.SetValue(ScrollStepProperty, value);
        }

        #endregion //ScrollStep

        #region IsEnabled

        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(ScrollingSettingsBehavior), new PropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// The element must implement both IScrollingServiceCore and IScrollingInfo, or the helper
        /// constructor throws ArgumentNullException. It must also be a FrameworkElement, or the
        /// cast below throws. The same steps run for true and false, because the helper reads
        /// IsEnabled itself to decide whether to hook or unhook.
        /// </summary>
        private static void OnIsEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (GetScrollingSettings(sender) == null)
            {
                SetScrollingSettings(sender, new ScrollingSettings(sender));
            }

            var helper = GetScrollingHelper(sender);

            if (helper == null)
            {
                helper = new ScrollingHelper(sender as IScrollingServiceCore, sender as IScrollingInfo, GetScrollingSettings(sender));
            }

            SetScrollingHelper(sender, helper);
            // Runs on every change. The helper removes its handlers before adding them, so
            // enabling twice does not register them twice.
            helper.UpdateDropEvents((FrameworkElement)sender);
        }
        #endregion //IsEnabled


        #region Private Implementation

        /// <summary>
        /// Exposes the element's attached properties through IScrollingSettingsCore. Each getter
        /// reads the current value and nothing is cached.
        /// </summary>
        private class ScrollingSettings : IScrollingSettingsCore
        {
            private readonly DependencyObject dp;

            public ScrollingSettings(DependencyObject sender)
            {
                this.dp = sender;
            }

            #region IScrollingSettingsCore Members

            public bool IsEnabled
            {
                get
                {
                    return ScrollingSettingsBehavior.GetIsEnabled(dp);
                }
            }

            public double ScrollStep
            {
                get
                {
                    return ScrollingSettingsBehavior.GetScrollStep(dp);
                }
            }

            public Thickness ScrollAreaPadding
            {
                get
                {
                    return ScrollingSettingsBehavior.GetScrollAreaPadding(dp);
                }
            }

            public TimeSpan ScrollStepTime
            {
                get
                {
                    return ScrollingSettingsBehavior.GetScrollStepTime(dp);
                }
            }

            #endregion                       
        }


        #endregion
    }
}
