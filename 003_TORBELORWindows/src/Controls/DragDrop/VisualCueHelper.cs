/*
 * Builds the default drag visuals: an arrow with a scale, rotate and translate transform stack
 * that pivots on its left middle edge, and a cue sized like its source element. The most recently
 * built arrow is kept in a static field so RemovePreviousArrowCue can later take it out of the
 * panel it was added to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Helper type for common drag/drop visual cue operations.
    /// </summary>
    internal class VisualCueHelper
    {
        /// <summary>
        /// Shared by every caller of this type; each GenerateArrowCue call overwrites it, so only
        /// the latest arrow can be removed.
        /// </summary>
        static ContentControl cachedArrowCue;
        /// <summary>
        /// Generates a default drag/drop position arrow.
        /// </summary>
        /// <returns>Default drag/drop position arrow.</returns>
        public static ContentControl GenerateArrowCue()
        {
            ContentControl arrow = new DragArrow();
            cachedArrowCue = arrow;
            arrow.HorizontalAlignment = HorizontalAlignment.Left;
            arrow.VerticalAlignment = VerticalAlignment.Top;
            arrow.Height = 30;
            // Each transform starts as identity, so the arrow renders unchanged until a caller
            // adjusts them; they apply in order: scale, then rotate, then translate.
            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(new ScaleTransform());
            transformGroup.Children.Add(new RotateTransform());
            transformGroup.Children.Add(new TranslateTransform());
            arrow.RenderTransform = transformGroup;
            arrow.Padding = new Thickness(30, 0, 30, 0);
            // Origin (0, 0.5) is the left edge at half height, so scaling and rotation pivot where
            // the arrow's left edge meets its vertical centre.
            arrow.RenderTransformOrigin = new Point(0, .5);
            return arrow;
        }

        internal static void RemovePreviousArrowCue()
        {
            if (cachedArrowCue == null)
                return;

            var panel = cachedArrowCue.Parent as Panel;
            // When the arrow's parent is not a Panel, the cache is kept, so a later call can still
            // remove it once it has been placed in one.
            if (panel != null)
            {
                panel.Children.Remove(cachedArrowCue);
                cachedArrowCue = null;
            }
        }

        /// <summary>
        /// Generate the default drag visual cue.
        /// </summary>
        /// <param name="source">Source element from which the basic visual size and margin
        /// properties can be taken.</param>
        /// <returns>Default drag visual cue.</returns>
        public static DragVisualCue GenerateVisualCue(FrameworkElement source)
        {
            DragVisualCue visual = new DragVisualCue();
            if (source != null)
            {
                // ActualWidth and ActualHeight are 0 for a source that has not been laid out,
                // which makes the cue zero-sized; a laid-out source of 180 by 24 gives a cue of
                // 180 by 24.
                visual.Width = source.ActualWidth;
                visual.Height = source.ActualHeight;
                visual.MinWidth = source.MinWidth;
                visual.MaxWidth = source.MaxWidth;
                visual.MinHeight = source.MinHeight;
                visual.MaxHeight = source.MaxHeight;
                visual.Margin = source.Margin;
            }

            return visual;
        }
    }
}
