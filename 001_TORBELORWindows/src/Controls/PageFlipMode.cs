namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies how a page is flipped by the user.
    /// </summary>
    public enum PageFlipMode
    {
        /// <summary>Pages are not flipped on click.</summary>
        None = 0,

        /// <summary>A page is flipped on single click.</summary>
        SingleClick = 1,

        /// <summary>A page is flipped on double click.</summary>
        DoubleClick = 2,
    }
}
