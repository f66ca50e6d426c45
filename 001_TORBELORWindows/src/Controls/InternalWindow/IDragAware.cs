using System.Windows;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    /// <summary>
    /// Represents an element that can be dragged or resized.
    /// </summary>
    public interface IDragAware
    {
        /// <summary>
        /// Called when a drag operation starts.
        /// </summary>
        void OnDragStart(Point globalMousePosition, bool isResize);

        /// <summary>
        /// Called when a drag operation ends.
        /// </summary>
        void OnDragEnd(Point globalMousePosition, bool isCancel, bool isResize);

        /// <summary>
        /// Called while a drag operation is in progress.
        /// </summary>
        Rect OnDragDelta(Point globalMousePosition, Rect initialRect, Rect destinationRect, bool isResize);
    }
}
