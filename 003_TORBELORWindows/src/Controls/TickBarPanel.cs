/*
 * Places the tick elements of the enclosing RadTickBar along the panel's width. Each tick's
 * position comes from its numeric DataContext, scaled between the host's Minimum and Maximum and
 * mirrored when the direction is reversed. Measuring asks for enough width for the gaps between
 * ticks, each as wide as the widest tick. Arranging centres each tick on its value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    public class TickBarPanel : Panel
    {
        /// <summary>
        /// Holds the result of the first successful lookup; while it is null, every access repeats
        /// the search.
        /// </summary>
        private RadTickBar itemsHost;
        private RadTickBar ItemsHost
        {
            get
            {
                if (itemsHost == null)
                {
                    itemsHost = this.ParentOfType<RadTickBar>();
                }
                return itemsHost;
            }
        }

        #region Layout 
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desiredSize = new Size(0, 0);
            double visibleChildrenHeight = 0;
            double visibleChildrenWidth = 0;
            foreach (UIElement child in this.Children)
            {
                child.Measure(availableSize);
                visibleChildrenHeight = Math.Max(visibleChildrenHeight, child.DesiredSize.Height);
                visibleChildrenWidth = Math.Max(visibleChildrenWidth, child.DesiredSize.Width);
            }

            // Each of the n-1 gaps is sized to the widest tick. For example, 11 ticks at most 4
            // wide give 40.
            var itemsHostWidth = (this.Children.Count - 1) * visibleChildrenWidth;
            desiredSize = new Size(itemsHostWidth > availableSize.Width ? availableSize.Width : itemsHostWidth, visibleChildrenHeight);

            return desiredSize;

        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // an empty value range would lead to a division by zero
            double difference = ItemsHost.Maximum - ItemsHost.Minimum;
            if (difference <= 0)
            {
                return finalSize;
            }

            // Each gap's width is used as an upper bound on tick width. For example, 200 wide with
            // 11 ticks gives 20. With a single child the divisor is zero, the bound is infinite,
            // and the tick keeps its own width.
            var expectedTickWidth = Math.Round(finalSize.Width / (this.Children.Count - 1));
            foreach (UIElement child in this.Children)
            {         
                double cValue = 0;
                FrameworkElement be = child as FrameworkElement;
                if (be != null)
                    cValue = Convert.ToDouble(be.DataContext);

                double xLocation = 0d;

                var correctedWidth = Math.Min(Math.Round(child.DesiredSize.Width), expectedTickWidth);

                if (ItemsHost.IsDirectionReversed)
                {
                    // With width 200, range 0–10, value 2 and tick width 4, the tick lands at
                    // 200-40-2 = 158.
                    xLocation = finalSize.Width - finalSize.Width * (cValue - ItemsHost.Minimum) / (difference) - correctedWidth / 2;
                }
                else
                {
                    // With the same numbers, the tick lands at 40-2 = 38, so its centre sits on
                    // the value.
                    xLocation = finalSize.Width * (cValue - ItemsHost.Minimum) / (difference) - correctedWidth / 2;
                }

                child.Arrange(new Rect(Math.Round(xLocation), 0, correctedWidth, child.DesiredSize.Height));

            }
            return finalSize;
        }

        #endregion
    }
}
