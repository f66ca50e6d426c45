/*
 * Computes keyboard paging targets and scroll offsets for a wrapping panel whose scroll offsets
 * are in pixels. IsInTheViewport compares each child's layout slot with the visible rectangle, and
 * the first and last fully visible children mark the viewport edges. A page request from a focused
 * index that is not on the matching edge jumps to that edge. Otherwise the page methods walk the
 * children, rebuilding rows from desired widths against the panel width until the accumulated row
 * height passes the viewport height. GetOffsets returns the pixel offsets that bring a child fully
 * into view.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class WrapPanelHelper : IPanelKeyboardHelper
    {
        private readonly IScrollingInfo scrollingInfo;

        internal WrapPanelHelper(IPanelHelper panelHelper, IScrollingInfo scrollingInfo)
        {
            this.scrollingInfo = scrollingInfo;
            PanelHelper = panelHelper;
        }

        public IPanelHelper PanelHelper { get; set; }

        int IPanelKeyboardHelper.GetPageUpIndex(int fromIndex)
        {
            // The index of the first fully visible child is the top edge; a focused index there,
            // or one not fully visible, moves a whole page.
            var changeViewPort = PanelHelper.Children.IndexOf(GetFirstContainerInViewport() as FrameworkElement) ==
                                 fromIndex || !IsInTheViewport(fromIndex);

            return CalculatePageUpIndex(fromIndex, changeViewPort);
        }

        int IPanelKeyboardHelper.GetPageDownIndex(int fromIndex)
        {
            var changeViewPort = PanelHelper.Children.IndexOf(GetLastContainerInViewport() as FrameworkElement) ==
                                 fromIndex || !IsInTheViewport(fromIndex);

            return CalculatePageDownIndex(fromIndex, changeViewPort);
        }

        Point IPanelKeyboardHelper.GetOffsets(int index)
        {
            // Indexes outside the children, or children already fully visible, leave the offsets
            // unchanged.
            if (index < 0 || index >= PanelHelper.Children.Count || (IsInTheViewport(index)))
            {
                return new Point(scrollingInfo.HorizontalOffset, scrollingInfo.VerticalOffset);
            }

            var slot = LayoutInformation.GetLayoutSlot(
                PanelHelper.Children[index] as FrameworkElement);
            // If the right or bottom edge is past the viewport, the child's far edges are aligned
            // with the viewport's far edges in both axes; for example, slot (200, 500) of size
            // 100x50 in a 300x200 viewport gives (0, 350). Otherwise the child lies above or to
            // the left, and its slot's top-left corner becomes the offset.
            if (slot.Left + PanelHelper.DesiredSizeAt(index).Width >
                scrollingInfo.HorizontalOffset + scrollingInfo.ViewportWidth ||
                slot.Top + PanelHelper.DesiredSizeAt(index).Height >
                scrollingInfo.VerticalOffset + scrollingInfo.ViewportHeight)
            {
                return new Point(slot.Left - scrollingInfo.ViewportWidth + PanelHelper.DesiredSizeAt(index).Width,
                    slot.Top - scrollingInfo.ViewportHeight + PanelHelper.DesiredSizeAt(index).Height);
            }
            return new Point(slot.Left, slot.Top);
        }

        double IPanelKeyboardHelper.GetVerticalOffsetForTouch()
        {
            // Offsets are already in pixels, so they pass through unchanged.
            return scrollingInfo.VerticalOffset;
        }

        double IPanelKeyboardHelper.GetHorizontalOffsetForTouch()
        {
            return scrollingInfo.HorizontalOffset;
        }

        /// <summary>
        /// Calculates the index of the page down.
        /// </summary>
        /// <param name="fromIndex">From index.</param>
        /// <param name="changeViewPort">if set to <c>true</c> [change view port].</param>
        private int CalculatePageDownIndex(int fromIndex, bool changeViewPort)
        {
            if (!changeViewPort)
            {
                // Not at the bottom edge yet: jump to the last fully visible child.
                var element = GetLastContainerInViewport() as FrameworkElement;
                return PanelHelper.Children.IndexOf(element);
            }
            double sum = 0;
            // Start after fromIndex, or at it when it is the last child; the starting child's
            // height seeds the first row.
            fromIndex = fromIndex == PanelHelper.Children.Count - 1 ? fromIndex : fromIndex + 1;
            var accumulatedHeight = PanelHelper.DesiredSizeAt(fromIndex).Height;
            // Rows wrap when the running width would pass the panel width, and each new row adds
            // its first child's height. With panel width 300, 100x50 items and viewport height
            // 120, from 0 the rows 1-3 and 4-6 fit (height 100), item 7 makes 150, so 6 is
            // returned.
            for (var i = fromIndex; i < PanelHelper.Children.Count; i++)
            {
                if (sum + PanelHelper.DesiredSizeAt(i).Width > PanelHelper.Width)
                {
                    sum = PanelHelper.DesiredSizeAt(i).Width;
                    accumulatedHeight += PanelHelper.DesiredSizeAt(i).Height;
                }
                else
                {
                    sum += PanelHelper.DesiredSizeAt(i).Width;
                }
                if (accumulatedHeight > scrollingInfo.ViewportHeight)
                {
                    return i - 1;
                }
            }
            // All remaining children fit, so the last child is the target.
            return PanelHelper.Children.Count - 1;
        }

        /// <summary>
        /// Calculates the index of the page up.
        /// </summary>
        /// <param name="fromIndex">From index.</param>
        /// <param name="changeViewPort">if set to <c>true</c> [change view port].</param>
        private int CalculatePageUpIndex(int fromIndex, bool changeViewPort)
        {
            if (!changeViewPort)
            {
                var element = GetFirstContainerInViewport() as FrameworkElement;
                return PanelHelper.Children.IndexOf(element);
            }
            double sum = 0;
            // The walk starts before fromIndex, or at 0 when it is already the first child.
            fromIndex = fromIndex == 0 ? fromIndex : fromIndex - 1;
            var accumulatedHeight = PanelHelper.DesiredSizeAt(fromIndex).Height;
            // Same row counting, walking backwards; the loop stops before index 0, which is also
            // the fallback result. With the sizes above, from 10 the rows 9-7 and 6-4 fit and item
            // 3 passes 120, so 4 is returned.
            for (var i = fromIndex; i > 0; i--)
            {
                if (sum + PanelHelper.DesiredSizeAt(i).Width > PanelHelper.Width)
                {
                    sum = PanelHelper.DesiredSizeAt(i).Width;
                    accumulatedHeight += PanelHelper.DesiredSizeAt(i).Height;
                }
                else
                {
                    sum += PanelHelper.DesiredSizeAt(i).Width;
                }
                if (accumulatedHeight > scrollingInfo.ViewportHeight)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        private DependencyObject GetFirstContainerInViewport()
        {
            // First child whose slot lies fully inside the viewport, or null if none does.
            return PanelHelper.Children.Cast<FrameworkElement>()
                .FirstOrDefault(item => IsInTheViewport(PanelHelper.Children.IndexOf(item)));
        }

        private DependencyObject GetLastContainerInViewport()
        {
            // Last fully visible child, or null if none.
            return PanelHelper.Children.Cast<FrameworkElement>()
                .LastOrDefault(item => IsInTheViewport(PanelHelper.Children.IndexOf(item)));
        }

        /// <summary>
        /// Determines whether [is in the viewport] [the specified index].
        /// </summary>
        /// <param name="index">The index of the item to check.</param>
        public bool IsInTheViewport(int index)
        {
            if (0 <= index && index < PanelHelper.Children.Count && 0 < PanelHelper.Children.Count)
            {
                var element = PanelHelper.Children[index] as FrameworkElement;
                
                // Get the element's layout slot
                var r = PanelHelper.GetLayoutSlot(element);

                // Vertical: element Top is at or below the top of the Visible Area and element Bottom is at or above its bottom
                var withinVertical = r.Y >= scrollingInfo.VerticalOffset
                                     && r.Height + r.Y <= scrollingInfo.VerticalOffset + scrollingInfo.ViewportHeight;

                // Horizontal: element Left is at or right of the left edge of the Visible Area and element Right is at or left of its right edge
                var withinHorizontal = r.X >= scrollingInfo.HorizontalOffset
                                       && r.Width + r.X <= scrollingInfo.HorizontalOffset +
                                       scrollingInfo.ViewportWidth;

                // The element must lie fully within the Visible Area in both directions
                return withinVertical && withinHorizontal;
            }

            // An index outside the children counts as in the viewport.
            return true;

        }

        internal class TestHooker
        {
            private readonly WrapPanelHelper helper;

            /// <summary>
            /// Exposes the explicit interface members and private page calculations of a new
            /// helper.
            /// </summary>
            public TestHooker(IPanelHelper panelHelper, IScrollingInfo scrollingInfo)
            {
                helper = new WrapPanelHelper(panelHelper, scrollingInfo);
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
