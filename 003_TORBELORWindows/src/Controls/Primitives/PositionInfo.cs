/*
 * Holds a row and column pair as two settable integers, with no checks on their values.
 */
#region References

using System.Windows;
using System.Windows.Controls;

#endregion

namespace TORBELOR.Windows.Controls.Primitives
{
    internal class PositionInfo
    {
        public int Row
        {
            get;
            set;
        }

        public int Column
        {
            get;
            set;
        }
    }
}
