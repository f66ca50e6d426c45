namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The size of a <see cref="Tile"/> in places of the tile list: Single takes 1x1 places, Double
    /// 1x2 and Quadruple 2x2.
    /// </summary>
    public enum TileType
    {
        Single,
        Double,
        Quadruple
    }
}
