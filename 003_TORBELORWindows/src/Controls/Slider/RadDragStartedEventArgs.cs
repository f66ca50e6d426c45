using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Slider
{
    /// <summary>
    /// The data of RadSlider's DragStarted event: the thumb's offsets, and the slider's value and selection.
    /// </summary>
    public class RadDragStartedEventArgs : DragStartedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadDragStartedEventArgs"/> class.
        /// </summary>
        /// <param name="horizontalOffset">The horizontal offset of the mouse in the thumb.</param>
        /// <param name="verticalOffset">The vertical offset of the mouse in the thumb.</param>
        /// <param name="value">The slider's value.</param>
        /// <param name="selectionStart">The slider's selection start.</param>
        /// <param name="selectionEnd">The slider's selection end.</param>
        public RadDragStartedEventArgs(double horizontalOffset, double verticalOffset, double value, double selectionStart, double selectionEnd)
            : base(horizontalOffset, verticalOffset)
        {
            this.Value = value;
            this.SelectionStart = selectionStart;
            this.SelectionEnd = selectionEnd;
        }

        /// <summary>
        /// Gets the slider's value.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// Gets the slider's selection start.
        /// </summary>
        public double SelectionStart { get; }

        /// <summary>
        /// Gets the slider's selection end.
        /// </summary>
        public double SelectionEnd { get; }
    }
}
