namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies when the page fold is shown.
    /// </summary>
    public enum PageFoldVisibility
    {
        /// <summary>The fold is shown when the pointer enters the fold area.</summary>
        OnFoldEnter = 0,

        /// <summary>The fold is shown when the pointer enters the page.</summary>
        OnPageEnter = 1,

        /// <summary>The fold is never shown.</summary>
        Never = 2,
    }
}
