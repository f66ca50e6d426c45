using System.Windows;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers
{
    internal interface ISwipeGestureHandler
    {
        #region Properties

        ISwipeTouchableElement TouchableElement { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Called when the gesture is initialized
        /// </summary>
        void SwipeStarted(Point point);

        /// <summary>
        /// Called when translation delta changes
        /// </summary>
        void Swipe(Point point);

        /// <summary>
        /// Called when the gesture is completed
        /// </summary>
        void SwipeFinished(Point point);

        /// <summary>
        /// Called when swipe has been cancelled
        /// </summary>
        bool CancelSwipe();

        #endregion
    }
}
