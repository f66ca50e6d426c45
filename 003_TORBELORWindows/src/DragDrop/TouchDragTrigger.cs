namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// A value indicating when to start manipulation that triggers drag.
    /// </summary>
    public enum TouchDragTrigger
    {
        /// <summary>
        /// TapDown is used to trigger touch drag drop.
        /// </summary>
        TapDown,

        /// <summary>
        /// Tap and hold gesture is used to trigger touch drag drop.
        /// </summary>
        TapAndHold
    }
}
