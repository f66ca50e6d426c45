/*
 * Computes keyboard paging targets and scroll offsets for a stack panel whose scroll offsets count
 * items, not pixels. Offset and Extent read the vertical or horizontal values from the scrolling
 * info, depending on orientation, and GetVisibleItemsCount decides how many items fill the panel.
 * Each page method first checks whether the focused index sits on the matching viewport edge or
 * outside the viewport, and only then moves by a whole page; otherwise it jumps to that edge.
 * GetOffsets returns the item offset that brings an index into view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class VirtualizingStackPanelHelper : IPanelKeyboardHelper
    {
        private readonly IScrollingInfo scrollingInfo;
        private readonly Orientation orientation;

        public VirtualizingStackPanelHelper(IPanelHelper panelHelper, IScrollingInfo scrollingInfo, Orientation orientation = Orientation.Vertical)
        {
            this.scrollingInfo = scrollingInfo;
            PanelHelper = panelHelper;
            this.orientation = orientation;
        }

        public IPanelHelper PanelHelper { get; set; }

        int IPanelKeyboardHelper.GetPageUpIndex(int fromIndex)
        {
            // Truncating Offset matches it to an item index: with Offset 10 and 5 visible items,
            // index 10 is the top edge, so a page up from 10 moves a whole page, while from 12 it
            // goes to 10.
            var changeViewPort = (int) Offset == fromIndex || !IsInTheViewport(fromIndex);
            return CalculatePageUpIndex(fromIndex, changeViewPort);
        }

        int IPanelKeyboardHelper.GetPageDownIndex(int fromIndex)
        {
            // The last visible index is Offset + count - 1: with Offset 10 and 5 visible, 14 is
            // the bottom edge, so from 14 the page moves, while from 12 it stops at 14.
            var changeViewPort = (int) (Offset + GetVisibleItemsCount()) - 1 ==
                                 fromIndex || !IsInTheViewport(fromIndex);
            return CalculatePageDownIndex(fromIndex, changeViewPort);
        }

        double IPanelKeyboardHelper.GetVerticalOffsetForTouch()
        {
            // The scroll offset is in items, so it is truncated to whole items and multiplied by
            // the first child's desired height to give pixels; every item is treated as being as
            // tall as the first.
            return (int) scrollingInfo.VerticalOffset*PanelHelper.DesiredSizeAt(0).Height;
        }

        double IPanelKeyboardHelper.GetHorizontalOffsetForTouch()
        {
            return (int) scrollingInfo.HorizontalOffset*PanelHelper.DesiredSizeAt(0).Width;
        }

        Point IPanelKeyboardHelper.GetOffsets(int index)
        {
            if (orientation == Orientation.Vertical)
            {
                // Only an index inside the extent and outside the viewport moves the view;
                // otherwise the current offsets come back unchanged.
                if ((index >= 0 && index < scrollingInfo.ExtentHeight) && !IsInTheViewport(index))
                {
                    // Above the viewport, the index becomes the new first visible item.
                    if (scrollingInfo.VerticalOffset > index)
                    {
                        return new Point(scrollingInfo.HorizontalOffset, index);
                    }
                    // Below the viewport, the offset makes the index the last visible item: with 5
                    // visible items, index 20 gives offset 16, showing 16 through 20.
                    return new Point(scrollingInfo.HorizontalOffset,
                        index - GetVisibleItemsCount() + 1);
                }
            }
            else
            {
                if ((index >= 0 && index < scrollingInfo.ExtentWidth) && !IsInTheViewport(index))
                {
                    if (scrollingInfo.HorizontalOffset > index)
                    {
                        return new Point(index, scrollingInfo.VerticalOffset);
                    }
                    return
                        new Point(
                            index - GetVisibleItemsCount() + 1, scrollingInfo.VerticalOffset);
                }
            }

            return new Point(scrollingInfo.HorizontalOffset, scrollingInfo.VerticalOffset);
        }

        private int CalculatePageDownIndex(int fromIndex, bool changeViewPort)
        {
            if (!changeViewPort)
            {
                return (int) (Offset + GetVisibleItemsCount()) -1;
            }

            // Clamped to the last item: with Extent 18, 5 visible items and fromIndex 15, the
            // result 20 becomes 17.
            var newIndex = fromIndex + GetVisibleItemsCount();
            if (newIndex >= Extent)
            {
                newIndex = (int) Extent -1;
            }
            return newIndex;
        }

        private int CalculatePageUpIndex(int fromIndex, bool changeViewPort)
        {
            if (!changeViewPort)
            {
                return
                    (int) Offset;
            }

            // From 3 with 5 visible items, -2 clamps to 0.
            var newIndex = fromIndex - GetVisibleItemsCount();
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            return newIndex;
        }

        /// <summary>
        /// Determines whether [is in the viewport] [the specified index].
        /// </summary>
        /// <param name="index">The index of the item to check.</param>
        public bool IsInTheViewport(int index)
        {
            // Inclusive range from Offset to Offset + count - 1; a fractional offset such as 10.5
            // excludes index 10.
            return (index >= Offset) &&
                   (index <= Offset + GetVisibleItemsCount() - 1);
        }

        private double Offset
        {
            get { return orientation == Orientation.Vertical ? scrollingInfo.VerticalOffset : scrollingInfo.HorizontalOffset; }
        }

        private double Extent
        {
            get { return orientation == Orientation.Vertical ? scrollingInfo.ExtentHeight : scrollingInfo.ExtentWidth; }
        }

        private int GetVisibleItemsCount()
        {
            if (orientation == Orientation.Vertical)
            {
                double totalHeight = 0;
                // Counts children, starting from the first, whose summed desired heights fit
                // within the panel's Height, stopping at the first that would overflow; for
                // example Height 100 with items 30 high gives 3.
                for (var i = 0; i < PanelHelper.Children.Count; i++)
                {
                    if (totalHeight + PanelHelper.DesiredSizeAt(i).Height > PanelHelper.Height)
                    {
                        return i;
                    }
                    totalHeight += PanelHelper.DesiredSizeAt(i).Height;
                }
                return PanelHelper.Children.Count;
            }

            double totalWidth = 0;
            for (var i = 0; i < PanelHelper.Children.Count; i++)
            {
                if (totalWidth + PanelHelper.DesiredSizeAt(i).Width > PanelHelper.Width)
                {
                    return i;
                }
                totalWidth += PanelHelper.DesiredSizeAt(i).Width;
            }
            return PanelHelper.Children.Count;
        }

        internal class TestHooker
        {
            private readonly VirtualizingStackPanelHelper helper;

            /// <summary>
            /// Always builds a vertically oriented helper and exposes its explicit interface
            /// members and private page calculations.
            /// </summary>
            public TestHooker(IPanelHelper panelHelper, IScrollingInfo scrollingInfo)
            {
                helper = new VirtualizingStackPanelHelper(panelHelper, scrollingInfo);
            }

            public int GetPageUpIndex(int fromIndex)
            {
                return ((IPanelKeyboardHelper) helper).GetPageUpIndex(fromIndex);
            }

            public int GetPageDownIndex(int fromIndex)
            {
                return ((IPanelKeyboardHelper) helper).GetPageDownIndex(fromIndex);
            }

            public Point GetOffSets(int index)
            {
                return ((IPanelKeyboardHelper) helper).GetOffsets(index);
            }

            public int CalculatePageDownIndex(int fromIndex, bool changeViewPort)
            {
                return helper.CalculatePageDownIndex(fromIndex, changeViewPort);
            }

            public int CalculatePageUpIndex(int fromIndex, bool changeViewPort)
            {
                return helper.CalculatePageUpIndex(fromIndex, changeViewPort);
            }
        }
    }
}
