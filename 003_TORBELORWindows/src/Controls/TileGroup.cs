using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    ///  Represents logical group of Tiles inside the RadTileList control.
    /// </summary>
    public class TileGroup : IComparable
    {
        List<Tile> childElements;

        /// <summary>
        /// Gets or sets the position index of the group.
        /// </summary>
        public int? DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the header of the group displayed when the <see cref="RadTileList"/> is grouped.
        /// </summary>
        public object Header { get; set; }

        /// <summary>
        /// Gets the collection of items which belong to this group.
        /// </summary>
        internal List<Tile> ChildElements
        {
            get
            {
                if (this.childElements == null)
                {
                    this.childElements = new List<Tile>();
                }
                return this.childElements;
            }
        }

        IOrderedEnumerable<Tile> orderedChildElements;

        /// <summary>
        /// Gets a collection of the ordered child elements.
        /// </summary>
        internal IOrderedEnumerable<Tile> OrderedChildElements
        {
            get
            {
                if (this.orderedChildElements == null)
                {
                    this.orderedChildElements = this.ChildElements.OrderBy(t => t.DisplayIndex);
                }

                return this.orderedChildElements;
            }
        }

        #region IComparable Members

        /// <summary>
        /// Compares this instance against a given one.
        /// </summary>
        /// <param name="obj">The TileGroup instance.</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            TileGroup group = obj as TileGroup;

            if (group == null || Nullable.Compare(this.DisplayIndex, group.DisplayIndex) < 0)
            {
                return -1;
            }

            if (this.DisplayIndex == group.DisplayIndex)
            {
                return 0;
            }

            return 1;
        }

        #endregion

        /// <summary>
        /// Compare this with another object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>True of the objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            TileGroup compareGroup = obj as TileGroup;

            if (compareGroup == null)
            {
                return false;
            }

            return object.Equals(compareGroup.Header, this.Header) && compareGroup.DisplayIndex == this.DisplayIndex;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return string.Format("{0}_{1}", this.DisplayIndex, this.Header).GetHashCode();
        }

        /// <summary>
        /// Compares two TileGroups.
        /// </summary>
        /// <param name="left">The first group.</param>
        /// <param name="right">The second group.</param>
        /// <returns>True when the groups are unequal; else, false.</returns>
        public static bool operator !=(TileGroup left, TileGroup right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Compares two TileGroups.
        /// </summary>
        /// <param name="left">The first group.</param>
        /// <param name="right">The second group.</param>
        /// <returns>True when the groups are equal; else, false.</returns>
        public static bool operator ==(TileGroup left, TileGroup right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            if (((object)left == null) || ((object)right == null))
            {
                return false;
            }

            return left.DisplayIndex == right.DisplayIndex && object.Equals(left.Header, right.Header);
        }

        /// <summary>
        /// Compares two TileGroups.
        /// </summary>
        /// <param name="left">The first group.</param>
        /// <param name="right">The second group.</param>
        /// <returns>True when the DisplayIndex of the left one is higher than the right one, false otherwise.</returns>
        public static bool operator >(TileGroup left, TileGroup right)
        {
            return left.DisplayIndex > right.DisplayIndex;
        }

        /// <summary>
        /// Compares two TileGroups.
        /// </summary>
        /// <param name="left">The first group.</param>
        /// <param name="right">The second group.</param>
        /// <returns>True when the DisplayIndex of the left one is lower than the right one, false otherwise.</returns>
        public static bool operator <(TileGroup left, TileGroup right)
        {
            return left.DisplayIndex < right.DisplayIndex;
        }

        /// <summary>
        /// Gets the string representation of the header.
        /// </summary>
        /// <returns>The string representation of the header.</returns>
        public override string ToString()
        {
            if (this.Header != null)
            {
                return this.Header.ToString();
            }
            return base.ToString();
        }
    }
}
