/*
 * Contract for swipeable elements: one capability flag per axis, plus start, per-axis swipe and
 * finish callbacks.
 */
using TORBELOR.Windows.Input.Touch.Arguments;

namespace TORBELOR.Windows.Input.Touch.TouchableElements
{
    /// <summary>
    /// Represents an element that can be swiped horizontally.
    /// </summary>
    internal interface ISwipeTouchableElement : ITouchableElement
    {
        #region Properties

        bool CanSwipeHorizontally { get; }

        bool CanSwipeVertically { get; }

        #endregion

        #region Methods

        void SwipeStarted(SwipeStartedArguments args);

        /// <summary>
        /// Horizontal and vertical moves come through separate methods that both take
        /// SwipeArguments.
        /// </summary>
        void HorizontalSwipe(SwipeArguments args);

        void VerticalSwipe(SwipeArguments args);

        void SwipeFinished(SwipeFinishedArguments args);

        #endregion
    }
}
