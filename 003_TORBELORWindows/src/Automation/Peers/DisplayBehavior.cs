namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// An enumeration for toggling the watermark visibility
    /// </summary>
    public enum DisplayBehavior
    {
        /// <summary>
        /// Hides the watermark when the element get focus
        /// </summary>
        HiddenWhenFocused,
        /// <summary>
        /// Hides the watermark when the element is clicked
        /// </summary>
        HideOnClick,
        /// <summary>
        /// Hides the watermark when text is entered in the element
        /// </summary>
        HideOnTextEntered,
    }
}
