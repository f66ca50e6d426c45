namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Where the user may drag the tiles of a <see cref="RadTileList"/>.
    /// </summary>
    public enum TileReorderMode
    {
        /// <summary>The tiles cannot be dragged.</summary>
        None,

        /// <summary>A tile can be dragged to another place in its own group.</summary>
        InGroup,

        /// <summary>A tile can be dragged into another group as well.</summary>
        BetweenGroups
    }
}
