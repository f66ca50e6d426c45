using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines an interface for information about the scrolling host.
    /// </summary>
    public interface IScrollingInfo
    {
        /// <summary>
        /// Gets the viewport height of the scrolling host.
        /// </summary>
        double ViewportHeight { get; }

        /// <summary>
        /// Gets the viewport width of the scrolling host.
        /// </summary>
        double ViewportWidth { get; }

        /// <summary>
        /// Gets the horizontal scroll offset.
        /// </summary>
        double HorizontalOffset { get; }

        /// <summary>
        /// Gets the vertical scroll offset.
        /// </summary>
        double VerticalOffset { get; }

        /// <summary>
        /// Gets the extent height of the scrolling host.
        /// </summary>
        double ExtentHeight { get; }

        /// <summary>
        /// Gets the extent width of the scrolling host.
        /// </summary>
        double ExtentWidth { get; }

        /// <summary>
        /// Transforms a position from a relative point of the drop target to the viewport.
        /// </summary>
        /// <param name="positionInDropTarget">Position relative to the drop target.</param>
        /// <returns>Point relative to the viewport's origin.</returns>
        Point TransformFromDropTargetToViewPort(Point positionInDropTarget);
    }
}
