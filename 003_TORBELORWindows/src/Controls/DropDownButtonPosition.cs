namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Determines the position of the DropDownToggleButton on the RadDropDownButton control
    /// </summary>
    public enum DropDownButtonPosition
    {
        /// <summary>
        /// The button is positioned on the right
        /// </summary>
        Right,

        /// <summary>
        /// The button is positioned on the bottom
        /// </summary>
        Bottom,

        /// <summary>
        /// The button is positioned on the left
        /// </summary>
        Left,

        /// <summary>
        /// The button is positioned on the top
        /// </summary>
        Top
    }
}
