namespace TORBELOR.Windows.Input.Touch.Data
{
    /// <summary>
    /// Describes the possible pinch directions
    /// </summary>
    internal enum PinchDirection
    {
        /// <summary>
        /// Two or more zoom touchpoints are coming together
        /// </summary>
        In,

        /// <summary>
        /// Two or more zoom touchpoints are going further apart from each other.
        /// </summary>
        Out
    }
}
