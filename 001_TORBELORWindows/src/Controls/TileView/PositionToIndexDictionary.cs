/*
 * Keeps the slot layout of a tile panel. Each key is a display position, and its value holds the
 * item index shown there plus the indexes of hidden items parked at that slot; a separate list
 * holds every hidden index. Reset builds a one-to-one layout. AddIndex and RemoveIndex renumber
 * stored indexes and ripple visible items along later positions. ChangeVisibility parks or
 * restores an item and shifts the ones after it, and ChangePosition swaps two visible items. Keys
 * are expected to run from 0 to Count - 1, which AllIndexes and the add and remove steps rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Controls.TileView
{
    /// <summary>
    /// An entry whose VisibleItem is -1 is an empty slot. A hidden index stays in the list of the
    /// position where it was hidden.
    /// </summary>
    internal class PositionToIndexDictionary : Dictionary<int, IndexesList>
    {
        public PositionToIndexDictionary()
            : base()
        {
            this.InvisibleIndexes = new List<int>();
        }

        /// <summary>
        /// Every hidden item index, renumbered through UpdateInvisibleIndexes whenever items are
        /// inserted or removed.
        /// </summary>
        internal List<int> InvisibleIndexes { get; private set; }

        /// <summary>
        /// Returns the position whose visible item or hidden list holds the index, or -1 if none
        /// does. Indexes above 100 are searched in 100-wide windows moving outward from the index
        /// itself; smaller ones use a full scan.
        /// </summary>
        internal int GetPositionFromIndex(int index)
        {
            int result = -1;

            // Fast path: when no hidden items or moves come before it, an item sits at the
            // position equal to its index.
            if (this.ContainsKey(index))
            {
                if (this[index].VisibleItem == index || this[index].Contains(index))
                {
                    return index;
                }
            }

            if (index > 100)
            {
                bool lessPositionsChecked = false;
                bool morePositionsChecked = false;
                int range = 100;
                int step = 1;

                // check in intervals of one hundred if the index is visible and its position in the dictionary
                while (result == -1 && (!lessPositionsChecked || !morePositionsChecked))
                {
                    if (!lessPositionsChecked)
                    {
                        // Lower window example with index 250: step 1 scans 150 to 249 and step 2
                        // scans 50 to 149. Step 3 clamps the start to 0, scans 0 to 99 and marks
                        // the lower side done.
                        int startPos = (index - (range * step) > 0) ? index - (range * step) : 0;
                        result = this.GetPositionWithRangeSearch(startPos, range, index);
                        if (startPos == 0)
                        {
                            lessPositionsChecked = true;
                        }
                    }

                    if (!morePositionsChecked && result == -1)
                    {
                        // The upper window starts at the index on step 1 and moves 100 higher each
                        // step. Once index plus the step span reaches Count, it snaps to the last
                        // 100 positions and the upper side is done. With 500 positions and index
                        // 250, the steps scan 250 to 349, 350 to 449, then 400 to 499.
                        int endPos = ((index + (range * step)) < this.Count) ? index + (range * (step - 1)) : this.Count - range;
                        result = this.GetPositionWithRangeSearch(endPos, range, index);
                        if (endPos == this.Count - range)
                        {
                            morePositionsChecked = true;
                        }
                    }

                    step++;
                }
            }
            else
            {
                // The first position that shows or parks the index wins.
                foreach (KeyValuePair<int, IndexesList> position in this)
                {
                    if (position.Value.VisibleItem == index || position.Value.Contains(index))
                    {
                        result = position.Key;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Scans keys startPos through startPos + range - 1, skipping keys that are not present.
        /// Returns the first key whose visible item or hidden list holds the index, else -1.
        /// </summary>
        private int GetPositionWithRangeSearch(int startPos, int range, int index)
        {
            int result = -1;

            for (int j = startPos; j < startPos + range; j++)
            {
                if (this.ContainsKey(j))
                {
                    if (this[j].VisibleItem == index || this[j].Contains(index))
                    {
                        result = j;
                        break;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Lists the hidden indexes at a position followed by its visible item when it has one. A
        /// position outside 0 to Count - 1 yields an empty list.
        /// </summary>
        internal List<int> AllIndexes(int position)
        {
            if (position >= this.Count || position < 0)
            {
                return new List<int>();
            }

            List<int> result = this[position].ToList();

            if (this[position].VisibleItem > -1)
            {
                result.Add(this[position].VisibleItem);
            }

            return result;
        }

        /// <summary>
        /// Swaps only the visible items of two positions; hidden lists stay where they are. If
        /// either position lies beyond the highest one showing an item, the call does nothing.
        /// </summary>
        internal void ChangePosition(int oldPosition, int newPosition)
        {
            if (newPosition < 0 ||
                newPosition > this.GetMaxVisiblePosition() ||
                oldPosition < 0 ||
                oldPosition > this.GetMaxVisiblePosition())
            {
                return;
            }

            int temp = this[oldPosition].VisibleItem;
            this[oldPosition].VisibleItem = this[newPosition].VisibleItem;
            this[newPosition].VisibleItem = temp;            
        }

        internal void ChangeVisibility(int index, int position, bool isVisible)
        {
            // Clamps the target to 0 through one past the last occupied position, so items stay
            // packed. With the last visible item at position 3, a request for 7 becomes 4.
            int newPosition = Math.Min(this.GetMaxVisiblePosition() + 1, position);
            newPosition = Math.Max(newPosition, 0);

            if (!isVisible)
            {
                this.InvisibleIndexes.Add(index);
            }
            else
            {
                this.InvisibleIndexes.Remove(index);
            }

            // Before showing, the index is removed from whichever hidden list parked it, so it is
            // not counted at two positions.
            if (isVisible)
            {
                this.RemoveLostIndex(index);
            }

            int item = -1;
            if (isVisible)
            {
                item = this[newPosition].VisibleItem;
                this[newPosition].Remove(index);
                this[newPosition].VisibleItem = index;
            }
            else
            {
                this[newPosition].VisibleItem = -1;
                this[newPosition].Add(index, false);
            }

            // Shifts later visible items: showing pushes each one up a position, while hiding
            // pulls each one down and empties the last position. With a, b, c, d at 0 to 3, hiding
            // b gives a, c, d, empty, and showing b again at 1 restores a, b, c, d. Only
            // VisibleItem values change, so the dictionary's entries are not altered during
            // enumeration. The ripple takes entries in ascending key order.
            foreach (KeyValuePair<int, IndexesList> pair in this.Where(p => p.Key > newPosition))
            {
                if (isVisible)
                {
                    int nextItem = pair.Value.VisibleItem;
                    pair.Value.VisibleItem = item;
                    item = nextItem;
                }
                else
                {
                    this[pair.Key - 1].VisibleItem = pair.Value.VisibleItem;

                    if (pair.Key == this.Count - 1)
                    {
                        this[pair.Key].VisibleItem = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every position showing the index, leaving the slot empty rather than shifting
        /// later items.
        /// </summary>
        internal void RemoveLostVisibleIndex(int index)
        {
            foreach (IndexesList list in this.Values)
            {
                if (list.VisibleItem == index)
                {
                    list.VisibleItem = -1;
                }
            }
        }

        private void RemoveLostIndex(int index)
        {
            foreach (IndexesList list in this.Values)
            {
                if (list.Contains(index))
                {
                    list.Remove(index);
                }
            }
        }

        /// <summary>
        /// Highest key whose VisibleItem is not negative, or -1 when no position shows an item.
        /// </summary>
        private int GetMaxVisiblePosition()
        {
            IEnumerable<KeyValuePair<int, IndexesList>> visiblePositions = this.Where(p => p.Value.VisibleItem >= 0);
            int result = -1;

            if (this.Where(p => p.Value.VisibleItem >= 0).Count() > 0)
            {
                result = visiblePositions.Max(p => p.Key);
            }

            return result;
        }

        /// <summary>
        /// The new item's position is its index minus the hidden indexes below it, so inserting
        /// index 5 while 1 and 3 are hidden puts it at position 3. An empty slot is appended first
        /// so the ripple has room at the end. Stored indexes are renumbered before the new index is
        /// added, so the new index itself is not shifted.
        /// </summary>
        internal void AddIndex(int index)
        {
            this.Add(this.Count, new IndexesList());
            
            int position = index - this.InvisibleIndexes.Where(i => i < index).Count();
            this.UpdatePositionToIndexMap(index, 1, position, true);
            this.UpdateInvisibleIndexes(index, 1);

            this[position].Add(index, true);
        }

        internal void Reset(int itemsCount)
        {
            this.Clear();
            this.InvisibleIndexes.Clear();
            for (int i = 0; i < itemsCount; i++)
            {
                this[i] = new IndexesList();
                this[i].Add(i, true);
            }
        }

        /// <summary>
        /// Frees the item's slot, or drops it from its hidden list and from InvisibleIndexes. It
        /// then renumbers higher indexes down by one and pulls later visible items down a position.
        /// Finally it deletes the last key, which for a visible item only repeats the one moved
        /// down before it.
        /// </summary>
        internal void RemoveIndex(int index)
        {
            bool isVisible = this.InvisibleIndexes.Contains(index) ? false : true;

            int position = GetPositionFromIndex(index);

            if (isVisible)
            {
                if (this.ContainsKey(position))
                {
                    this[position].VisibleItem = -1;
                }
            }
            else
            {
                if (this.ContainsKey(position))
                {
                    this[position].Remove(index);
                }
                this.InvisibleIndexes.Remove(index);
            }
                        
            this.UpdatePositionToIndexMap(index, -1, position, isVisible);
            this.UpdateInvisibleIndexes(index, -1);

            // remove the last position - the TileViewItem is removed from it, and any hidden
            // indexes parked there move to the position before it
            if (this.Count > 1)
            {
                foreach (int hiddenIndex in this[this.Count - 1].ToList())
                {
                    this[this.Count - 2].Add(hiddenIndex, false);
                }
            }

            this.Remove(this.Count - 1);
        }

        /// <summary>
        /// Adds offset to every stored index at or above the threshold. For a removal the threshold
        /// is raised by one, so removing index 4 turns 5 and 6 into 4 and 5 while lower indexes
        /// stay put.
        /// </summary>
        internal void UpdateAllIndexes(int index, int offset)
        {
            index += offset < 0 ? 1 : 0;
            foreach (IndexesList list in this.Values)
            {
                if (list.VisibleItem >= index)
                {
                    list.VisibleItem += offset;
                }

                for (int i = 0; i < list.Count; i++ )
                {
                    if (list[i] >= index)
                    {
                        list[i] += offset;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same renumbering rule as UpdateAllIndexes to InvisibleIndexes.
        /// </summary>
        private void UpdateInvisibleIndexes(int index, int offset)
        {
            index += offset < 0 ? 1 : 0;
            for (int k = 0; k < this.InvisibleIndexes.Count; k++)
            {
                if (this.InvisibleIndexes[k] >= index)
                {
                    this.InvisibleIndexes[k] += offset;
                }
            }
        }

        /// <summary>
        /// Renumbers indexes, then ripples the visible items after the position, but only when the
        /// item is visible. On removal each moves down one slot, overwriting the freed one; on
        /// insertion each moves up one slot, carrying the displaced item forward.
        /// </summary>
        private void UpdatePositionToIndexMap(int index, int offset, int position, bool isVisible)
        {
            this.UpdateAllIndexes(index, offset);

            if (!isVisible)
            {
                return;
            }
            
            int item = this[position].VisibleItem;
            foreach (KeyValuePair<int, IndexesList> pair in this.Where(p => p.Key > position))
            {
                if (offset < 0)
                {
                    this[pair.Key - 1].VisibleItem = pair.Value.VisibleItem;
                }
                else
                {
                    int nextItem = pair.Value.VisibleItem;
                    pair.Value.VisibleItem = item;
                    item = nextItem;
                }
            }
        }
    }
}
