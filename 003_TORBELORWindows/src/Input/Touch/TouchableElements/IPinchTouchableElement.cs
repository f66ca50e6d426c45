using TORBELOR.Windows.Input.Touch.Arguments;

namespace TORBELOR.Windows.Input.Touch.TouchableElements
{
    /// <summary>
    /// Represents an element that can be zoomed with a pinch gesture
    /// </summary>
    internal interface IPinchTouchableElement : ITouchableElement
    {
        #region Properties

        bool CanPinch { get; }

        #endregion

        #region Methods

        void PinchStarted(PinchStardedArguments args);

        void Pinch(PinchArguments args);

        void PinchFinished(PinchFinishedArguments args);

        #endregion
    }
}
