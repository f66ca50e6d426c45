/*
 * Answers keyboard paging and scroll-into-view questions for a StackPanel items panel in one of
 * two unit systems. When canContentScroll is true, scroll offsets and the viewport are counted in
 * items, so each child counts as 1. Otherwise they are pixels, and child sizes come from
 * DesiredSizeAt and layout slots. A page target is the edge item of the viewport unless the
 * current index is at that edge or out of view; in that case sizes are summed from the index until
 * they pass the viewport size. All access to children and sizes goes through PanelHelper.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Internal
{
	internal class StackPanelHelper : IPanelKeyboardHelper
	{
		private IScrollingInfo scrollingInfo;
		/// <summary>
		/// True when offsets are in item units rather than pixels; set once at construction.
		/// </summary>
		private bool canContentScroll;
		private Orientation orientation;

		public IPanelHelper PanelHelper { get; set; }

		internal StackPanelHelper(IPanelHelper panelHelper, IScrollingInfo scrollingInfo, bool canContentScroll, Orientation orientation)
		{
			this.canContentScroll = canContentScroll;
			this.scrollingInfo = scrollingInfo;

			this.PanelHelper = panelHelper;
			this.orientation = orientation;
		}

		int IPanelKeyboardHelper.GetPageUpIndex(int fromIndex)
		{
			// Scrolling is needed when the index is already the first fully visible child or lies
			// outside the viewport; otherwise page up moves to the first visible child without
			// scrolling.
			var isScrollingRequired = this.PanelHelper.Children.IndexOf((this.GetFirstContainerInViewport() as FrameworkElement)) == fromIndex ||
						  !this.IsInTheViewport(fromIndex);

			return this.CalculatePageUpIndex(fromIndex, isScrollingRequired);
		}

		int IPanelKeyboardHelper.GetPageDownIndex(int fromIndex)
		{
			var isScrollingRequired = this.PanelHelper.Children.IndexOf((this.GetLastContainerInViewport() as FrameworkElement)) == fromIndex ||
						  !this.IsInTheViewport(fromIndex);

			return this.CalculatePageDownIndex(fromIndex, isScrollingRequired);
		}

		Point IPanelKeyboardHelper.GetOffsets(int index)
		{
			// An out-of-range index, or an item already fully in view, returns the current
			// offsets, so MakeVisible leaves the scroll position as it is.
			if (index < 0 || index >= this.PanelHelper.Children.Count)
			{
				return new Point(this.scrollingInfo.HorizontalOffset, this.scrollingInfo.VerticalOffset);
			}

			if (this.IsInTheViewport(index))
			{
				return new Point(this.scrollingInfo.HorizontalOffset, this.scrollingInfo.VerticalOffset);
			}

			// Only the axis of the stack orientation moves; the other offset is kept.
			return this.orientation == Orientation.Vertical ? this.GetVerticalOffSet(index) : this.GetHorizontalOffSet(index);
		}

		double IPanelKeyboardHelper.GetVerticalOffsetForTouch()
		{
			if (this.canContentScroll)
			{
				// Converts an item offset to pixels by cutting it to whole items and multiplying
				// by the first child's height; for example, offset 3.6 with 20 px children gives
				// 60.
				return (int)this.scrollingInfo.VerticalOffset * this.PanelHelper.DesiredSizeAt(0).Height;
			}

			return this.scrollingInfo.VerticalOffset;
		}

		double IPanelKeyboardHelper.GetHorizontalOffsetForTouch()
		{
			if (this.canContentScroll)
			{
				return (int)this.scrollingInfo.HorizontalOffset * this.PanelHelper.DesiredSizeAt(0).Width;
			}

			return this.scrollingInfo.HorizontalOffset;
		}

		private Point GetHorizontalOffSet(int index)
		{
			double offset = 0;

			// Leading edge of the item: the count of children before it in item units, or the sum
			// of their desired widths in pixels.
			offset = this.canContentScroll
				? this.PanelHelper.Children.OfType<FrameworkElement>().Take(index).Count()
				: this.PanelHelper.Children.OfType<FrameworkElement>().Take(index).Sum(child => this.PanelHelper.DesiredSizeAt(this.PanelHelper.Children.IndexOf(child)).Width);

			var widthForElement = this.canContentScroll
				? 1
				: this.PanelHelper.DesiredSizeAt(index).Width;

			// When the item's end passes the far edge of the viewport, the offset lines up the
			// item's end with that edge; otherwise the item's start becomes the viewport start.
			// Pixel example: start 300, width 50 and viewport 200 at offset 0 give 300 - 200 + 50
			// = 150.
			if (offset + widthForElement > this.scrollingInfo.HorizontalOffset + this.scrollingInfo.ViewportWidth)
			{
				return new Point(offset - this.scrollingInfo.ViewportWidth + widthForElement, this.scrollingInfo.VerticalOffset);
			}
			else
			{
				return new Point(offset, this.scrollingInfo.VerticalOffset);
			}
		}

		private Point GetVerticalOffSet(int index)
		{
			double offset = 0;

			offset = this.canContentScroll
				? this.PanelHelper.Children.OfType<FrameworkElement>().Take(index).Count()
				: this.PanelHelper.Children.OfType<FrameworkElement>().Take(index).Sum(child => this.PanelHelper.DesiredSizeAt(this.PanelHelper.Children.IndexOf(child)).Height);

			var heightForElement = this.canContentScroll
				? 1
				: this.PanelHelper.DesiredSizeAt(index).Height;

			// Same rule on the vertical axis; an item above the viewport takes the else branch, so
			// its top becomes the new offset.
			if (offset + heightForElement > this.scrollingInfo.VerticalOffset + this.scrollingInfo.ViewportHeight)
			{
				return new Point(this.scrollingInfo.HorizontalOffset, offset - this.scrollingInfo.ViewportHeight + heightForElement);
			}
			else
			{
				return new Point(this.scrollingInfo.HorizontalOffset, offset);
			}
		}

		private int CalculatePageDownIndex(int fromIndex, bool changeViewPort)
		{
			// Without a viewport change, the target is the last child that is fully in view.
			if (!changeViewPort)
			{
				FrameworkElement lastElemntInTheViewport = this.GetLastContainerInViewport() as FrameworkElement;

				return this.PanelHelper.Children.IndexOf(lastElemntInTheViewport);
			}

			if (this.orientation == Orientation.Vertical)
			{
				double elementHeight = this.canContentScroll
				? 1
				: this.PanelHelper.DesiredSizeAt(fromIndex).Height;

				// Item-unit example with ViewportHeight 5 and fromIndex 10: the sum starts at 1,
				// reaches 6 at i = 15, and 15 is returned. If the sum never passes the viewport
				// within the loop bound, the last child index is returned.
				for (int i = fromIndex + 1; i < this.PanelHelper.Children.Count - 1; i++)
				{
					elementHeight += this.canContentScroll
						? 1
							 : this.PanelHelper.DesiredSizeAt(i).Height;

					if (elementHeight > this.scrollingInfo.ViewportHeight)
					{
						return i;
					}
				}
			}
			else
			{
				double elementWidth = this.canContentScroll
			  ? 1
			  : this.PanelHelper.DesiredSizeAt(fromIndex).Width;

				for (int i = fromIndex + 1; i < this.PanelHelper.Children.Count - 1; i++)
				{
					elementWidth += this.canContentScroll
						? 1
							 : this.PanelHelper.DesiredSizeAt(i).Width;

					if (elementWidth > this.scrollingInfo.ViewportWidth)
					{
						return i;
					}
				}
			}

			return this.PanelHelper.Children.Count - 1;
		}

		private int CalculatePageUpIndex(int fromIndex, bool changeViewPort)
		{
			if (!changeViewPort)
			{
				FrameworkElement firstElemntInTheViewport = this.GetFirstContainerInViewport() as FrameworkElement;

				return this.PanelHelper.Children.IndexOf(firstElemntInTheViewport);
			}

			if (this.orientation == Orientation.Vertical)
			{
				double elementHeight = this.canContentScroll
				? 1
				: this.PanelHelper.DesiredSizeAt(fromIndex).Height;

				// Mirrors page down toward the start; the loop stops before index 0, so 0 is
				// returned when no earlier child makes the sum pass the viewport.
				for (int i = fromIndex - 1; i > 0; i--)
				{
					elementHeight += this.canContentScroll
						  ? 1
						: this.PanelHelper.DesiredSizeAt(i).Height;

					if (elementHeight > this.scrollingInfo.ViewportHeight)
					{
						return i;
					}
				}
			}
			else
			{
				double elementWidth = this.canContentScroll
				 ? 1
				 : this.PanelHelper.DesiredSizeAt(fromIndex).Width;

				for (int i = fromIndex - 1; i > 0; i--)
				{
					elementWidth += this.canContentScroll
						  ? 1
						  : this.PanelHelper.DesiredSizeAt(i).Width;

					if (elementWidth > this.scrollingInfo.ViewportWidth)
					{
						return i;
					}
				}
			}
			return 0;
		}

		private DependencyObject GetFirstContainerInViewport()
		{
			// Tests every child in order and returns null when none is fully in view.
			return this.PanelHelper.Children.Cast<FrameworkElement>().FirstOrDefault(item => this.IsInTheViewport(this.PanelHelper.Children.IndexOf(item)));
		}

		private DependencyObject GetLastContainerInViewport()
		{
			return this.PanelHelper.Children.Cast<FrameworkElement>().LastOrDefault(item => this.IsInTheViewport(this.PanelHelper.Children.IndexOf(item)));
		}

		public bool IsInTheViewport(int index)
		{
			// An empty panel counts as in view, so no child is indexed.
			if (this.PanelHelper.Children.Count == 0)
			{
				return true;
			}

			var panelChild = this.PanelHelper.Children[index] as FrameworkElement;

			if (!this.canContentScroll)
			{
				// Pixel mode needs the whole layout slot inside the viewport on both axes; a
				// partly visible child does not count.
				Rect childRect = this.PanelHelper.GetLayoutSlot(panelChild);

				return childRect.Y >= this.scrollingInfo.VerticalOffset &&
					   childRect.Height + childRect.Y <= this.scrollingInfo.VerticalOffset + this.scrollingInfo.ViewportHeight &&
					   childRect.X >= this.scrollingInfo.HorizontalOffset &&
					   childRect.Width + childRect.X <= this.scrollingInfo.HorizontalOffset + this.scrollingInfo.ViewportWidth;
			}
			else
			{
				if (this.orientation == Orientation.Vertical)
				{
					// Item mode compares the index with the offset range along the stack axis
					// only; for example, VerticalOffset 4 and ViewportHeight 3 accept indexes 4, 5
					// and 6.
					return index >= this.scrollingInfo.VerticalOffset &&
						   index < this.scrollingInfo.VerticalOffset + this.scrollingInfo.ViewportHeight;
				}
				else
				{
					return index >= this.scrollingInfo.HorizontalOffset &&
						 index < this.scrollingInfo.HorizontalOffset + this.scrollingInfo.ViewportWidth;
				}
			}
		}

		/// <summary>
		/// Reaches the interface members and the private page calculations through a helper built
		/// with the same constructor arguments.
		/// </summary>
		internal class TestHooker
		{
			private StackPanelHelper helper;

			public TestHooker(IPanelHelper panelHelper, IScrollingInfo scrollingInfo, bool canContentScroll, Orientation orientation = Orientation.Vertical)
			{
				this.helper = new StackPanelHelper(panelHelper, scrollingInfo, canContentScroll, orientation);
			}

			public int GetPageUpIndex(int fromIndex)
			{
				return ((IPanelKeyboardHelper)this.helper).GetPageUpIndex(fromIndex);
			}

			public int GetPageDownIndex(int fromIndex)
			{
				return ((IPanelKeyboardHelper)this.helper).GetPageDownIndex(fromIndex);
			}

			public Point GetOffSets(int index)
			{
				return ((IPanelKeyboardHelper)this.helper).GetOffsets(index);
			}

			public int CalculatePageDownIndex(int fromIndex, bool changeViewPort)
			{
				return this.helper.CalculatePageDownIndex(fromIndex, changeViewPort);
			}

			public int CalculatePageUpIndex(int fromIndex, bool changeViewPort)
			{
				return this.helper.CalculatePageUpIndex(fromIndex, changeViewPort);
			}
		}
	}
}
