using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Represents a specialized IComparer that will compare two ControlPoint-s.
    /// </summary>
    public class ControlPointComparer : IComparer<ControlPoint>
    {
        /// <summary>
        /// Method that returns values that represents the relation between the parameter objects.
        /// </summary>
        /// <param name="x">First ControlPoint object.</param>
        /// <param name="y">Second ControlPoint object.</param>
        /// <returns>
        /// An integer is returned deriving from how the two ControlPoint's pathfraction compare.
        /// If the pathfraction at index 1 IS LESS than the pathfraction at index 2, then -1 is returned.
        /// If the pathfraction at index 1 IS GREATHER than the pathfraction at index 2, then 1 is returned.
        /// If they are equal - 0 is returned.
        /// </returns>
        public int Compare(ControlPoint x, ControlPoint y)
        {
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }

            if (y == null)
            {
                throw new ArgumentNullException("y");
            }

            return x.PathFraction.CompareTo(y.PathFraction);
        }
    }
}
