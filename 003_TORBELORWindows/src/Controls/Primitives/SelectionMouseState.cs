namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// A value indicating which mouse button is pressed.
    /// </summary>
    public enum SelectionMouseState
    {
        /// <summary>
        /// Left button is pressed.
        /// </summary>
        Left,

        /// <summary>
        /// Right button is pressed.
        /// </summary>
        Right
    }
}
