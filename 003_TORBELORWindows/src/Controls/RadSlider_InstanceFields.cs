using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls
{
    public partial class RadSlider
    {
        /// <summary>
        /// RepeatButton used to decrease the slider range value.
        /// </summary>
        private RepeatButton largeDecrease;
        
        /// <summary>
        /// RepeatButton used to increase the slider range value.
        /// </summary>
        private RepeatButton largeIncrease;
        
        /// <summary>
        /// Thumb used to manipulate the slider value.
        /// </summary>
        private Thumb singleThumb;
        
        /// <summary>
        /// RepeatButton used to decrease the slider value.
        /// </summary>
        private RepeatButton decreaseButton;
        
        /// <summary>
        /// RepeatButton used to increase the slider value.
        /// </summary>
        private RepeatButton increaseButton;

        /// <summary>
        /// Thumb used to manipulate the lower limit of the selection range.
        /// </summary>
        private Thumb rangeStartThumb;

        /// <summary>
        /// Thumb used to drag the selection range intact.
        /// </summary>
        private Thumb rangeMiddleThumb;

        /// <summary>
        /// Thumb used to manipulate the upper limit of the selection range.
        /// </summary>
        private Thumb rangeEndThumb;

        /// <summary>
        /// UIElement that represents a track. It is placed underneath the thumb.
        /// </summary>
        private FrameworkElement track;

        /// <summary>
        /// The TickBar placed above the track.
        /// </summary>
        private RadTickBar topTickBar;

        /// <summary>
        /// The TickBar placed below the track.
        /// </summary>
        private RadTickBar bottomTickBar;

        /// <summary>
        /// Determines if the thumb is visible.
        /// </summary>
        private Visibility thumbVisibility;

        /// <summary>
        /// The deferred value that will be applied when the drag completes.
        ///  The RadSlider binds to this value when the deferrend draggging is enabled.
        /// </summary>
        private double deferredValue;

        /// <summary>
        /// The deferred selection start that will be applied when the drag completes.
        /// The RadSlider binds to this value when the deferrend draggging is enabled.
        /// </summary>
        private double deferredSelectionStart;

        /// <summary>
        /// The deferred selection end that will be applied when the drag completes.
        /// The RadSlider binds to this value when the deferrend draggging is enabled.
        /// </summary>
        private double deferredSelectionEnd;

        /// <summary>
        /// Indicates if there is a drag in progress.
        /// </summary>
        private bool isDragging;

        /// <summary>
        /// The length minus the thumb size (so that the sliders doesn't jump out when at the extremes.
        /// </summary>
        private double baseTrackLength;

        private bool wasMiddleThumbDragInitiated = false;
    }
}
