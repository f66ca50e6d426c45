namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies whether an overflow button is visible and how it behaves.
    /// </summary>
    public enum OverflowMode
    {
        /// <summary>
        /// The overflow  button is displayed when the OnGripper panel width which holds the ToobarItems is larger then that the RadToolbar or the RadMenu.
        /// </summary>
        AsNeeded = 0,

        /// <summary>
        /// The overflow button is displayed and it is visible.
        /// </summary>
        Always = 1,

        /// <summary>
        /// The overflow button is not displayed.
        /// </summary>
        Never = 2
    }
}
