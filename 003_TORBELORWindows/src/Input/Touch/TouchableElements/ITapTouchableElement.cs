using TORBELOR.Windows.Input.Touch.Arguments;

namespace TORBELOR.Windows.Input.Touch.TouchableElements
{
    /// <summary>
    /// Represents the basic methods of a tap touch-able element.
    /// </summary>
    internal interface ITapTouchableElement : ITouchableElement
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether a single tap can be performed on the element.
        /// </summary>
        bool CanTap { get; }

        /// <summary>
        /// Gets a value indicating whether tap-and-move can be performed on the element.
        /// </summary>		
        bool CanTapAndMove { get; }

        #endregion


        #region Methods

        /// <summary>
        /// The touch is initialized - called when the touch is performed on the element.
        /// Buffers tap args.
        /// </summary>        
        void TapDown(TapDownArguments args);

        /// <summary>
        /// Tap-and-move gesture has been performed.
        /// </summary>        
        void TapMove(TapMoveArguments args);

        /// <summary>
        /// A tap has been finished, either by single tap, or tap-and-hold gesture.
        /// </summary>        
        void TapUp(TapUpArguments args);

        #endregion
    }
}
