/*
 * Thumb positions: NONE is -1, then eight edges and corners, then Title.
 */
namespace TORBELOR.Windows.Controls
{
    public enum ThumbType
    {
        NONE = -1,

        NorthWest,

        NorthEast,

        SouthEast,

        SouthWest,

        West,

        North,

        East,

        South,

        Title
    }
}
