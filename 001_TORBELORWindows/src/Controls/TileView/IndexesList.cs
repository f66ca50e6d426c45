/*
 * Keeps a list of hidden item indexes plus one visible index held apart from the list. Calling Add
 * with isVisible true only replaces VisibleItem; otherwise the index is appended unless it is
 * already present.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls.TileView
{
    internal class IndexesList : List<int>
    {
        internal int VisibleItem { get; set; }

        internal void Add(int item, bool isVisible)
        {
            if (isVisible)
            {
                VisibleItem = item;
            }
            else
            {
                if (Contains(item))
                {
                    return;
                }

                base.Add(item);
            }
        }
    }
}
