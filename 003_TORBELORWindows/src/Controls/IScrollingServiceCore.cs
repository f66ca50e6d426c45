namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines an interface for a scrolling host.
    /// </summary>
    public interface IScrollingServiceCore
    {
        /// <summary>
        /// Scrolls the view horizontally by the provided value.
        /// </summary>
        /// <param name="offsetX">X offset.</param>
        void ScrollHorizontal(double offsetX);

        /// <summary>
        /// Scrolls the view vertically by the provided value.
        /// </summary>
        /// <param name="offsetY">Y offset.</param>
        void ScrollVertical(double offsetY);
    }
}
