using System;
using System.Windows;
namespace TORBELOR.Windows.Controls.Scrolling
{
    /// <summary>
    /// Defines an interface that exposes ScrollViewer functionality.
    /// </summary>
    internal interface IScrollViewerAdapter
    {
        /// <summary>
        /// Scrolls the ScrollViewer vertically to the specified offset.
        /// </summary>
        /// <param name="offset">The offset at which the ScrollViewer should be scrolled.</param>
        void ScrollToVerticalOffset(double offset);

        ///<summary>
        ///Scrolls the ScrollViewer horizontally to the specified offset.
        ///</summary>
        /// <param name="offset">The offset at which the ScrollViewer should be scrolled.</param>
        void ScrollToHorizontalOffset(double offset);

        /// <summary>
        /// Scrolls a line down using the ScrollViewer.
        /// </summary>
        void LineDown();

        /// <summary>
        /// Scrolls a line up using the ScrollViewer.
        /// </summary>
        void LineUp();

        /// <summary>
        /// Gets the ActualHeight of the host control.
        /// </summary>
        double ActualHeight { get; }

        /// <summary>
        /// Gets the ActualWidth of the host control.
        /// </summary>
        double ActualWidth { get; }

        /// <summary>
        /// Gets the current vertical scroll offset of the ScrollViewer.
        /// </summary>
        double VerticalOffset { get; }

        /// <summary>
        /// Gets the current horizontal scroll offset of the ScrollViewer.
        /// </summary>
        double HorizontalOffset { get; }

        /// <summary>
        /// Gets the original UIElement.
        /// </summary>
        UIElement OriginalUIElement { get; }

        /// <summary>
        /// Gets the max vertical offset of the ScrollViewer.
        /// </summary>
        double ScrollableHeight { get; }

        /// <summary>
        /// Gets the max horizontal offset of the ScrollViewer.
        /// </summary>
        double ScrollableWidth { get; }

        /// <summary>
        /// Occurs when the scroll offsets are changed and invalidates scroll info.
        /// </summary>
        event EventHandler ScrollChanged;
    }
}
