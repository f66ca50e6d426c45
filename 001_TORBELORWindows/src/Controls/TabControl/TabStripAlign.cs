namespace TORBELOR.Windows.Controls.TabControl
{
    /// <summary>
    /// Describes possible tab strip alignments.
    /// </summary>
    public enum TabStripAlign
    {
        /// <summary>
        /// The TabStrip tabs are justified.
        /// </summary>
        Justify,

        /// <summary>
        /// The TabStrip tabs are centered.
        /// </summary>
        Center,

        /// <summary>
        /// The TabStrip tabs are aligned to the left.
        /// </summary>
        Left,

        /// <summary>
        /// The TabStrip tabs are aligned to the right.
        /// </summary>
        Right
    }
}
