using System.Windows.Input;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers
{
    internal interface IPinchGestureHandler
    {
        #region Properties

        IPinchTouchableElement TouchableElement { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Called when the gesture is initialized
        /// </summary>
        void PinchStarted(TouchPoint[] touchPoints);

        /// <summary>
        /// Called when translation delta changes
        /// </summary>
        void PinchDistanceChanged(TouchPoint[] touchPoints);

        /// <summary>
        /// Called when the gesture is completed
        /// </summary>
        void PinchFinished();

        #endregion
    }
}
