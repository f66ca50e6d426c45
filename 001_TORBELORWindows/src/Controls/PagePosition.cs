namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the position of a page.
    /// </summary>
    public enum PagePosition
    {
        /// <summary>The page is on the left.</summary>
        Left = 0,

        /// <summary>The page is on the right.</summary>
        Right = 1,
    }
}
