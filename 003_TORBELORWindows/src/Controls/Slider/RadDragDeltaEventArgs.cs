using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Slider
{
    /// <summary>
    /// The data of RadSlider's DragDelta event: the thumb's move, and the slider's value and selection after it.
    /// </summary>
    public class RadDragDeltaEventArgs : DragDeltaEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadDragDeltaEventArgs"/> class.
        /// </summary>
        /// <param name="horizontalChange">The horizontal move of the thumb.</param>
        /// <param name="verticalChange">The vertical move of the thumb.</param>
        /// <param name="value">The slider's value.</param>
        /// <param name="selectionStart">The slider's selection start.</param>
        /// <param name="selectionEnd">The slider's selection end.</param>
        public RadDragDeltaEventArgs(double horizontalChange, double verticalChange, double value, double selectionStart, double selectionEnd)
            : base(horizontalChange, verticalChange)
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
