namespace TORBELOR.Windows.Controls.TreeView
{
    /// <summary>
    /// Specifies the direction to move the focus in.
    /// </summary>
    public enum FocusNavigationDirection
    {
        /// <summary>
        /// Move focus forward.
        /// </summary>
        Next,

        /// <summary>
        /// Move focus to the previous element.
        /// </summary>
        Previous,

        /// <summary>
        /// Move focus to the first element.
        /// </summary>
        First,

        /// <summary>
        /// Move focus to the last element.
        /// </summary>
        Last,

        /// <summary>
        /// Move focus to the element left of the current one.
        /// </summary>
        Left,

        /// <summary>
        /// Move focus to the element right of the current one.
        /// </summary>
        Right,

        /// <summary>
        /// Move focus to the element up from the current one.
        /// </summary>
        Up,

        /// <summary>
        /// Move focus to the element down from the current one.
        /// </summary>
        Down
    }
}
