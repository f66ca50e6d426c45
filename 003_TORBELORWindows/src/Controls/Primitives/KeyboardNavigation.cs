/*
 * Moves a highlight through a list control's items, landing only on indexes that IsSelectableIndex
 * accepts. Each Navigate method picks a target with GetNextSelectableIndex or
 * GetPreviousSelectableIndex. NavigateTo then scrolls that index into view and raises
 * HighlightedIndexChanged with the index and key. A step past the selectable entries falls back to
 * the last or first selectable index, and -1 means none is selectable, in which case nothing is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Primitives
{
    // Keyboard navigation is only done when the control items are not virtualized
    public class KeyboardNavigation
    {
        private IListControl listControl;
        internal event KeyboardNavigationEventHandler HighlightedIndexChanged;
        
        /// <summary>
        /// May be called with indexes outside the list, such as 0 on an empty list, Items.Count
        /// during the fallback search, or whatever NavigateToIndex receives.
        /// </summary>
        public Func<int, bool> IsSelectableIndex { get; set; }

        public KeyboardNavigation(IListControl control, Func<int, bool> isSelectableIndex)
        {
            this.listControl = control;
            this.IsSelectableIndex = isSelectableIndex;
        }

        public void NavigateToIndex(int index, Key key = Key.None)
        {
            // An unselectable target moves forward to the next selectable index, or to the last
            // selectable one when none follows.
            if (!this.IsSelectableIndex(index))
            {
                index = this.GetNextSelectableIndex(index);
            }
            this.NavigateTo(index, key);
        }

        public void NavigateFirst(Key key = Key.None)
        {
            // Starting at -1 makes index 0 the first candidate, because the search steps one past
            // its start.
            int index = this.GetNextSelectableIndex(-1);
            this.NavigateTo(index, key: key);
        }

        public void NavigateLast(Key key = Key.None)
        {
            // Starting at Items.Count makes the last index the first candidate.
            int index = this.GetPreviousSelectableIndex(this.listControl.Items.Count);
            this.NavigateTo(index, key: key);
        }

        public void NavigateNext(int startIndex, int increment, Key key = Key.None)
        {
            var index = this.GetNextSelectableIndex(startIndex, increment);
            this.NavigateTo(index, key: key);
        }

        public void NavigatePrevious(int startIndex, int increment, Key key = Key.None)
        {
            var index = this.GetPreviousSelectableIndex(startIndex, increment);
            this.NavigateTo(index, key: key);
        }

        /// <summary>
        /// Steps back skip indexes from current and takes the nearest selectable index at or before
        /// that point. If there is none, it falls back to the first selectable index, which may lie
        /// after current, and returns -1 only when nothing is selectable. Example: current 5, skip
        /// 1, index 4 unselectable and 3 selectable gives 3.
        /// </summary>
        public int GetPreviousSelectableIndex(int current, int skip = 1)
        {
            int index = PreviousSelectable(current, skip);
            if (!this.IsSelectableIndex(index))
            {
                index = NextSelectable(0, 0); // Get first
                if (!this.IsSelectableIndex(index))
                {
                    // No selectable items of the right type
                    return -1;
                }
                return index;
            }
            return Math.Min(current, index);
        }

        /// <summary>
        /// Steps forward skip indexes, clamped to the last index, and takes the first selectable
        /// one from there. With no such index, it falls back to the last selectable index, or -1
        /// when none exists. Example: with 10 items, current 2 and skip 20 clamp to index 9.
        /// </summary>
        public int GetNextSelectableIndex(int current, int skip = 1)
        {
            int index = NextSelectable(current, skip);
            if (index < current || !this.IsSelectableIndex(index))
            {
                index = PreviousSelectable(this.listControl.Items.Count, 0); // Get last
                if (!this.IsSelectableIndex(index)) 
                {
                    // No selectable items of the right type
                    return -1;
                }
                return index;
            }
            return Math.Max(index, current);
        }

        /// <summary>
        /// Keeps indexes 0..current-skip and returns the last selectable one, or 0 when none is,
        /// which callers re-check. Max(1, …) keeps index 0 in range when skip reaches past the
        /// start; for example, current 3 and skip 5 leave only 0.
        /// </summary>
        private int PreviousSelectable(int current, int skip)
        {
            // Valid (unskipped) selectable indices are between 0 and the current
            // selectable indices are the valid indices in which IsSelectableIndex returns true
            // unconstrained index returns the range of indices based on the skip
            // max(1,...) enforces the fact that there must be at least one selectable index to the left of current
            return new IndexIterator(0, current)
                .Take(Math.Max(1, current - skip + 1))
                .LastOrDefault(this.IsSelectableIndex); 
        }

        /// <summary>
        /// Walks current through the last index, skipping skip entries but never past the last one,
        /// and returns the first selectable index, or 0 when none is.
        /// </summary>
        private int NextSelectable(int current, int skip)
        {
            // Valid (unskipped) selectable indices are between current and the max index
            // selectable indices are the valid indices in which IsSelectableIndex returns true
            // unconstrained index returns the range of indices based on the skip
            // min(length-1,...) enforces the fact that there must be at least one selectable index to the right of current
            var unconstrainedIndices = new IndexIterator(current, listControl.Items.Count-1);
            return unconstrainedIndices
                .Skip(Math.Min(unconstrainedIndices.Count-1, skip))
                .FirstOrDefault(this.IsSelectableIndex); 
        }

        private void NavigateTo(int index, Key key = Key.None)
        {
            // Out-of-range indexes, including the -1 no-selection result, are dropped without
            // scrolling or raising the event.
            if (index > -1 && index < listControl.Items.Count)
            {
                this.listControl.ScrollIntoView(index);
                this.HighlightedIndexChanged(this, new KeyboardNavigationEventArgs(index, key));
            }
        }

        // Internal class needed to allow general indexing functions be easier to test with unit testing
        // Properties and methods dont need to be internal
        internal class IndexIterator : IEnumerable<int>
        {
            IEnumerable<int> enumerable;
            int count;

            public IndexIterator(int start, int end)
            {
                // Both ends are inclusive, so (2, 5) yields 2, 3, 4, 5. Max(0, …) turns an end
                // before the start into an empty range.
                count = Math.Max(0, end - start + 1);
                enumerable = Enumerable.Range(start, count);
            }

            public int Count { get { return this.count; } }

            public IEnumerator<int> GetEnumerator()
            {
                return this.enumerable.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }

        internal delegate void KeyboardNavigationEventHandler(object sender, KeyboardNavigationEventArgs args);
    }

    internal class KeyboardNavigationEventArgs : EventArgs
    {
        public KeyboardNavigationEventArgs(int highlightedIndex) : this(highlightedIndex, Key.None)
        {
            this.HighlightedIndex = highlightedIndex;
        }

        public KeyboardNavigationEventArgs(int highlightedIndex, Key key)
        {
            this.HighlightedIndex = highlightedIndex;
            this.Key = key;
        }

        public int HighlightedIndex { get; private set; }
        public Key Key { get; private set; }
    }
}
