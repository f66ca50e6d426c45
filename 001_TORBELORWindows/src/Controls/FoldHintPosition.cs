namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the position of the fold hint.
    /// </summary>
    public enum FoldHintPosition
    {
        /// <summary>Fold hint is at the top of pages.</summary>
        Top,

        /// <summary>Fold hint is at the bottom of pages.</summary>
        Bottom
    }
}
