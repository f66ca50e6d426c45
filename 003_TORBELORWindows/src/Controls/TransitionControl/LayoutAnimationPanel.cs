/*
 * A panel that sets its own size from its children's desired sizes, so layout changes can be
 * animated. Each child's desired size is weighted by its attached WidthWeight and HeightWeight and
 * averaged. The average is blended toward the largest child by MaxWidthWeight and MaxHeightWeight,
 * multiplied by WidthScale and HeightScale, and clamped to the available space. All children are
 * then placed at the origin and fill the panel. A change to any of these properties invalidates
 * measure, on the panel itself or on a child's logical parent, so animating them reruns the
 * calculation every frame.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.TransitionControl
{
    public sealed class LayoutAnimationPanel : Panel
    {
        /// <summary>
        /// The default of 1 leaves the blended size unscaled; animating it from 0 to 1 grows the
        /// panel from nothing to full size.
        /// </summary>
        public static readonly DependencyProperty WidthScaleProperty = DependencyProperty.Register("WidthScale", typeof(double), typeof(LayoutAnimationPanel), new PropertyMetadata(1.0, OnLayoutPropertyChanged));
        public static readonly DependencyProperty HeightScaleProperty = DependencyProperty.Register("HeightScale", typeof(double), typeof(LayoutAnimationPanel), new PropertyMetadata(1.0, OnLayoutPropertyChanged));
        /// <summary>
        /// At 0 the panel uses the pure weighted average; at 1 it uses the largest child's size;
        /// values in between interpolate linearly.
        /// </summary>
        public static readonly DependencyProperty MaxHeightWeightProperty = DependencyProperty.Register("MaxHeightWeight", typeof(double), typeof(LayoutAnimationPanel), new PropertyMetadata(0.0, OnLayoutPropertyChanged));
        public static readonly DependencyProperty MaxWidthWeightProperty = DependencyProperty.Register("MaxWidthWeight", typeof(double), typeof(LayoutAnimationPanel), new PropertyMetadata(0.0, OnLayoutPropertyChanged));

        /// <summary>
        /// Attached to the children. The default of 1 makes children without an explicit weight
        /// count equally in the average.
        /// </summary>
        public static readonly DependencyProperty WidthWeightProperty = DependencyProperty.RegisterAttached("WidthWeight", typeof(double), typeof(LayoutAnimationPanel), new PropertyMetadata(1.0, OnChildLayoutPropertyChanged));
        public static readonly DependencyProperty HeightWeightProperty = DependencyProperty.RegisterAttached("HeightWeight", typeof(double), typeof(LayoutAnimationPanel), new PropertyMetadata(1.0, OnChildLayoutPropertyChanged));

        public static double GetWidthWeight(DependencyObject obj)
        {
            return (double)obj.GetValue(WidthWeightProperty);
        }

        public static void SetWidthWeight(DependencyObject obj, double value)
        {
            obj.SetValue(WidthWeightProperty, value);
        }


        public double WidthScale
        {
            get { return (double)GetValue(WidthScaleProperty); }
            set { SetValue(WidthScaleProperty, value); }
        }

        public double HeightScale
        {
            get { return (double)GetValue(HeightScaleProperty); }
            set { SetValue(HeightScaleProperty, value); }
        }

        public double MaxHeightWeight
        {
            get { return (double)GetValue(MaxHeightWeightProperty); }
            set { SetValue(MaxHeightWeightProperty, value); }
        }

        public double MaxWidthWeight
        {
            get { return (double)GetValue(MaxWidthWeightProperty); }
            set { SetValue(MaxWidthWeightProperty, value); }
        }

        public static double GetHeightWeight(DependencyObject obj)
        {
            return (double)obj.GetValue(HeightWeightProperty);
        }

        public static void SetHeightWeight(DependencyObject obj, double value)
        {
            obj.SetValue(HeightWeightProperty, value);
        }

        private static void OnLayoutPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((LayoutAnimationPanel)sender).InvalidateMeasure();
        }

        private static void OnChildLayoutPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                // Only the logical Parent is invalidated, so a child whose Parent is not set here
                // does not trigger a new measure of the panel.
                FrameworkElement parent = element.Parent as FrameworkElement;
                if (parent != null)
                {
                    parent.InvalidateMeasure();
                }
            }
        }



        private static double Saturate(double v)
        {
            return System.Math.Max(0, System.Math.Min(1, v));
        }

        private static double Clamp(double v, double min, double max)
        {
            return System.Math.Max(min, System.Math.Min(max, v));
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size sumDesiredSize = new Size();
            Size minDesiredSize = availableSize;
            Size maxDesiredSize = new Size();
            Size sumWeight = new Size();
            foreach (UIElement child in Children)
            {
                // Every child is measured against the full available size, so each one reports its
                // own desired size independently of its siblings.
                child.Measure(availableSize);

                Size weight = new Size(GetWidthWeight(child), GetHeightWeight(child));
                Size desired = child.DesiredSize;
                sumWeight.Width += weight.Width;
                sumWeight.Height += weight.Height;

                sumDesiredSize.Width += weight.Width * desired.Width;
                sumDesiredSize.Height += weight.Height * desired.Height;

                minDesiredSize.Width = System.Math.Min(minDesiredSize.Width, desired.Width);
                minDesiredSize.Height = System.Math.Min(minDesiredSize.Height, desired.Height);

                maxDesiredSize.Width = System.Math.Max(maxDesiredSize.Width, desired.Width);
                maxDesiredSize.Height = System.Math.Max(maxDesiredSize.Height, desired.Height);
            }

            // Example: desired widths 100 and 300 with width weights 1 and 3 give (100 + 900) / 4
            // = 250. With no children, or with weights that sum to zero, this is 0/0, which is NaN
            // and is handled below.
            Size finalSize = new Size(sumDesiredSize.Width / sumWeight.Width, sumDesiredSize.Height / sumWeight.Height);

            // Example: average 250, widest child 300, MaxWidthWeight 0.5 gives 250 * 0.5 + 300 *
            // 0.5 = 275.
            finalSize.Width = finalSize.Width * (1 - MaxWidthWeight) + maxDesiredSize.Width * MaxWidthWeight;
            finalSize.Height = finalSize.Height * (1 - MaxHeightWeight) + maxDesiredSize.Height * MaxHeightWeight;

            // Continuing the example, a WidthScale of 0.5 turns 275 into 137.5.
            finalSize.Width *= WidthScale;
            finalSize.Height *= HeightScale;

            // A NaN value passes through Math.Min and Math.Max unchanged. When the available size
            // is infinite, an infinite width also survives this step.
            finalSize.Width = Clamp(finalSize.Width, 0, availableSize.Width);
            finalSize.Height = Clamp(finalSize.Height, 0, availableSize.Height);

            // WPF rejects NaN or infinite sizes returned from MeasureOverride, so both cases fall
            // back to 0.
            if (double.IsNaN(finalSize.Width) || double.IsInfinity(finalSize.Width)) finalSize.Width = 0;
            if (double.IsNaN(finalSize.Height) || double.IsInfinity(finalSize.Height)) finalSize.Height = 0;

            return finalSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in Children)
            {
                // Every child gets the same rectangle at the origin, sized to the panel rather
                // than to its own desired size. The children overlap, and the weights affect only
                // the panel's size.
                child.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            }
            return finalSize;
        }
    }
}
