/*
 * Four directions stored as integers: Left 0, Right 1, Up 2, Down 3.
 */
namespace TORBELOR.Windows.Controls
{
    public enum Direction : int
    {
        Left = 0,

        Right = 1,

        Up = 2,

        Down = 3,
    }
}
