using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Slider
{
    /// <summary>
    /// The data of RadSlider's DragCompleted event: the thumb's move, whether the drag was canceled,
    /// and the slider's value and selection.
    /// </summary>
    public class RadDragCompletedEventArgs : DragCompletedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadDragCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="horizontalChange">The horizontal move of the thumb.</param>
        /// <param name="verticalChange">The vertical move of the thumb.</param>
        /// <param name="value">The slider's value.</param>
        /// <param name="selectionStart">The slider's selection start.</param>
        /// <param name="selectionEnd">The slider's selection end.</param>
        /// <param name="canceled">Whether the drag was canceled.</param>
        public RadDragCompletedEventArgs(double horizontalChange, double verticalChange, double value, double selectionStart, double selectionEnd, bool canceled)
            : base(horizontalChange, verticalChange, canceled)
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
