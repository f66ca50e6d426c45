/*
 * Pairs a child element with a non-negative index; equality and hashing use the index alone.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class ChildIndexPair
    {
        public ChildIndexPair(UIElement child, int index)
        {
            // Only negative values throw; index 0 is accepted.
            if (index < 0)
            {
                throw new ArgumentException("Index must be greater than zero.", "index");
            }

            this.Child = child;
            this.Index = index;
        }

        public UIElement Child { get; set; }

        public int Index { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ChildIndexPair;

            // Two pairs with the same index but different children compare equal.
            return other != null && this.Index == other.Index;
        }

        public override int GetHashCode()
        {
            return this.Index.GetHashCode();
        }
    }
}
