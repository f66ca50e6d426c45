/*
 * Lays out RadTileView tiles in one of two modes: a grid of restored tiles in rows and columns,
 * or, when the owner has a maximized item, one large tile plus a strip of minimized tiles docked
 * to one side. MeasureOverride works out the grid from the owner's settings and generates
 * containers, only those near the viewport when virtualized. It stores each position's
 * content-space rectangle in dictionaries and updates the extents, and ArrangeOverride then places
 * visible children at those rectangles minus the scroll offsets. Scrolling through IScrollInfo
 * sets offset dependency properties whose callbacks invalidate measure. When the owner reports a
 * layout change, currentLayout is copied into lastLayout and the next arrange animates tiles from
 * their old rectangles to their new ones. While a tile is dragged near an edge, a timer animates
 * the offsets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TORBELOR.Windows.Controls.Animation;

namespace TORBELOR.Windows.Controls
{
	/// <summary>
	/// The panel implements IScrollInfo itself, so a hosting ScrollViewer reads extents, viewport
	/// and offsets from here and sends line, page and wheel requests here.
	/// </summary>
	public class TileViewPanel : VirtualizingPanel, IScrollInfo
	{
		public static readonly DependencyProperty IsVirtualizedProperty;

		public static readonly DependencyProperty InfiniteHeightProperty;

		public static readonly DependencyProperty InfiniteWidthProperty;

		public static readonly DependencyProperty IsShrinkEnabledProperty;

		public static readonly DependencyProperty IsRowsShrinkEnabledProperty;

		public static readonly DependencyProperty IsColumnsShrinkEnabledProperty;

		public static readonly DependencyProperty IsSizeBoundToPositionProperty;

		public static readonly DependencyProperty VerticalOffsetProperty;

		public static readonly DependencyProperty HorizontalOffsetProperty;

		private const double DockChangeLength = 20.0;

		private const int MinimalViewportChange = 15;

		/// <summary>
		/// Set while a drag-scroll storyboard is running so AnimateScroll does not start a second
		/// one. It is cleared when that storyboard completes or when a drag move pauses it.
		/// </summary>
		private bool isScrollAnimationRunning;

		private Storyboard scrollingStory;

		/// <summary>
		/// Ticks every half second while a dragged tile is near a viewport edge, and each tick
		/// calls AnimateScroll. Every drag move stops it first, so it only keeps running while the
		/// pointer stays near an edge.
		/// </summary>
		private DispatcherTimer scrollingTimer;

		/// <summary>
		/// Ceiling division assigned in EnsureItemsOwner, used to derive one grid dimension from
		/// the other. For example, 7 items over 3 columns gives 3 rows.
		/// </summary>
		private Func<int, int, int> intDivide;

		/// <summary>
		/// True when minimized tiles dock Left or Right. They then stack vertically and scroll with
		/// VerticalOffset; otherwise they run horizontally and scroll with HorizontalOffset.
		/// </summary>
		private bool isLeftOrRightLayout;

		private IItemContainerGenerator generator;

		private int rowsCount;

		private double rowHeight;

		private int columnsCount;

		private double columnWidth;

		/// <summary>
		/// Number of invisible indexes the current grid was calculated for. MeasureItems compares
		/// it with the position map to detect tiles that changed visibility.
		/// </summary>
		private int invisibleCount;

		private const double LineMultiplier = 50.0;

		private const double WheelMultiplier = 50.0;

		/// <summary>
		/// While true, position p is treated as item index p instead of being looked up in
		/// PositionToIndexMap. It is set when the first item is added, on reset and when the owner
		/// is attached, and cleared by the first arrange.
		/// </summary>
		private bool isFirstMeasure;

		/// <summary>
		/// Set by OnInternalLayoutChanged and consumed once by ArrangeOverride, which then starts
		/// the tile move and resize animation.
		/// </summary>
		private bool shouldAnimate;

		/// <summary>
		/// Set by the offset change callbacks. The following measure then removes containers that
		/// were not realized in that pass, unless an animation is pending; ArrangeOverride clears
		/// it.
		/// </summary>
		private bool isScrolling;

		/// <summary>
		/// Marks the rows and columns measured since the last CalculateRestoredGrid, which
		/// reallocates both arrays at RowsCount and ColumnsCount. RecalculatePositionsAndOffsets
		/// checks whether the row or column before the first measured tile was ever measured.
		/// </summary>
		private bool[] isRowGenerated;

		private bool[] isColumnGenerated;

		/// <summary>
		/// Largest floored bottom of each row and largest floored right edge of each column, filled
		/// by UpdatePositionRectangle. Shrink layouts use them as the start of the next row or
		/// column, and RefreshBottomsAndRights zeroes them.
		/// </summary>
		private double[] rowsBottoms;

		private double[] columnsRights;

		/// <summary>
		/// Set when the owner reports changed tile states. The next measure then scrolls so that
		/// the first tile that was in view stays in view, and the animation uses it to pick old
		/// positions for a maximize swap.
		/// </summary>
		private bool tileStateChanged;

		/// <summary>
		/// True when any of the three shrink attached properties is enabled on the owner;
		/// MeasureItems recomputes it on every pass.
		/// </summary>
		private bool isShrinking;

		/// <summary>
		/// Set when bring-into-view targets a tile whose rectangle is unknown in a shrinking or
		/// auto-sized grid. Measure then starts at startColumn and extends backwards to fill the
		/// viewport. It is cleared after arrange.
		/// </summary>
		private bool bringUnknown;

		/// <summary>
		/// The first TilePositionChanged event swaps sizes and stores the moved tile here. A second
		/// event that arrives before the next measure or arrange only clears it, so the partner
		/// tile's event does not swap the sizes back.
		/// </summary>
		private RadTileViewItem itemForSizeSwap;

		private ScrollingDirection scrollingDirection = ScrollingDirection.Left;

		/// <summary>
		/// Containers generated or reused during the current measure. CleanUpContainers removes
		/// children missing from it, and GetRestoredRect trusts cached rectangles only for tiles
		/// listed here.
		/// </summary>
		private List<RadTileViewItem> realizedChildren = new List<RadTileViewItem>();

		/// <summary>
		/// Content-space rectangle of each minimized tile, by position, filled while measuring the
		/// maximized layout and cleared on InternalLayoutChanged. Its sizes also supply
		/// MinimizedRowHeight and MinimizedColumnWidth when the owner does not give absolute
		/// values.
		/// </summary>
		private Dictionary<int, Rect> positionToMinimizedRect = new Dictionary<int, Rect>();

		/// <summary>
		/// Viewport-space rectangles from the arrange before the latest layout change. The
		/// animation starts each tile from here and ends at its entry in currentLayout, which is
		/// rewritten on every arrange.
		/// </summary>
		private Dictionary<int, Rect> lastLayout = new Dictionary<int, Rect>();

		private Dictionary<int, Rect> currentLayout = new Dictionary<int, Rect>();

		/// <summary>
		/// Content-space rectangle of each restored tile, by position. It is replaced by an empty
		/// dictionary whenever ColumnsCount changes, because each position then falls in a
		/// different row and column.
		/// </summary>
		private Dictionary<int, Rect> positionToRestoredRect = new Dictionary<int, Rect>();

		/// <summary>
		/// First row to measure; -1 means FindStartRow derives it from VerticalOffset.
		/// Bring-into-view and the switch to auto rows set it, and ArrangeOverride resets it.
		/// </summary>
		private int startRow = -1;

		/// <summary>
		/// Item index queued for bring-into-view while the owner already has an ItemForBringing; it
		/// is handled at the end of the next MeasureItems.
		/// </summary>
		private int indexForBringing = -1;

		private int startColumn = -1;

		/// <summary>
		/// Smallest visible position measured in the current pass, or -1.
		/// RecalculatePositionsAndOffsets uses it to re-anchor the offsets after row or column
		/// sizes change.
		/// </summary>
		private int firstGeneratedPosition = -1;

		/// <summary>
		/// Receives the old value in the offset change callbacks.
		/// </summary>
		private double PreviousVerticalOffset { get; set; }

		private double PreviousHorizontalOffset { get; set; }

		private int ColumnsCount
		{
			get
			{
				return columnsCount;
			}
			// Virtualized mode recomputes extents from the new column count. The restored
			// rectangle cache is dropped in both modes because positions now map to different
			// cells.
			set
			{
				if (columnsCount != value)
				{
					columnsCount = value;
					if (GetIsVirtualized(ItemsOwner))
					{
						UpdateExtents();
					}
					UpdateRestoredRectOnGridChange();
				}
			}
		}

		private int RowsCount
		{
			get
			{
				return rowsCount;
			}
			set
			{
				if (rowsCount != value)
				{
					rowsCount = value;
					if (GetIsVirtualized(ItemsOwner))
					{
						UpdateExtents();
					}
				}
			}
		}

		private double RowHeight
		{
			get
			{
				return rowHeight;
			}
			// Nonzero values are floored with a minimum of 1, and 0 stays 0. For example, 120.7
			// becomes 120 and 0.4 becomes 1. Positive infinity passes through unchanged; auto
			// sizing uses it to mean "not known yet".
			set
			{
				double newRowHeight = ((value != 0.0) ? Math.Max(1.0, Math.Floor(value)) : 0.0);
				if (rowHeight != newRowHeight)
				{
					rowHeight = newRowHeight;
					UpdateExtents();
				}
			}
		}

		private double ColumnWidth
		{
			get
			{
				return columnWidth;
			}
			set
			{
				double newColumnWidth = ((value != 0.0) ? Math.Max(1.0, Math.Floor(value)) : 0.0);
				if (columnWidth != newColumnWidth)
				{
					columnWidth = newColumnWidth;
					UpdateExtents();
				}
			}
		}

		private double MinimizedRowHeight
		{
			// The owner's absolute value is used when it has one. Otherwise the height comes from
			// the measured minimized rectangles: the average when tiles stack vertically (left or
			// right dock), the maximum when they form a horizontal strip that must fit the
			// tallest. Heights 40 and 50 give 45 or 50. The result is 0 before anything is
			// measured.
			get
			{
				double height = 0.0;
				if (ItemsOwner.MinimizedRowHeight.IsAbsolute)
				{
					height = ItemsOwner.MinimizedRowHeight.Value;
				}
				else if (positionToMinimizedRect.Count > 0)
				{
					height = ((isLeftOrRightLayout) ? positionToMinimizedRect.Select((KeyValuePair<int, Rect> p) => p.Value.Height).Average() : positionToMinimizedRect.Select((KeyValuePair<int, Rect> p) => p.Value.Height).Max());
				}
				return Math.Floor(height);
			}
		}

		private double MinimizedColumnWidth
		{
			// Mirror of MinimizedRowHeight: average width when tiles run horizontally (top or
			// bottom dock), maximum width in a vertical stack; 0 before anything is measured.
			get
			{
				double width = 0.0;
				if (ItemsOwner.MinimizedColumnWidth.IsAbsolute)
				{
					width = ItemsOwner.MinimizedColumnWidth.Value;
				}
				else if (positionToMinimizedRect.Count > 0)
				{
					width = ((!isLeftOrRightLayout) ? positionToMinimizedRect.Select((KeyValuePair<int, Rect> p) => p.Value.Width).Average() : positionToMinimizedRect.Select((KeyValuePair<int, Rect> p) => p.Value.Width).Max());
				}
				return Math.Floor(width);
			}
		}

		private RadTileView ItemsOwner { get; set; }

		private IEnumerable<RadTileViewItem> VisibleChildren => base.Children.OfType<RadTileViewItem>().Where((RadTileViewItem t) => t.Visibility == Visibility.Visible);

		public ScrollViewer ScrollOwner { get; set; }

		public double VerticalOffset
		{
			// Backed by a dependency property so the drag-scroll storyboard can animate it; its
			// change callback triggers a new measure.
			get
			{
				return (double)GetValue(VerticalOffsetProperty);
			}
			set
			{
				SetValue(VerticalOffsetProperty, value);
			}
		}

		public double HorizontalOffset
		{
			get
			{
				return (double)GetValue(HorizontalOffsetProperty);
			}
			set
			{
				SetValue(HorizontalOffsetProperty, value);
			}
		}

		public double ViewportHeight { get; set; }

		public double ViewportWidth { get; set; }

		public bool CanHorizontallyScroll { get; set; }

		public bool CanVerticallyScroll { get; set; }

		public double ExtentHeight { get; set; }

		public double ExtentWidth { get; set; }

		static TileViewPanel()
		{
			// IsVirtualized changes are mirrored into RadTileView.IsVirtualizingProperty.
			// InfiniteHeight and InfiniteWidth default to 2000 and serve as the extent whenever a
			// dimension is unbounded.
			IsVirtualizedProperty = DependencyProperty.RegisterAttached("IsVirtualized", typeof(bool), typeof(TileViewPanel), new PropertyMetadata(false, OnIsVirtualizingChanged));
			InfiniteHeightProperty = DependencyProperty.RegisterAttached("InfiniteHeight", typeof(double), typeof(TileViewPanel), new PropertyMetadata(2000.0));
			InfiniteWidthProperty = DependencyProperty.RegisterAttached("InfiniteWidth", typeof(double), typeof(TileViewPanel), new PropertyMetadata(2000.0));
			IsShrinkEnabledProperty = DependencyProperty.RegisterAttached("IsShrinkEnabled", typeof(bool), typeof(TileViewPanel), new PropertyMetadata(false));
			IsRowsShrinkEnabledProperty = DependencyProperty.RegisterAttached("IsRowsShrinkEnabled", typeof(bool), typeof(TileViewPanel), new PropertyMetadata(false));
			IsColumnsShrinkEnabledProperty = DependencyProperty.RegisterAttached("IsColumnsShrinkEnabled", typeof(bool), typeof(TileViewPanel), new PropertyMetadata(false));
			IsSizeBoundToPositionProperty = DependencyProperty.RegisterAttached("IsSizeBoundToPosition", typeof(bool), typeof(TileViewPanel), new PropertyMetadata(false));
			VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(TileViewPanel), new PropertyMetadata(0.0, OnVerticalOffsetChanged));
			HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(TileViewPanel), new PropertyMetadata(0.0, OnHorizontalOffsetChanged));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TileViewPanel), new FrameworkPropertyMetadata(new ThemeResourceKey(typeof(Office_BlackTheme), typeof(TileViewPanel))));
		}

		public TileViewPanel()
		{
			// Both scroll directions start disabled; the hosting ScrollViewer sets them through
			// IScrollInfo.
			CanVerticallyScroll = false;
			CanHorizontallyScroll = false;
			scrollingTimer = new DispatcherTimer();
			scrollingTimer.Tick += ScrollingTimerTick;
			scrollingTimer.Interval = TimeSpan.FromSeconds(0.5);
		}

		private void ScrollingTimerTick(object sender, EventArgs e)
		{
			AnimateScroll();
		}

		private void ItemsOwner_MouseMove(object sender, TORBELOR.Windows.DragDrop.DragEventArgs e)
		{
			// Stopping the timer on every move means scrolling continues only while a later move
			// reports an edge again.
			scrollingTimer.Stop();
			if (ItemsOwner.IsDragging)
			{
				Point position = e.GetPosition(this);
				if (ItemsOwner.IsAutoScrollingEnabled)
				{
					scrollingDirection = ScrollingDirection.None;
					// An axis scrolls when half the dragged tile crosses a viewport edge. With a
					// 200-high tile and a 600-high viewport, a pointer at Y=550 gives 550+100>600,
					// so the direction is Down. The horizontal flag is OR'd in, so diagonal
					// scrolling is possible.
					if (position.Y + ItemsOwner.DraggingItem.ActualHeight / 2.0 > ViewportHeight)
					{
						scrollingDirection = ScrollingDirection.Down;
					}
					else if (position.Y - ItemsOwner.DraggingItem.ActualHeight / 2.0 < 0.0)
					{
						scrollingDirection = ScrollingDirection.Up;
					}
					if (position.X + ItemsOwner.DraggingItem.ActualWidth / 2.0 > ViewportWidth)
					{
						scrollingDirection |= ScrollingDirection.Right;
					}
					else if (position.X - ItemsOwner.DraggingItem.ActualWidth / 2.0 < 0.0)
					{
						scrollingDirection |= ScrollingDirection.Left;
					}
					if (scrollingDirection != ScrollingDirection.None)
					{
						scrollingTimer.Start();
					}
					else if (scrollingStory != null)
					{
						scrollingStory.Pause();
						isScrollAnimationRunning = false;
					}
				}
			}
		}

		/// <summary>
		/// For each visible tile, this compares its old rectangle from lastLayout with its new one
		/// from currentLayout and adds translate and clip-scale animations to one shared
		/// storyboard. Scale per axis is the smaller size over the larger: a tile going from 300 to
		/// 150 wide gets 0.5. Only tiles that moved or resized are animated and reported. When the
		/// storyboard completes, containers are cleaned up and the owner raises its
		/// animation-completed event with that list.
		/// </summary>
		private void AnimateTileStateChanging()
		{
			if (!ItemsOwner.IsItemsAnimationEnabled)
			{
				return;
			}
			Storyboard storyboard = new Storyboard();
			double reorderingSeconds = ItemsOwner.ReorderingDuration.TimeSpan.TotalSeconds;
			double resizingSeconds = ItemsOwner.ResizingDuration.TimeSpan.TotalSeconds;
			AnimationExtensions.AnimationContext animations = AnimationExtensions.Create();
			List<RadTileViewItem> animatedContainers = new List<RadTileViewItem>();
			foreach (RadTileViewItem item in VisibleChildren)
			{
				// For a maximize swap when positions are not preserved, the newly maximized tile
				// starts from its previous position and the previously maximized tile starts from
				// position 0. Every other tile uses its current position.
				int oldPosition = ((!ItemsOwner.PreservePositionWhenMaximized && ItemsOwner.PreviousMaximizedContainer != null && ItemsOwner.MaximizedContainer != null && tileStateChanged && (item.TileState == TileViewItemState.Maximized || item == ItemsOwner.PreviousMaximizedContainer)) ? ((item.TileState != TileViewItemState.Maximized) ? 0 : ItemsOwner.MaximizedContainer.PreviousPosition) : item.Position);
				// A tile with no old rectangle starts from a rectangle at the origin with its
				// current actual size.
				Rect oldRect = (lastLayout.ContainsKey(oldPosition) ? lastLayout[oldPosition] : new Rect(0.0, 0.0, item.ActualWidth, item.ActualHeight));
				Rect newRect = currentLayout[item.Position];
				double minWidth = Math.Min(oldRect.Width, newRect.Width);
				double minHeight = Math.Min(oldRect.Height, newRect.Height);
				double maxWidth = Math.Max(newRect.Width, oldRect.Width);
				double maxHeight = Math.Max(newRect.Height, oldRect.Height);
				// When both sizes on an axis are zero the ratio is NaN, so the scale falls back to
				// 1 and that axis is not treated as resized.
				double scaleX = ((double.IsInfinity(minWidth / maxWidth) || double.IsNaN(minWidth / maxWidth)) ? 1.0 : (minWidth / maxWidth));
				double scaleY = ((double.IsInfinity(minHeight / maxHeight) || double.IsNaN(minHeight / maxHeight)) ? 1.0 : (minHeight / maxHeight));
				double offsetX = oldRect.X - newRect.X;
				double offsetY = oldRect.Y - newRect.Y;
				bool isResized = scaleX != 1.0 || scaleY != 1.0;
				bool isMoved = offsetX != 0.0 || offsetY != 0.0;
				if (isResized || isMoved)
				{
					animations = animations.Animate(item);
					animatedContainers.Add(item);
				}
				if (isMoved)
				{
					animations = animations.EnsureDefaultTransforms().MoveX(0.0, offsetX, reorderingSeconds, 0.0).EaseAll(ItemsOwner.ReorderingEasing).MoveY(0.0, offsetY, reorderingSeconds, 0.0)
						.EaseAll(ItemsOwner.ReorderingEasing);
				}
				if (isResized)
				{
					animations = animations.EnsureRectClipTransform(new Rect(0.0, 0.0, Math.Max(minWidth, maxWidth), Math.Max(minHeight, maxHeight))).ClipScaleX(0.0, scaleX, resizingSeconds, 1.0).EaseAll(ItemsOwner.ResizingEasing)
						.ClipScaleY(0.0, scaleY, resizingSeconds, 1.0)
						.EaseAll(ItemsOwner.ResizingEasing);
				}
				animations = animations.Origin(0.0, 0.0).AdjustSpeed().StopFillBehavior();
				// The storyboard is taken from the context after every tile, so the one that is
				// started holds the animations for all tiles.
				storyboard = animations.Instance;
			}
			storyboard.Completed += delegate
			{
				CleanUpContainers();
				ItemsOwner.RaiseTilesAnimationCompleted(animatedContainers);
			};
			storyboard.Begin();
		}

		private void AnimateScroll()
		{
			// A scroll runs only if none is already animating, a tile is being dragged and the
			// owner reports no pending docking position.
			if (!isScrollAnimationRunning && !(ItemsOwner.DraggingItem == null) && !ItemsOwner.PossibleDockingPosition.HasValue)
			{
				isScrollAnimationRunning = true;
				// -1 marks an axis that does not scroll; the range checks below then leave that
				// offset untouched.
				double newVerticalOffset = -1.0;
				double newHorizontalOffset = -1.0;
				if ((scrollingDirection & ScrollingDirection.Down) == ScrollingDirection.Down)
				{
					// Each step is half the dragged tile's size, kept within [0, extent -
					// viewport]. For example, offset 100, tile 200 high, extent 1000 and viewport
					// 600 give min(200, 400) = 200.
					newVerticalOffset = Math.Min(VerticalOffset + ItemsOwner.DraggingItem.ActualHeight / 2.0, ExtentHeight - ViewportHeight);
				}
				else if ((scrollingDirection & ScrollingDirection.Up) == ScrollingDirection.Up)
				{
					newVerticalOffset = Math.Max(VerticalOffset - ItemsOwner.DraggingItem.ActualHeight / 2.0, 0.0);
				}
				if ((scrollingDirection & ScrollingDirection.Right) == ScrollingDirection.Right)
				{
					newHorizontalOffset = Math.Min(HorizontalOffset + ItemsOwner.DraggingItem.ActualWidth / 2.0, ExtentWidth - ViewportWidth);
				}
				else if ((scrollingDirection & ScrollingDirection.Left) == ScrollingDirection.Left)
				{
					newHorizontalOffset = Math.Max(HorizontalOffset - ItemsOwner.DraggingItem.ActualWidth / 2.0, 0.0);
				}
				AnimationExtensions.AnimationContext animationContext = AnimationExtensions.Create().StopFillBehavior().Animate(this);
				if (newVerticalOffset >= 0.0 && newVerticalOffset <= ExtentHeight)
				{
					animationContext = animationContext.SingleProperty(VerticalOffsetProperty, 0.5, newVerticalOffset);
				}
				if (newHorizontalOffset >= 0.0 && newHorizontalOffset <= ExtentWidth)
				{
					animationContext = animationContext.SingleProperty(HorizontalOffsetProperty, 0.5, newHorizontalOffset);
				}
				scrollingStory = animationContext.Instance;
				// On completion the target offsets are assigned as local values so they remain
				// after the storyboard stops, and the running flag is cleared so the next timer
				// tick can scroll again.
				scrollingStory.Completed += delegate
				{
					isScrollAnimationRunning = false;
					if (newVerticalOffset >= 0.0 && newVerticalOffset <= ExtentHeight)
					{
						VerticalOffset = newVerticalOffset;
					}
					if (newHorizontalOffset >= 0.0 && newHorizontalOffset <= ExtentWidth)
					{
						HorizontalOffset = newHorizontalOffset;
					}
				};
				scrollingStory.Begin();
			}
		}

		public static bool GetIsVirtualized(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsVirtualizedProperty);
		}

		public static void SetIsVirtualized(DependencyObject obj, bool value)
		{
			obj.SetValue(IsVirtualizedProperty, value);
		}

		/// <summary>
		/// Extent used for the height when the panel is measured with unbounded height, read from
		/// the owner RadTileView like the other attached properties here.
		/// </summary>
		public static double GetInfiniteHeight(DependencyObject obj)
		{
			return (double)obj.GetValue(InfiniteHeightProperty);
		}

		public static void SetInfiniteHeight(DependencyObject obj, double value)
		{
			obj.SetValue(InfiniteHeightProperty, value);
		}

		public static double GetInfiniteWidth(DependencyObject obj)
		{
			return (double)obj.GetValue(InfiniteWidthProperty);
		}

		public static void SetInfiniteWidth(DependencyObject obj, double value)
		{
			obj.SetValue(InfiniteWidthProperty, value);
		}

		public static bool GetIsShrinkEnabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsShrinkEnabledProperty);
		}

		public static void SetIsShrinkEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsShrinkEnabledProperty, value);
		}

		public static bool GetIsRowsShrinkEnabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsRowsShrinkEnabledProperty);
		}

		public static void SetIsRowsShrinkEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsRowsShrinkEnabledProperty, value);
		}

		public static bool GetIsColumnsShrinkEnabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsColumnsShrinkEnabledProperty);
		}

		public static void SetIsColumnsShrinkEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsColumnsShrinkEnabledProperty, value);
		}

		public static bool GetIsSizeBoundToPosition(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsSizeBoundToPositionProperty);
		}

		public static void SetIsSizeBoundToPosition(DependencyObject obj, bool value)
		{
			obj.SetValue(IsSizeBoundToPositionProperty, value);
		}

		/// <summary>
		/// Measure returns a zero size for a NaN size or while the owner is changing positions. An
		/// unbounded dimension takes its extent from InfiniteHeight or InfiniteWidth. With no items
		/// it resets the offsets and makes the extent match the viewport. Otherwise it syncs the
		/// position map, recalculates the grid only when the viewport size changed, realizes and
		/// measures tiles, then removes stale containers after a scroll. The size returned is the
		/// extent minus 1, at least 0: an extent of 800 gives 799.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Reading Children first makes the base panel connect its item container generator, so
			// the next line gets a usable generator.
			_ = base.Children;
			generator = base.ItemContainerGenerator;
			if (double.IsNaN(availableSize.Width) || double.IsNaN(availableSize.Height) || (ItemsOwner != null && ItemsOwner.IsPositionChanging))
			{
				return new Size(0.0, 0.0);
			}
			EnsureItemsOwner();
			if (IsInfinityOrNaN(availableSize.Height))
			{
				ExtentHeight = GetInfiniteHeight(ItemsOwner);
			}
			if (IsInfinityOrNaN(availableSize.Width))
			{
				ExtentWidth = GetInfiniteWidth(ItemsOwner);
			}
			if (ItemsOwner.Items.Count == 0)
			{
				realizedChildren.Clear();
				VerticalOffset = (HorizontalOffset = 0.0);
				UpdateScrollViewer();
				ExtentHeight = (IsInfinityOrNaN(ViewportHeight) ? 0.0 : ViewportHeight);
				ExtentWidth = (IsInfinityOrNaN(ViewportWidth) ? 0.0 : ViewportWidth);
				return new Size(Math.Max(0.0, ExtentWidth - 1.0), Math.Max(0.0, ExtentHeight - 1.0));
			}
			EnsurePositionToIndexMapSynchronization();
			isLeftOrRightLayout = ItemsOwner.MinimizedItemsPosition == Dock.Left || ItemsOwner.MinimizedItemsPosition == Dock.Right;
			if (ViewportHeight != availableSize.Height || ViewportWidth != availableSize.Width)
			{
				ViewportHeight = availableSize.Height;
				ViewportWidth = availableSize.Width;
				// The grid depends on the viewport size, so it is only recalculated when the
				// available size differs from the last one.
				CalculateRestoredGrid();
			}
			// Cleared before measuring so it lists only containers touched in this pass, which
			// CleanUpContainers and GetRestoredRect rely on.
			realizedChildren.Clear();
			MeasureItems();
			ItemsOwner.UpdatePositions();
			// After a scroll, containers that fell out of view are removed at once. If an
			// animation is pending, removal waits for its Completed handler.
			if (isScrolling && !shouldAnimate)
			{
				CleanUpContainers();
			}
			UpdateScrollViewer();
			return new Size(Math.Max(0.0, ExtentWidth - 1.0), Math.Max(0.0, ExtentHeight - 1.0));
		}

		protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
		{
			// Adding the first item switches to first-measure mode. A removal drops the matching
			// UI children when they exist. A reset scrolls to the origin and lets the start row be
			// derived again. In every case the grid is recalculated and the offsets clamped.
			base.OnItemsChanged(sender, args);
			switch (args.Action)
			{
			case NotifyCollectionChangedAction.Add:
				if (ItemsOwner.Items.Count == 1)
				{
					isFirstMeasure = true;
				}
				break;
			case NotifyCollectionChangedAction.Remove:
				if (args.Position.Index < base.Children.Count && args.ItemUICount > 0)
				{
					RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
				}
				break;
			case NotifyCollectionChangedAction.Reset:
				startRow = -1;
				VerticalOffset = (HorizontalOffset = 0.0);
				isFirstMeasure = true;
				break;
			}
			CalculateRestoredGrid();
			UpdateScrollViewer();
		}

		/// <summary>
		/// Arrange publishes the row and column counts to the owner, then places tiles with either
		/// the grid or the maximized layout. It starts a pending animation and finally resets the
		/// per-pass state, so the next measure derives its start row and column from the offsets
		/// again.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (isFirstMeasure)
			{
				UpdateScrollViewer();
				isFirstMeasure = false;
			}
			if (ItemsOwner != null)
			{
				// Mirrors MeasureOverride, which also skips work while positions are changing; the
				// children keep their previous placement.
				if (ItemsOwner.IsPositionChanging)
				{
					return finalSize;
				}
				ItemsOwner.Rows = RowsCount;
				ItemsOwner.Columns = ColumnsCount;
				if (ItemsOwner.MaximizedItem == null)
				{
					ArrangeRestoredChildren();
				}
				else
				{
					ArrangeNonRestoredChildren();
				}
			}
			if (shouldAnimate)
			{
				shouldAnimate = false;
				AnimateTileStateChanging();
			}
			tileStateChanged = false;
			isScrolling = (bringUnknown = false);
			startRow = (startColumn = (firstGeneratedPosition = -1));
			itemForSizeSwap = null;
			return base.ArrangeOverride(finalSize);
		}

		private static void OnIsVirtualizingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			d.SetValue(RadTileView.IsVirtualizingProperty, e.NewValue);
		}

		private static bool IsInfinityOrNaN(double value)
		{
			if (!double.IsInfinity(value))
			{
				return double.IsNaN(value);
			}
			return true;
		}

		/// <summary>
		/// Accepts only finite, non-NaN coordinates and sizes with non-negative width and height.
		/// Rect.Empty, which has infinite X and negative infinite width, is rejected.
		/// </summary>
		private static bool IsRectangleCorrect(Rect rect)
		{
			if (!double.IsInfinity(rect.X) && !double.IsNaN(rect.X) && !double.IsInfinity(rect.Y) && !double.IsNaN(rect.Y) && !double.IsInfinity(rect.Width) && !double.IsNaN(rect.Width) && rect.Width >= 0.0 && !double.IsInfinity(rect.Height) && !double.IsNaN(rect.Height))
			{
				return rect.Height >= 0.0;
			}
			return false;
		}

		/// <summary>
		/// Pulls each offset back when the viewport would run past the extent, and zeroes it when
		/// the content fits. For example, extent 1000, viewport 600 and offset 500 give 400. The
		/// ScrollViewer is told only when both extents are finite.
		/// </summary>
		private void UpdateScrollViewer()
		{
			if (VerticalOffset + ViewportHeight > ExtentHeight)
			{
				VerticalOffset = Math.Max(0.0, ExtentHeight - ViewportHeight);
			}
			if (ExtentHeight <= ViewportHeight)
			{
				VerticalOffset = 0.0;
			}
			if (HorizontalOffset + ViewportWidth > ExtentWidth)
			{
				HorizontalOffset = Math.Max(0.0, ExtentWidth - ViewportWidth);
			}
			if (ExtentWidth <= ViewportWidth)
			{
				HorizontalOffset = 0.0;
			}
			if (!(ScrollOwner == null) && !IsInfinityOrNaN(ExtentWidth) && !IsInfinityOrNaN(ExtentHeight))
			{
				ScrollOwner.InvalidateScrollInfo();
			}
		}

		/// <summary>
		/// Looks up the owning RadTileView once, subscribes to its events and creates intDivide;
		/// later calls do nothing once an owner is set.
		/// </summary>
		private void EnsureItemsOwner()
		{
			if (ItemsOwner == null)
			{
				ItemsOwner = ItemsControl.GetItemsOwner(this) as RadTileView;
				if (!(ItemsOwner == null))
				{
					ItemsOwner.TilePositionChanged += ItemsOwner_TilePositionChanged;
					ItemsOwner.TilesStateChanged += ItemsOwner_TilesStateChanged;
					// A layout change discards the minimized rectangles because those tiles will
					// be measured again with new sizes.
					ItemsOwner.InternalLayoutChanged += delegate
					{
						positionToMinimizedRect.Clear();
						OnInternalLayoutChanged();
					};
					ItemsOwner.OnMoveDraggingItem += ItemsOwner_MouseMove;
					ItemsOwner.RequestBringItemIntoView += ItemsOwner_BringIntoViewCall;
					isFirstMeasure = true;
					intDivide = (int itemsCount, int dim) => (int)Math.Ceiling((double)itemsCount / (double)dim);
				}
			}
		}

		private void ItemsOwner_TilePositionChanged(object sender, RadRoutedEventArgs e)
		{
			// Only tile moves inside this owner are handled.
			if (e.OriginalSource is RadTileViewItem radTileViewItem && ItemsOwner != null && ItemsOwner.Equals(radTileViewItem.ParentTileView))
			{
				// With size bound to position, the moved tile swaps RestoredWidth and
				// RestoredHeight with the tile now holding its previous position, so each slot
				// keeps its size.
				if (GetIsSizeBoundToPosition(ItemsOwner))
				{
					if (itemForSizeSwap != null)
					{
						itemForSizeSwap = null;
						return;
					}
					itemForSizeSwap = radTileViewItem;
					if (ItemsOwner.PositionToIndexMap.ContainsKey(itemForSizeSwap.PreviousPosition) && ItemsOwner.ItemContainerGenerator.ContainerFromIndex(ItemsOwner.PositionToIndexMap[itemForSizeSwap.PreviousPosition].VisibleItem) is RadTileViewItem itemAtPreviousPosition)
					{
						double restoredWidth = itemForSizeSwap.RestoredWidth;
						itemForSizeSwap.RestoredWidth = itemAtPreviousPosition.RestoredWidth;
						itemAtPreviousPosition.RestoredWidth = restoredWidth;
						double restoredHeight = itemForSizeSwap.RestoredHeight;
						itemForSizeSwap.RestoredHeight = itemAtPreviousPosition.RestoredHeight;
						itemAtPreviousPosition.RestoredHeight = restoredHeight;
					}
				}
				InvalidateMeasure();
			}
		}

		private void EnsurePositionToIndexMapSynchronization()
		{
			// When the map count differs from the item count, the map is rebuilt for the new
			// count, the grid is recalculated and all generated containers are released, so they
			// are produced again for the new positions.
			if (ItemsOwner != null && generator != null && ItemsOwner.Items.Count != ItemsOwner.PositionToIndexMap.Count)
			{
				ItemsOwner.PositionToIndexMap.Reset(ItemsOwner.Items.Count);
				CalculateRestoredGrid();
				generator.RemoveAll();
			}
		}

		private void ItemsOwner_BringIntoViewCall(object sender, TileViewBringIntoViewArgs e)
		{
			// If the owner is already bringing an item into view, the request is stored and served
			// after the next measure.
			if (ItemsOwner.ItemForBringing != null)
			{
				indexForBringing = e.Index;
			}
			else
			{
				BringIntoView(e.Index);
			}
		}

		/// <summary>
		/// Maps the index to a position and scrolls to the cached rectangle for the current mode:
		/// restored rectangles in grid mode, minimized ones when a tile is maximized. Without a
		/// cached rectangle it estimates one in BringIntoViewUnknownItem.
		/// </summary>
		private void BringIntoView(int index)
		{
			if (ItemsOwner == null)
			{
				return;
			}
			int positionFromIndex = ItemsOwner.PositionToIndexMap.GetPositionFromIndex(index);
			bool isBroughtIntoView = false;
			if (ItemsOwner.MaximizedItem == null)
			{
				if (positionToRestoredRect.ContainsKey(positionFromIndex))
				{
					BringIntoViewByRectangle(positionToRestoredRect[positionFromIndex], isKnown: true);
					isBroughtIntoView = true;
				}
			}
			else if (positionToMinimizedRect.ContainsKey(positionFromIndex))
			{
				BringIntoViewByRectangle(positionToMinimizedRect[positionFromIndex], isKnown: true);
				isBroughtIntoView = true;
			}
			if (!isBroughtIntoView)
			{
				BringIntoViewUnknownItem(index, positionFromIndex);
			}
		}

		/// <summary>
		/// With a known rectangle the scroll is minimal. If the bottom is below the viewport, the
		/// bottom edge is aligned; otherwise, if the top is above it, the top edge is aligned. For
		/// example, offset 0, viewport 600 and a rectangle spanning 700 to 900 give offset 300. An
		/// unknown rectangle always aligns its top and left edges.
		/// </summary>
		private void BringIntoViewByRectangle(Rect containerPosition, bool isKnown)
		{
			if ((VerticalOffset + ViewportHeight < containerPosition.Bottom) & isKnown)
			{
				VerticalOffset = Math.Max(0.0, containerPosition.Bottom - ViewportHeight);
			}
			else if (VerticalOffset > containerPosition.Top || !isKnown)
			{
				VerticalOffset = Math.Max(0.0, containerPosition.Top);
			}
			if ((HorizontalOffset + ViewportWidth < containerPosition.Right) & isKnown)
			{
				HorizontalOffset = Math.Max(0.0, containerPosition.Right - ViewportWidth);
			}
			else if ((HorizontalOffset > containerPosition.Left) | !isKnown)
			{
				HorizontalOffset = Math.Max(0.0, containerPosition.Left);
			}
		}

		private void BringIntoViewUnknownItem(int index, int position)
		{
			// The target container is generated and measured first so its size is known before any
			// offset is estimated.
			GeneratorPosition startPos = generator.GeneratorPositionFromIndex(index);
			RadTileViewItem item = MeasureAnItem(startPos, out _);
			item.Measure(GetItemSize(item, forMeasure: true));
			if (ItemsOwner.MaximizedItem != null)
			{
				RadTileViewItem maximizedContainer = ItemsOwner.MaximizedContainer;
				if (maximizedContainer.Position == position)
				{
					// A maximized target is always shown, so no scroll is needed.
					return;
				}
				// Strip slots skip the maximized tile. With the maximized tile at position 2,
				// position 5 is slot 4 and position 1 stays slot 1.
				int minimizedSlot = ((maximizedContainer.Position >= position) ? position : (position - 1));
				Rect containerPosition = default(Rect);
				if (ItemsOwner.MinimizedItemsPosition == Dock.Left || ItemsOwner.MinimizedItemsPosition == Dock.Right)
				{
					containerPosition = new Rect((ItemsOwner.MinimizedItemsPosition != Dock.Left) ? (ViewportWidth - MinimizedColumnWidth) : 0.0, MinimizedRowHeight * (double)minimizedSlot, MinimizedColumnWidth, MinimizedRowHeight);
				}
				else
				{
					double minimizedTop = ((ItemsOwner.MinimizedItemsPosition == Dock.Top) ? 0.0 : (ViewportHeight - MinimizedRowHeight));
					containerPosition = new Rect((double)minimizedSlot * MinimizedColumnWidth, minimizedTop, MinimizedColumnWidth, MinimizedRowHeight);
				}
				BringIntoViewByRectangle(containerPosition, isKnown: true);
			}
			else
			{
				Size itemSize = GetItemSize(item, forMeasure: false);
				// In shrink or auto-sized grids, rows and columns have no fixed pitch. The start
				// cell is recorded with bringUnknown, so the next measure begins there, and the
				// offsets are estimated from uniform sizes.
				if (isShrinking || IsInfinityOrNaN(RowHeight) || IsInfinityOrNaN(ColumnWidth))
				{
					bringUnknown = true;
					RowHeight = (IsInfinityOrNaN(RowHeight) ? itemSize.Height : RowHeight);
					ColumnWidth = (IsInfinityOrNaN(ColumnWidth) ? itemSize.Width : ColumnWidth);
					startRow = position / ColumnsCount;
					startColumn = position % ColumnsCount;
					double horizontalOffset = (double)startColumn * ColumnWidth;
					double verticalOffset = (double)startRow * RowHeight;
					// When the row above was already measured, the real neighbour rectangles give
					// a better estimate than uniform sizes.
					if (startRow > 0 && isRowGenerated[startRow - 1])
					{
						horizontalOffset = FindHorizontalOffset(position, itemSize);
						verticalOffset = FindVerticalOffset(position, itemSize, horizontalOffset);
					}
					BringIntoViewByRectangle(new Rect(horizontalOffset, verticalOffset, ColumnWidth, RowHeight), isKnown: false);
				}
				else
				{
					// Uniform grid arithmetic: with 3 columns, position 7 is row 2, column 1.
					BringIntoViewByRectangle(new Rect(ColumnWidth * (double)(position % ColumnsCount), RowHeight * (double)(position / ColumnsCount), ColumnWidth, RowHeight), isKnown: true);
				}
			}
		}

		private void OnInternalLayoutChanged()
		{
			// The current rectangles are copied before the next arrange overwrites them, so the
			// animation has start rectangles. Entries are only added or overwritten, never
			// removed.
			foreach (KeyValuePair<int, Rect> item in currentLayout)
			{
				lastLayout[item.Key] = item.Value;
			}
			shouldAnimate = true;
			CalculateRestoredGrid();
			InvalidateMeasure();
		}

		private void ItemsOwner_TilesStateChanged(object sender, RadRoutedEventArgs e)
		{
			// Reacts only when the owner itself raised the event.
			if (sender == e.OriginalSource)
			{
				tileStateChanged = true;
				OnInternalLayoutChanged();
			}
		}

		private void UpdateExtents()
		{
			// In grid mode the extent is count times size when both are known, otherwise the
			// viewport. In maximized mode the strip axis gets one slot per visible tile except the
			// maximized one, and the other axis gets the viewport. For example, 5 visible tiles
			// with 100-high minimized rows stacked on the left give ExtentHeight 400.
			if (ItemsOwner.MaximizedItem == null)
			{
				ExtentHeight = ((RowsCount > 0 && RowHeight > 0.0 && !double.IsInfinity(RowHeight)) ? ((double)RowsCount * RowHeight) : ViewportHeight);
				ExtentWidth = ((ColumnsCount > 0 && ColumnWidth > 0.0 && !double.IsInfinity(ColumnWidth)) ? ((double)ColumnsCount * ColumnWidth) : ViewportWidth);
			}
			else
			{
				int visibleItemsCount = ItemsOwner.Items.Count - ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count;
				ExtentHeight = Math.Max(0.0, (!isLeftOrRightLayout || visibleItemsCount <= 1) ? ViewportHeight : (MinimizedRowHeight * (double)(visibleItemsCount - 1)));
				ExtentWidth = Math.Max(0.0, (!isLeftOrRightLayout || visibleItemsCount <= 1) ? (MinimizedColumnWidth * (double)(visibleItemsCount - 1)) : ViewportWidth);
			}
			// An infinite or NaN extent falls back to the InfiniteHeight or InfiniteWidth setting.
			if (IsInfinityOrNaN(ExtentHeight))
			{
				ExtentHeight = (IsInfinityOrNaN(ExtentHeight) ? GetInfiniteHeight(ItemsOwner) : ExtentHeight);
			}
			if (IsInfinityOrNaN(ExtentWidth))
			{
				ExtentWidth = (IsInfinityOrNaN(ExtentWidth) ? GetInfiniteWidth(ItemsOwner) : ExtentWidth);
			}
		}

		/// <summary>
		/// Realizes the maximized tile, then walks the positions along the strip axis, generating
		/// and measuring each minimized tile and recording its rectangle. When virtualized, the
		/// walk starts at the first tile in view and stops one tile past the viewport end;
		/// otherwise it covers every item. The maximized tile is measured last, once the strip
		/// sizes are known.
		/// </summary>
		private void MeasureNonRestoredChildren()
		{
			if (generator == null)
			{
				return;
			}
			RadTileViewItem maximizedItem = RealizeMaximizedItem();
			int currentPosition = 0;
			double currentOffset = 0.0;
			double minimizedItemLength = (isLeftOrRightLayout ? MinimizedRowHeight : MinimizedColumnWidth);
			double viewportLength = (isLeftOrRightLayout ? ViewportHeight : ViewportWidth);
			double scrollOffset = isLeftOrRightLayout ? VerticalOffset : HorizontalOffset;
			int maxPosition = ItemsOwner.Items.Count - ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count - 1;
			RadTileViewItem previousMaximizedContainer = ItemsOwner.PreviousMaximizedContainer;
			if (GetIsVirtualized(ItemsOwner))
			{
				// After a state change, or when selection is enabled with nothing selected, the
				// first tile that was in view becomes the new start. The start steps back one if
				// the previous maximized tile sits just before it, and is pulled back so the strip
				// fills the viewport. With maxPosition 9, tile length 100 and viewport 400, start
				// 8 becomes max(0, 9-4) = 5.
				if (!isScrolling && (tileStateChanged || (ItemsOwner.IsSelectionEnabled && ItemsOwner.SelectedItem == null)))
				{
					currentPosition = GetMinVisiblePosition();
					if (previousMaximizedContainer != null)
					{
						currentPosition = ((previousMaximizedContainer.Position != currentPosition - 1) ? currentPosition : (currentPosition - 1));
					}
					if (((double)maxPosition - (double)currentPosition) * minimizedItemLength < viewportLength)
					{
						currentPosition = (int)Math.Max(0.0, (double)maxPosition - Math.Ceiling(viewportLength / minimizedItemLength));
					}
					if (positionToMinimizedRect.ContainsKey(currentPosition))
					{
						Rect minimizedRect = positionToMinimizedRect[currentPosition];
						if (isLeftOrRightLayout)
						{
							VerticalOffset = minimizedRect.Top;
						}
						else
						{
							HorizontalOffset = minimizedRect.Left;
						}
					}
					else
					{
						// Slots below the maximized tile's position are shifted by one because
						// that tile takes no strip slot.
						int maximizedItemShift = ((maximizedItem.Position < currentPosition) ? 1 : 0);
						if (isLeftOrRightLayout)
						{
							VerticalOffset = (double)(currentPosition - maximizedItemShift) * minimizedItemLength;
						}
						else
						{
							HorizontalOffset = (double)(currentPosition - maximizedItemShift) * minimizedItemLength;
						}
					}
					currentOffset = (isLeftOrRightLayout ? VerticalOffset : HorizontalOffset);
				}
				else
				{
					// While scrolling, the first slot is floor(offset / length): offset 250 with
					// length 100 gives slot 2, which becomes position 3 if the maximized tile sits
					// before it. A cached rectangle that straddles the offset, allowing 11 units
					// before its start, is preferred over this estimate.
					int firstVisibleSlot = Math.Min(Math.Max(0, (int)Math.Floor(scrollOffset / minimizedItemLength)), ItemsOwner.Items.Count - 1);
					currentPosition = ((maximizedItem.Position < firstVisibleSlot) ? (firstVisibleSlot + 1) : firstVisibleSlot);
					currentOffset = Math.Max(0.0, (double)(currentPosition - 1) * minimizedItemLength);
					foreach (KeyValuePair<int, Rect> item in positionToMinimizedRect.Where((KeyValuePair<int, Rect> p) => p.Key != maximizedItem.Position))
					{
						double rectStart = (isLeftOrRightLayout ? item.Value.Top : item.Value.Left);
						double rectLength = (isLeftOrRightLayout ? item.Value.Height : item.Value.Width);
						if (rectStart - 11.0 < scrollOffset && rectStart + rectLength >= scrollOffset && (previousMaximizedContainer == null || previousMaximizedContainer.Position != currentPosition))
						{
							currentPosition = item.Key;
							currentOffset = rectStart;
							break;
						}
					}
				}
			}
			double viewportEnd = (isLeftOrRightLayout ? (ViewportHeight + VerticalOffset) : (ViewportWidth + HorizontalOffset));
			// Virtualized: continue until one tile past the viewport end or past the last visible
			// position. Otherwise every item index is visited.
			while (GetIsVirtualized(ItemsOwner) ? ((currentOffset <= viewportEnd + minimizedItemLength) && (currentPosition <= maxPosition)) : (currentPosition < ItemsOwner.Items.Count))
			{
				List<int> indexes = (isFirstMeasure ? new List<int> { currentPosition } : ItemsOwner.PositionToIndexMap.AllIndexes(currentPosition));
				foreach (int index in indexes)
				{
					GeneratorPosition startPos = generator.GeneratorPositionFromIndex(index);
					using (generator.StartAt(startPos, GeneratorDirection.Forward, allowStartAtRealizedItem: true))
					{
						bool isNewlyRealized = false;
						if (generator.GenerateNext(out isNewlyRealized) is RadTileViewItem radTileViewItem && radTileViewItem != maximizedItem)
						{
							if (isNewlyRealized)
							{
								// A new container is inserted at Index + 1 of the generator
								// position and prepared before it is measured.
								InsertInternalChild(startPos.Index + 1, radTileViewItem);
								generator.PrepareItemContainer(radTileViewItem);
								// If a newly realized container is the maximized one, the roles
								// swap: the container held so far is laid out in the strip from
								// its own position, and the new one is measured as maximized at
								// the end.
								if (radTileViewItem.TileState == TileViewItemState.Maximized)
								{
									RadTileViewItem newMaximizedItem = radTileViewItem;
									radTileViewItem = maximizedItem;
									maximizedItem = newMaximizedItem;
									currentPosition = radTileViewItem.Position;
								}
							}
							Size minimizedItemSize = GetMinimizedItemSize(radTileViewItem, forMeasure: true);
							radTileViewItem.Measure(minimizedItemSize);
							// Collapsed tiles are measured but take no strip slot.
							if (radTileViewItem.Visibility == Visibility.Visible)
							{
								radTileViewItem.TileState = TileViewItemState.Minimized;
								Size finalMinimizedItemSize = GetMinimizedItemSize(radTileViewItem, forMeasure: false);
								// When no tile length was known yet, the first measured tile sets
								// it and the offset is recomputed from the slot. For example,
								// position 4 with the maximized tile at 2 is slot 3, so a 120-wide
								// tile gives HorizontalOffset 360.
								bool wasLengthUnknown = minimizedItemLength == 0.0;
								minimizedItemLength = (isLeftOrRightLayout ? finalMinimizedItemSize.Height : finalMinimizedItemSize.Width);
								if (wasLengthUnknown)
								{
									int currentSlot = ((maximizedItem.Position <= currentPosition) ? (currentPosition - 1) : currentPosition);
									if (isLeftOrRightLayout)
									{
										VerticalOffset = (double)currentSlot * minimizedItemLength;
									}
									else
									{
										HorizontalOffset = (double)currentSlot * minimizedItemLength;
									}
									currentOffset = (isLeftOrRightLayout ? VerticalOffset : HorizontalOffset);
									viewportEnd = (isLeftOrRightLayout ? (ViewportHeight + VerticalOffset) : (ViewportWidth + HorizontalOffset));
								}
								UpdateMinimizedChildCoordinates(currentOffset, radTileViewItem.Position, finalMinimizedItemSize);
								double extentLength = (isLeftOrRightLayout ? ExtentHeight : ExtentWidth);
								currentOffset += minimizedItemLength;
								int lastPosition = ItemsOwner.Items.Count - ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count - 1;
								int lastMinimizedPosition = ((maximizedItem.Position != lastPosition) ? lastPosition : (lastPosition - 1));
								// The strip extent grows to the offset reached, but never below
								// the viewport, once that offset passes the current extent or the
								// last minimized tile is reached.
								if (currentOffset > extentLength || currentPosition >= lastMinimizedPosition)
								{
									if (isLeftOrRightLayout)
									{
										ExtentHeight = Math.Max(currentOffset, double.IsInfinity(ViewportHeight) ? 0.0 : ViewportHeight);
									}
									else
									{
										ExtentWidth = Math.Max(currentOffset, double.IsInfinity(ViewportWidth) ? 0.0 : ViewportWidth);
									}
								}
							}
							realizedChildren.Add(radTileViewItem);
						}
					}
				}
				currentPosition++;
			}
			// With only one tile realized, the extents come from the slot formulas instead.
			if (realizedChildren.Count == 1)
			{
				UpdateExtents();
			}
			// If a swap left this container not maximized, it is measured at minimized size.
			Size size = ((maximizedItem.TileState == TileViewItemState.Maximized) ? GetMaximizedItemSize() : GetMinimizedItemSize(maximizedItem, forMeasure: true));
			maximizedItem.Measure(size);
		}

		private void UpdateMinimizedChildCoordinates(double currentLength, int nextPosition, Size size)
		{
			Rect minimizedRect = Rect.Empty;
			// In a horizontal strip, X is the running offset, and Y is 0 for Top or the viewport
			// height minus the larger of the tile height and MinimizedRowHeight. For example,
			// viewport 600, tile 80 and row height 100 give Y 500. Vertical stacks mirror this on
			// X. An unbounded viewport uses the extent.
			minimizedRect = ((!isLeftOrRightLayout) ? new Rect(currentLength, (ItemsOwner.MinimizedItemsPosition == Dock.Top) ? 0.0 : ((IsInfinityOrNaN(ViewportHeight) ? ExtentHeight : ViewportHeight) - Math.Max(size.Height, MinimizedRowHeight)), size.Width, size.Height) : new Rect((ItemsOwner.MinimizedItemsPosition != Dock.Left) ? ((IsInfinityOrNaN(ViewportWidth) ? ExtentWidth : ViewportWidth) - Math.Max(size.Width, MinimizedColumnWidth)) : 0.0, currentLength, size.Width, size.Height));
			// Rectangles with non-finite or negative values are not stored and do not change the
			// extents.
			if (IsRectangleCorrect(minimizedRect))
			{
				positionToMinimizedRect[nextPosition] = minimizedRect;
				UpdateExtents();
			}
		}

		private RadTileViewItem RealizeMaximizedItem()
		{
			// The maximized container is inserted after its realized predecessor, or appended when
			// there are fewer children than that index.
			GeneratorPosition startPos = generator.GeneratorPositionFromIndex(ItemsOwner.Items.IndexOf(ItemsOwner.MaximizedItem));
			RadTileViewItem result = null;
			using (generator.StartAt(startPos, GeneratorDirection.Forward, allowStartAtRealizedItem: true))
			{
				bool isNewlyRealized = false;
				result = generator.GenerateNext(out isNewlyRealized) as RadTileViewItem;
				if (isNewlyRealized)
				{
					if (base.Children.Count > startPos.Index)
					{
						InsertInternalChild(startPos.Index + 1, result);
					}
					else
					{
						AddInternalChild(result);
					}
					generator.PrepareItemContainer(result);
				}
			}
			return result;
		}

		/// <summary>
		/// In grid mode the grid is recalculated when the number of invisible items changed, unless
		/// all items are invisible; then only the count is updated. After measuring rows, a count
		/// that changed again, for example because realized tiles turned out collapsed, restarts
		/// the whole pass. The maximized layout measures the strip instead. Both modes then serve a
		/// queued bring-into-view, let the owner raise state changes and zero the row and column
		/// edge arrays.
		/// </summary>
		private void MeasureItems()
		{
			bool isVirtualized = GetIsVirtualized(ItemsOwner);
			if (ItemsOwner.MaximizedItem == null)
			{
				if (invisibleCount != ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count)
				{
					if (ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count != ItemsOwner.Items.Count)
					{
						CalculateRestoredGrid();
					}
					else
					{
						invisibleCount = ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count;
					}
				}
				isShrinking = GetIsColumnsShrinkEnabled(ItemsOwner) || GetIsRowsShrinkEnabled(ItemsOwner) || GetIsShrinkEnabled(ItemsOwner);
				CheckForTileStateChanging();
				// Without virtualization every row is measured from the top.
				startRow = (isVirtualized ? ((startRow < 0) ? FindStartRow() : startRow) : 0);
				MeasureRestoredChildren(isVirtualized, startRow);
				if (invisibleCount != ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count)
				{
					MeasureItems();
					return;
				}
			}
			if (ItemsOwner.MaximizedItem != null)
			{
				MeasureNonRestoredChildren();
			}
			if (indexForBringing != -1)
			{
				BringIntoView(indexForBringing);
				indexForBringing = -1;
			}
			ItemsOwner.TryRaiseTilesStateChanged();
			RefreshBottomsAndRights();
			itemForSizeSwap = null;
		}

		/// <summary>
		/// Returns 0 at the left edge or when not virtualized. With column shrink, the smallest
		/// column among this row's measured rectangles that span HorizontalOffset is used.
		/// Otherwise the result is floor(offset / width), capped at ColumnsCount: offset 450 with
		/// width 200 gives column 2.
		/// </summary>
		private int FindStartColumn(int row)
		{
			if (HorizontalOffset == 0.0 || !GetIsVirtualized(ItemsOwner))
			{
				return 0;
			}
			if (GetIsShrinkEnabled(ItemsOwner) || GetIsColumnsShrinkEnabled(ItemsOwner))
			{
				List<int> candidateColumns = new List<int>();
				if (isRowGenerated[row])
				{
					foreach (KeyValuePair<int, Rect> item in positionToRestoredRect.Where((KeyValuePair<int, Rect> p) => p.Key / ColumnsCount == row))
					{
						if (item.Value.Left <= HorizontalOffset && item.Value.Right >= HorizontalOffset)
						{
							candidateColumns.Add(item.Key % ColumnsCount);
						}
					}
				}
				if (candidateColumns.Count > 0)
				{
					return candidateColumns.Min();
				}
			}
			if (IsInfinityOrNaN(ColumnWidth))
			{
				return 0;
			}
			return Math.Min(ColumnsCount, (int)Math.Floor(HorizontalOffset / ColumnWidth));
		}

		/// <summary>
		/// With row shrink, the smallest row among measured rectangles that span VerticalOffset is
		/// used. Otherwise the start row is capped so the last rows still fill the viewport. With
		/// 10 rows of 100, viewport 350 and offset 900, the result is min(10-4, 9) = 6.
		/// </summary>
		private int FindStartRow()
		{
			if (VerticalOffset == 0.0)
			{
				return 0;
			}
			if (GetIsShrinkEnabled(ItemsOwner) || GetIsRowsShrinkEnabled(ItemsOwner))
			{
				List<int> candidateRows = new List<int>();
				foreach (KeyValuePair<int, Rect> item in positionToRestoredRect)
				{
					if (item.Value.Top <= VerticalOffset && item.Value.Bottom >= VerticalOffset)
					{
						candidateRows.Add(item.Key / ColumnsCount);
					}
				}
				if (candidateRows.Count > 0)
				{
					return candidateRows.Min();
				}
			}
			if (IsInfinityOrNaN(RowHeight))
			{
				return 0;
			}
			return Math.Min(RowsCount - (int)Math.Ceiling(ViewportHeight / RowHeight), (int)Math.Floor(VerticalOffset / RowHeight));
		}

		/// <summary>
		/// Measures rows from the given row: all rows when virtualized, otherwise enough rows for
		/// every item. Virtualized measuring stops once a row starts below the viewport. If the
		/// rows measured do not fill the viewport in shrink or bring-unknown mode, the edge arrays
		/// are zeroed and measuring restarts one row earlier, repeating down to row 0. Otherwise
		/// shrink mode averages the row and column sizes and recomputes the extents.
		/// </summary>
		private void MeasureRestoredChildren(bool isVirtualized, int row)
		{
			if (generator == null)
			{
				return;
			}
			double measuredHeight = 0.0;
			int endRow = (isVirtualized ? RowsCount : intDivide(ItemsOwner.Items.Count, ColumnsCount));
			for (int i = row; i < endRow; i++)
			{
				if (i < isRowGenerated.Length)
				{
					isRowGenerated[i] = true;
				}
				double minTop;
				double minHeight;
				// A bring-unknown pass keeps the recorded start column; other passes derive it per
				// row from HorizontalOffset.
				int startCol = ((!isVirtualized) ? 0 : ((startColumn < 0 || !bringUnknown) ? FindStartColumn(i) : startColumn));
				MeasureARow(startCol, i, isVirtualized, out minTop, out minHeight);
				if (isVirtualized)
				{
					measuredHeight += minHeight;
					if (minTop > VerticalOffset + ViewportHeight && i >= startRow)
					{
						break;
					}
				}
			}
			if (isVirtualized && row > 0 && ViewportHeight > measuredHeight && (isShrinking || bringUnknown))
			{
				RefreshBottomsAndRights();
				MeasureRestoredChildren(isVirtualized, row - 1);
			}
			else if (isShrinking && positionToRestoredRect.Count > 0)
			{
				TryToRecalculatePositonsAndOffsets();
				CalculateExtents();
			}
		}

		private void CalculateExtents()
		{
			// The height is the largest measured row bottom. If the last row is unmeasured (bottom
			// 0), an estimate of max(offset + viewport + rowHeight, rows × rowHeight) is also
			// considered, so scrolling can reach rows not yet measured. Width works the same,
			// checking the last column that holds items: 2 items in 3 columns checks column 1.
			double maxRowBottom = 0.0;
			double estimatedHeight = ((rowsBottoms[RowsCount - 1] != 0.0) ? 0.0 : Math.Max(VerticalOffset + ViewportHeight + RowHeight, (double)RowsCount * RowHeight));
			for (int i = 0; i < RowsCount; i++)
			{
				maxRowBottom = Math.Max(rowsBottoms[i], maxRowBottom);
			}
			ExtentHeight = Math.Max(maxRowBottom, estimatedHeight);
			double maxColumnRight = 0.0;
			double estimatedWidth = ((columnsRights[((ItemsOwner.Items.Count > ColumnsCount) ? ColumnsCount : ItemsOwner.Items.Count) - 1] != 0.0) ? 0.0 : Math.Max(HorizontalOffset + ViewportWidth + ColumnWidth, (double)ColumnsCount * ColumnWidth));
			for (int j = 0; j < ColumnsCount; j++)
			{
				maxColumnRight = Math.Max(columnsRights[j], maxColumnRight);
			}
			ExtentWidth = Math.Max(maxColumnRight, estimatedWidth);
		}

		/// <summary>
		/// Row shrink sets RowHeight to the average measured height, and column shrink sets
		/// ColumnWidth to the average width. Tiles are placed again only if either value changed.
		/// </summary>
		private void TryToRecalculatePositonsAndOffsets()
		{
			double rowHeight = RowHeight;
			double columnWidth = ColumnWidth;
			if (GetIsRowsShrinkEnabled(ItemsOwner))
			{
				RowHeight = positionToRestoredRect.Select((KeyValuePair<int, Rect> r) => r.Value.Height).Average();
			}
			if (GetIsColumnsShrinkEnabled(ItemsOwner))
			{
				ColumnWidth = positionToRestoredRect.Select((KeyValuePair<int, Rect> r) => r.Value.Width).Average();
			}
			if (rowHeight != RowHeight || columnWidth != ColumnWidth)
			{
				RecalculatePositionsAndOffsets();
			}
		}

		/// <summary>
		/// Measures each column from startCol in one row, including every item index mapped to that
		/// position (in first-measure mode the index equals the position). It stores each visible
		/// tile's rectangle and reports the smallest top and height in the row; both stay
		/// double.MaxValue if none is visible. Virtualized measuring stops after a tile whose left
		/// edge lies past the viewport. In shrink or bring-unknown mode a row narrower than the
		/// viewport is measured again from one column earlier, and that call's results replace
		/// these.
		/// </summary>
		private void MeasureARow(int startCol, int row, bool isVirtualized, out double minTop, out double minHeight)
		{
			Rect restoredRect = default(Rect);
			minTop = double.MaxValue;
			minHeight = double.MaxValue;
			double rowWidth = 0.0;
			for (int i = startCol; i < ColumnsCount; i++)
			{
				isColumnGenerated[i] = true;
				int pos = row * ColumnsCount + i;
				List<int> indexes = ((!isFirstMeasure) ? ItemsOwner.PositionToIndexMap.AllIndexes(pos) : new List<int> { pos });
				for (int j = 0; j < indexes.Count; j++)
				{
					bool isNewlyRealized;
					RadTileViewItem radTileViewItem = MeasureAnItem(generator.GeneratorPositionFromIndex(indexes[j]), out isNewlyRealized);
					if (radTileViewItem == null)
					{
						continue;
					}
					Size itemSize = GetItemSize(radTileViewItem, forMeasure: true);
					radTileViewItem.Measure(itemSize);
					restoredRect = default(Rect);
					if (radTileViewItem.Visibility == Visibility.Collapsed)
					{
						// Realizing a container can change the position map, so the index list is
						// read again and j = -1 restarts the loop at 0.
						if (isNewlyRealized && !isFirstMeasure)
						{
							indexes = ItemsOwner.PositionToIndexMap.AllIndexes(pos);
							j = -1;
						}
						continue;
					}
					firstGeneratedPosition = ((firstGeneratedPosition < 0) ? radTileViewItem.Position : Math.Min(firstGeneratedPosition, radTileViewItem.Position));
					itemSize = GetItemSize(radTileViewItem, forMeasure: false);
					EnsureRowHeightAndCoulmnWidth(itemSize);
					double offsetX = FindHorizontalOffset(radTileViewItem.Position, itemSize);
					double offsetY = FindVerticalOffset(radTileViewItem.Position, itemSize, offsetX);
					restoredRect = new Rect(offsetX, offsetY, itemSize.Width, itemSize.Height);
					UpdatePositionRectangle(radTileViewItem.Position, restoredRect);
					minTop = Math.Min(minTop, restoredRect.Top);
					minHeight = Math.Min(minHeight, restoredRect.Height);
					rowWidth += restoredRect.Width;
				}
				if (isVirtualized && restoredRect.Left > HorizontalOffset + ViewportWidth)
				{
					break;
				}
			}
			if ((isShrinking || bringUnknown) && rowWidth < ViewportWidth && startCol > 0)
			{
				MeasureARow(startCol - 1, row, isVirtualized, out minTop, out minHeight);
			}
		}

		/// <summary>
		/// Grows the row and column sizes to fit measured tiles; Size.Empty from an unknown tile
		/// state is ignored. With row shrink, RowHeight is only filled in when unknown, and column
		/// shrink likewise only fills an unknown ColumnWidth; otherwise the size grows to the
		/// largest tile, so RowHeight 100 and a 130-high tile give 130. Without shrink, only Auto
		/// sizes, or Star sizes with an unbounded viewport, grow.
		/// </summary>
		private void EnsureRowHeightAndCoulmnWidth(Size size)
		{
			if (size.IsEmpty)
			{
				return;
			}
			if (isShrinking)
			{
				if (GetIsRowsShrinkEnabled(ItemsOwner))
				{
					if (IsInfinityOrNaN(RowHeight))
					{
						RowHeight = ((positionToRestoredRect.Count > 0) ? positionToRestoredRect.Average((KeyValuePair<int, Rect> p) => p.Value.Height) : size.Height);
					}
				}
				else
				{
					RowHeight = (IsInfinityOrNaN(RowHeight) ? size.Height : Math.Max(RowHeight, size.Height));
				}
				if (GetIsColumnsShrinkEnabled(ItemsOwner))
				{
					ColumnWidth = (IsInfinityOrNaN(ColumnWidth) ? size.Width : ColumnWidth);
				}
				else
				{
					ColumnWidth = (IsInfinityOrNaN(ColumnWidth) ? size.Width : Math.Max(ColumnWidth, size.Width));
				}
				return;
			}
			double rowHeight = RowHeight;
			double columnWidth = ColumnWidth;
			if (ItemsOwner.RowHeight.IsAuto || (ItemsOwner.RowHeight.IsStar && double.IsInfinity(ViewportHeight)))
			{
				RowHeight = (IsInfinityOrNaN(RowHeight) ? size.Height : Math.Max(RowHeight, size.Height));
			}
			if (ItemsOwner.ColumnWidth.IsAuto || (ItemsOwner.ColumnWidth.IsStar && double.IsInfinity(ViewportWidth)))
			{
				ColumnWidth = (IsInfinityOrNaN(ColumnWidth) ? size.Width : Math.Max(ColumnWidth, size.Width));
			}
			if (rowHeight != RowHeight || columnWidth != ColumnWidth)
			{
				// During bring-unknown, a size change re-anchors VerticalOffset to the start row
				// and places the cached rectangles on a uniform grid using this tile's size.
				if (bringUnknown)
				{
					VerticalOffset = (double)startRow * RowHeight;
					for (int i = 0; i < ItemsOwner.Items.Count; i++)
					{
						if (positionToRestoredRect.ContainsKey(i))
						{
							positionToRestoredRect[i] = new Rect(i % ColumnsCount * ColumnWidth, i / ColumnsCount * RowHeight, size.Width, size.Height);
						}
					}
				}
			}
			UpdateExtents();
		}

		/// <summary>
		/// Runs only when the row or column before the first measured tile was never measured,
		/// meaning its rectangles were estimates. Every tile from that position onward is placed
		/// again from its neighbours. The offset keeps the same distance to the first tile: a tile
		/// moving from top 500 to 450 with offset 520 gives offset 470.
		/// </summary>
		private void RecalculatePositionsAndOffsets()
		{
			startRow = firstGeneratedPosition / ColumnsCount;
			startColumn = firstGeneratedPosition % ColumnsCount;
			if ((startRow > 0 && !isRowGenerated[startRow - 1]) || (startColumn > 0 && !isColumnGenerated[startColumn - 1]))
			{
				RefreshBottomsAndRights();
				for (int i = firstGeneratedPosition; i < ItemsOwner.Items.Count; i++)
				{
					if (positionToRestoredRect.ContainsKey(i))
					{
						Rect oldRect = positionToRestoredRect[i];
						Size size = new Size(oldRect.Width, oldRect.Height);
						double offsetX = FindHorizontalOffset(i, size);
						double offsetY = FindVerticalOffset(i, size, offsetX);
						UpdatePositionRectangle(i, new Rect(offsetX, offsetY, size.Width, size.Height));
						if (i == firstGeneratedPosition)
						{
							double topDelta = VerticalOffset - oldRect.Top;
							double leftDelta = HorizontalOffset - oldRect.Left;
							VerticalOffset = offsetY + topDelta;
							HorizontalOffset = offsetX + leftDelta;
						}
					}
				}
			}
		}

		private void UpdatePositionRectangle(int position, Rect itemPlacement)
		{
			// Negative positions are ignored. The edge arrays keep the largest floored bottom and
			// right per row and column, and the length checks skip positions beyond the arrays.
			if (position >= 0)
			{
				positionToRestoredRect[position] = itemPlacement;
				if (position / ColumnsCount < rowsBottoms.Length)
				{
					rowsBottoms[position / ColumnsCount] = Math.Max(rowsBottoms[position / ColumnsCount], Math.Floor(itemPlacement.Bottom));
				}
				if (position % ColumnsCount < columnsRights.Length)
				{
					columnsRights[position % ColumnsCount] = Math.Max(columnsRights[position % ColumnsCount], Math.Floor(itemPlacement.Right));
				}
			}
		}

		/// <summary>
		/// Generates or reuses the container at the generator position, inserts a new one at Index
		/// + 1 and prepares it, and adds the result to realizedChildren.
		/// </summary>
		private RadTileViewItem MeasureAnItem(GeneratorPosition startPos, out bool isNewlyRealized)
		{
			RadTileViewItem radTileViewItem = null;
			using (generator.StartAt(startPos, GeneratorDirection.Forward, allowStartAtRealizedItem: true))
			{
				isNewlyRealized = false;
				radTileViewItem = generator.GenerateNext(out isNewlyRealized) as RadTileViewItem;
				if (isNewlyRealized)
				{
					InsertInternalChild(startPos.Index + 1, radTileViewItem);
					generator.PrepareItemContainer(radTileViewItem);
				}
				realizedChildren.Add(radTileViewItem);
				return radTileViewItem;
			}
		}

		/// <summary>
		/// Column 0 starts at 0. Column shrink uses the right edge of the measured left neighbour.
		/// Plain shrink uses the previous column's largest right edge once it is known. Otherwise
		/// the start is column × width, using the tile's own width when the column width is
		/// infinite: column 2 with width 150 gives 300.
		/// </summary>
		private double FindHorizontalOffset(int position, Size size)
		{
			int column = position % ColumnsCount;
			if (column == 0)
			{
				return 0.0;
			}
			if (GetIsColumnsShrinkEnabled(ItemsOwner))
			{
				if (positionToRestoredRect.ContainsKey(position - 1))
				{
					return positionToRestoredRect[position - 1].Right;
				}
			}
			else if (GetIsShrinkEnabled(ItemsOwner) && columnsRights[column - 1] != 0.0)
			{
				return columnsRights[column - 1];
			}
			return (IsInfinityOrNaN(ColumnWidth) ? size.Width : ColumnWidth) * (double)column;
		}

		/// <summary>
		/// Row 0 starts at 0. With row shrink, the tile goes under the lowest tile in the previous
		/// row that overlaps it horizontally, or under the lowest tile in that row if none
		/// overlaps. Values are rounded to 3 decimals so float noise does not decide overlaps. For
		/// example, tiles above spanning 0 to 200 (bottom 150) and 200 to 400 (bottom 220), with a
		/// tile at X 100 and width 200, give 220.
		/// </summary>
		private double FindVerticalOffset(int position, Size size, double horizontalOffset)
		{
			int row = position / ColumnsCount;
			if (row == 0)
			{
				return 0.0;
			}
			int previousRowStart = (row - 1) * ColumnsCount;
			if (GetIsRowsShrinkEnabled(ItemsOwner))
			{
				double maxBottom = -1.0;
				List<Rect> overlappingRects = new List<Rect>();
				for (int i = previousRowStart; i < previousRowStart + ColumnsCount; i++)
				{
					if (positionToRestoredRect.ContainsKey(i))
					{
						Rect aboveRect = positionToRestoredRect[i];
						maxBottom = Math.Max(aboveRect.Bottom, maxBottom);
						if ((Math.Round(aboveRect.Left, 3) <= Math.Round(horizontalOffset, 3) && Math.Round(aboveRect.Right, 3) > Math.Round(horizontalOffset, 3)) || (Math.Round(aboveRect.Left, 3) >= Math.Round(horizontalOffset, 3) && Math.Round(aboveRect.Left, 3) < Math.Round(horizontalOffset + size.Width, 3)))
						{
							overlappingRects.Add(aboveRect);
						}
					}
				}
				if (overlappingRects.Count > 0)
				{
					return overlappingRects.Max((Rect r) => r.Bottom);
				}
				if (maxBottom != -1.0)
				{
					return maxBottom;
				}
			}
			else if (GetIsShrinkEnabled(ItemsOwner) && rowsBottoms[row - 1] != 0.0)
			{
				return rowsBottoms[row - 1];
			}
			return (IsInfinityOrNaN(RowHeight) ? size.Height : RowHeight) * (double)row;
		}

		/// <summary>
		/// After a state change, scrolls so the row and column of the first tile that was in view
		/// sit at the top-left, clamped to the total size minus the viewport. For example, position
		/// 7 in 3 columns with row height 100, 4 rows and viewport 250 gives row 2 → 200, clamped
		/// to 150.
		/// </summary>
		private void CheckForTileStateChanging()
		{
			if (!tileStateChanged)
			{
				return;
			}
			int minVisiblePosition = GetMinVisiblePosition();
			if (!double.IsInfinity(RowHeight))
			{
				double newVerticalOffset = (double)(minVisiblePosition / ColumnsCount) * RowHeight;
				double totalHeight = (double)RowsCount * RowHeight;
				VerticalOffset = ((newVerticalOffset > totalHeight - ViewportHeight) ? Math.Max(0.0, totalHeight - ViewportHeight) : newVerticalOffset);
			}
			if (double.IsInfinity(columnWidth))
			{
				return;
			}
			double newHorizontalOffset = (double)(minVisiblePosition % ColumnsCount) * ColumnWidth;
			double totalWidth = (double)ColumnsCount * ColumnWidth;
			if (newHorizontalOffset <= totalWidth - ViewportWidth)
			{
				HorizontalOffset = newHorizontalOffset;
			}
			else
			{
				HorizontalOffset = Math.Max(0.0, totalWidth - ViewportWidth);
			}
		}

		/// <summary>
		/// Returns the smallest position among visible children whose last arranged rectangle meets
		/// the viewport, or 0 if none does.
		/// </summary>
		private int GetMinVisiblePosition()
		{
			IEnumerable<RadTileViewItem> itemsInViewport = VisibleChildren.Where((RadTileViewItem c) => IsInViewport(c));
			if (itemsInViewport.Count() > 0)
			{
				return itemsInViewport.Min((RadTileViewItem c) => c.Position);
			}
			return 0;
		}

		private bool IsInViewport(RadTileViewItem child)
		{
			// lastLayout holds viewport-space rectangles, so the viewport rectangle sits at the
			// origin. The maximized tile is excluded: the previous one when positions are
			// preserved, the current one otherwise.
			if (!lastLayout.ContainsKey(child.Position) || (ItemsOwner.PreservePositionWhenMaximized && child == ItemsOwner.PreviousMaximizedContainer) || (!ItemsOwner.PreservePositionWhenMaximized && child == ItemsOwner.MaximizedContainer))
			{
				return false;
			}
			Rect viewportRect = new Rect(0.0, 0.0, ViewportWidth, ViewportHeight);
			viewportRect.Intersect(lastLayout[child.Position]);
			if (viewportRect == Rect.Empty)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Walks the children from last to first and removes containers not realized in this pass,
		/// skipping the dragged tile and tiles whose position is not in the map. For each removed
		/// position, every mapped item index except the maximized item is released from the
		/// generator and removed from the children, highest index first. The clip left by resize
		/// animations is cleared on every child visited.
		/// </summary>
		private void CleanUpContainers()
		{
			int childIndex;
			for (int nextIndex = base.Children.Count - 1; nextIndex >= 0; nextIndex = childIndex - 1)
			{
				// Removals inside the loop can shrink Children by more than one, so the index is
				// clamped to the current count on every step.
				childIndex = Math.Max(0, Math.Min(nextIndex, base.Children.Count - 1));
				if (childIndex >= base.Children.Count)
				{
					break;
				}
				RadTileViewItem radTileViewItem = (RadTileViewItem)base.Children[childIndex];
				if (!realizedChildren.Contains(radTileViewItem) && ItemsOwner.PositionToIndexMap.ContainsKey(radTileViewItem.Position) && radTileViewItem != ItemsOwner.DraggingItem)
				{
					int position = ItemsOwner.PositionToIndexMap.GetPositionFromIndex(ItemsOwner.ItemContainerGenerator.IndexFromContainer(radTileViewItem));
					foreach (int itemIndex in (from c in ItemsOwner.PositionToIndexMap.AllIndexes((position > -1) ? position : radTileViewItem.Position).Distinct()
						orderby c descending
						select c).ToList())
					{
						if (itemIndex < ItemsOwner.Items.Count && ItemsOwner.Items[itemIndex] != ItemsOwner.MaximizedItem)
						{
							int containerIndex = base.Children.IndexOf(ItemsOwner.ItemContainerGenerator.ContainerFromIndex(itemIndex) as UIElement);
							if (containerIndex >= 0)
							{
								generator.Remove(generator.GeneratorPositionFromIndex(itemIndex), 1);
								RemoveInternalChildRange(containerIndex, 1);
							}
						}
					}
				}
				radTileViewItem.Clip = null;
			}
		}

		private void UpdateRestoredRectOnGridChange()
		{
			// Assigns a new, empty dictionary rather than clearing the existing one.
			positionToRestoredRect = new Dictionary<int, Rect>();
		}

		private void ArrangeNonRestoredChildren()
		{
			// Tiles are arranged in position order, and each rectangle is also recorded in
			// currentLayout for the next animation.
			foreach (RadTileViewItem item in VisibleChildren.OrderBy((RadTileViewItem c) => c.Position))
			{
				Rect nonRestoredRect = GetNonRestoredRect(item);
				currentLayout[item.Position] = nonRestoredRect;
				item.Arrange(nonRestoredRect);
			}
		}

		private void ArrangeRestoredChildren()
		{
			foreach (RadTileViewItem visibleChild in VisibleChildren)
			{
				Rect restoredRect = GetRestoredRect(visibleChild);
				// Records each rectangle in currentLayout before arranging, so the next layout
				// change can animate from it.
				currentLayout[visibleChild.Position] = restoredRect;
				visibleChild.Arrange(restoredRect);
			}
		}

		/// <summary>
		/// Chooses the row and column counts and sizes from the owner's settings. Fixed RowsCount
		/// or ColumnsCount come first; ColumnsCount is applied last, so it wins when both are set.
		/// Absolute sizes fit as many cells as the viewport allows, Star sizes divide the viewport,
		/// and Auto sizes start infinite and grow from measured tiles. Star or Auto on both axes
		/// without fixed counts gives a near-square grid. Without any count, 3 columns are used.
		/// </summary>
		private void CalculateRestoredGrid()
		{
			invisibleCount = ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count;
			int visibleItemsCount = ItemsOwner.Items.Count - invisibleCount;
			// The backing fields are zeroed directly, so the setters below treat any nonzero count
			// as a change: they recompute extents and drop the restored rectangles.
			rowsCount = (columnsCount = 0);
			if (ItemsOwner.RowsCount > 0)
			{
				RowsCount = ItemsOwner.RowsCount;
				ColumnsCount = intDivide(visibleItemsCount, RowsCount);
			}
			if (ItemsOwner.ColumnsCount > 0)
			{
				ColumnsCount = ItemsOwner.ColumnsCount;
				RowsCount = intDivide(visibleItemsCount, ColumnsCount);
			}
			bool hasFixedRowsOrColumns = ItemsOwner.RowsCount > 0 || ItemsOwner.ColumnsCount > 0;
			if (ItemsOwner.RowHeight.IsAbsolute)
			{
				RowHeight = ItemsOwner.RowHeight.Value;
				if (ItemsOwner.ColumnWidth.IsAbsolute)
				{
					ColumnWidth = ItemsOwner.ColumnWidth.Value;
					if (!hasFixedRowsOrColumns)
					{
						CalculateRowsAndColumns(visibleItemsCount, isColumnsFirst: true);
					}
				}
				else if (ItemsOwner.ColumnWidth.IsAuto)
				{
					ColumnWidth = double.PositiveInfinity;
					if (!hasFixedRowsOrColumns)
					{
						CalculateRowsAndColumns(visibleItemsCount, isColumnsFirst: false);
					}
				}
				else if (ItemsOwner.ColumnWidth.IsStar)
				{
					if (!hasFixedRowsOrColumns)
					{
						CalculateRowsAndColumns(visibleItemsCount, isColumnsFirst: false);
					}
					ColumnWidth = ViewportWidth / (double)ColumnsCount;
				}
			}
			else if (ItemsOwner.RowHeight.IsStar)
			{
				if (ItemsOwner.ColumnWidth.IsAbsolute)
				{
					ColumnWidth = ItemsOwner.ColumnWidth.Value;
					if (!hasFixedRowsOrColumns)
					{
						CalculateRowsAndColumns(visibleItemsCount, isColumnsFirst: true);
					}
					RowHeight = ViewportHeight / (double)RowsCount;
				}
				else if (ItemsOwner.ColumnWidth.IsAuto)
				{
					ColumnWidth = double.PositiveInfinity;
					if (!hasFixedRowsOrColumns)
					{
						// Rows = floor(sqrt(n)) and columns = ceiling(n / rows): 10 visible items
						// give 3 rows and 4 columns.
						RowsCount = (int)Math.Sqrt(visibleItemsCount);
						ColumnsCount = intDivide(visibleItemsCount, RowsCount);
						CheckMaxRowAndColumnCount(visibleItemsCount);
					}
					RowHeight = ViewportHeight / (double)RowsCount;
				}
				else if (ItemsOwner.ColumnWidth.IsStar)
				{
					if (!hasFixedRowsOrColumns)
					{
						RowsCount = (int)Math.Sqrt(visibleItemsCount);
						ColumnsCount = intDivide(visibleItemsCount, RowsCount);
						CheckMaxRowAndColumnCount(visibleItemsCount);
					}
					RowHeight = ViewportHeight / (double)RowsCount;
					ColumnWidth = ViewportWidth / (double)ColumnsCount;
				}
			}
			else if (ItemsOwner.RowHeight.IsAuto)
			{
				// Before RowHeight becomes infinite, the current start row is saved from the
				// offset so measuring resumes at the same row.
				if (!IsInfinityOrNaN(RowHeight) && startRow == -1)
				{
					startRow = (int)Math.Floor(VerticalOffset / RowHeight);
				}
				RowHeight = double.PositiveInfinity;
				ColumnWidth = ItemsOwner.ColumnWidth.Value;
				if (ItemsOwner.ColumnWidth.IsAbsolute)
				{
					if (!hasFixedRowsOrColumns)
					{
						CalculateRowsAndColumns(visibleItemsCount, isColumnsFirst: true);
					}
				}
				else if (ItemsOwner.ColumnWidth.IsAuto)
				{
					ColumnWidth = double.PositiveInfinity;
				}
				else if (ItemsOwner.ColumnWidth.IsStar)
				{
					if (!hasFixedRowsOrColumns)
					{
						ColumnsCount = (int)Math.Sqrt(visibleItemsCount);
						RowsCount = intDivide(visibleItemsCount, ColumnsCount);
						CheckMaxRowAndColumnCount(visibleItemsCount);
					}
					ColumnWidth = ViewportWidth / (double)ColumnsCount;
				}
			}
			if (RowsCount == 0 && ColumnsCount == 0)
			{
				ColumnsCount = 3;
				RowsCount = intDivide(visibleItemsCount, ColumnsCount);
				CheckMaxRowAndColumnCount(visibleItemsCount);
			}
			isRowGenerated = new bool[Math.Max(0, RowsCount)];
			isColumnGenerated = new bool[Math.Max(0, ColumnsCount)];
			RefreshBottomsAndRights();
		}

		private void RefreshBottomsAndRights()
		{
			rowsBottoms = new double[Math.Max(0, RowsCount)];
			columnsRights = new double[Math.Max(0, ColumnsCount)];
		}

		/// <summary>
		/// Fits as many cells as the bounded viewport dimension allows, at least 1, and derives the
		/// other count by ceiling division. For example, viewport width 1000 with width 300 gives 3
		/// columns, and 10 items then need 4 rows. If the preferred dimension is unbounded, the
		/// other one is fitted instead. MaxRows and MaxColumns are applied afterwards.
		/// </summary>
		private void CalculateRowsAndColumns(int visibleItemsCount, bool isColumnsFirst)
		{
			if (isColumnsFirst)
			{
				if (!double.IsInfinity(ViewportWidth))
				{
					ColumnsCount = Math.Max(1, (int)(ViewportWidth / ColumnWidth));
					RowsCount = intDivide(visibleItemsCount, ColumnsCount);
				}
				else
				{
					RowsCount = Math.Max(1, (int)(ViewportHeight / RowHeight));
					ColumnsCount = intDivide(visibleItemsCount, RowsCount);
				}
			}
			else if (!double.IsInfinity(ViewportHeight))
			{
				RowsCount = Math.Max(1, (int)(ViewportHeight / RowHeight));
				ColumnsCount = intDivide(visibleItemsCount, RowsCount);
			}
			else
			{
				ColumnsCount = Math.Max(1, (int)(ViewportWidth / ColumnWidth));
				RowsCount = intDivide(visibleItemsCount, ColumnsCount);
			}
			CheckMaxRowAndColumnCount(visibleItemsCount);
		}

		/// <summary>
		/// A count above the owner's maximum is lowered to that maximum, at least 1, and the other
		/// count is recalculated from it.
		/// </summary>
		private void CheckMaxRowAndColumnCount(int visibleItemsCount)
		{
			if (ItemsOwner.MaxRows < RowsCount)
			{
				RowsCount = Math.Max(1, ItemsOwner.MaxRows);
				ColumnsCount = intDivide(visibleItemsCount, RowsCount);
			}
			if (ItemsOwner.MaxColumns < ColumnsCount)
			{
				ColumnsCount = Math.Max(1, ItemsOwner.MaxColumns);
				RowsCount = intDivide(visibleItemsCount, ColumnsCount);
			}
		}

		private Rect GetRestoredRect(RadTileViewItem child)
		{
			int column = ((ColumnsCount != 0) ? (child.Position % ColumnsCount) : 0);
			int row = ((ColumnsCount != 0) ? (child.Position / ColumnsCount) : 0);
			// The Grid row and column are set on each child to match its cell.
			Grid.SetColumn(child, column);
			Grid.SetRow(child, row);
			double x;
			double y;
			Size restoredItemSize;
			// Cached rectangles are used only for tiles realized this pass. Other tiles get grid
			// arithmetic and their restored size.
			if (positionToRestoredRect.ContainsKey(child.Position) && realizedChildren.Contains(child))
			{
				x = positionToRestoredRect[child.Position].Left;
				y = positionToRestoredRect[child.Position].Top;
				restoredItemSize = new Size(positionToRestoredRect[child.Position].Width, positionToRestoredRect[child.Position].Height);
			}
			else
			{
				x = (double)column * ColumnWidth;
				y = (double)row * RowHeight;
				restoredItemSize = GetRestoredItemSize(child, forMeasure: false);
			}
			// Rectangles are converted to viewport space by subtracting the offsets and the
			// margin, then floored. For example, X 300, offset 120 and left margin 5 give 175.
			return new Rect(Math.Floor(x - HorizontalOffset - child.Margin.Left), Math.Floor(y - VerticalOffset - child.Margin.Top), Math.Floor(restoredItemSize.Width), Math.Floor(restoredItemSize.Height));
		}

		private Rect GetNonRestoredRect(RadTileViewItem child)
		{
			Size itemSize = GetItemSize(child, forMeasure: false);
			Rect result = Rect.Empty;
			if (child.TileState == TileViewItemState.Maximized)
			{
				bool isSingleVisibleChild = VisibleChildren.Count() == 1;
				// The maximized tile sits at the origin, shifted right by MinimizedColumnWidth for
				// a Left dock or down by MinimizedRowHeight for a Top dock. There is no shift when
				// it is the only visible child.
				result = new Rect(new Point(((ItemsOwner.MinimizedItemsPosition != Dock.Left) | isSingleVisibleChild) ? 0.0 : MinimizedColumnWidth, ((ItemsOwner.MinimizedItemsPosition == Dock.Top) & !isSingleVisibleChild) ? MinimizedRowHeight : 0.0), itemSize);
			}
			else
			{
				if (positionToMinimizedRect.ContainsKey(child.Position))
				{
					// A cached minimized rectangle is used with the offsets subtracted. Without
					// one, the position is estimated from position × minimized size along the
					// strip axis.
					return new Rect(positionToMinimizedRect[child.Position].X - HorizontalOffset, positionToMinimizedRect[child.Position].Y - VerticalOffset, itemSize.Width, itemSize.Height);
				}
				if (isLeftOrRightLayout)
				{
					result = new Rect((ItemsOwner.MinimizedItemsPosition != Dock.Left) ? ((IsInfinityOrNaN(ViewportWidth) ? ExtentWidth : ViewportWidth) - MinimizedColumnWidth) : 0.0, (double)child.Position * MinimizedRowHeight - VerticalOffset, itemSize.Width, itemSize.Height);
				}
				else
				{
					double y = ((ItemsOwner.MinimizedItemsPosition == Dock.Top) ? 0.0 : ((IsInfinityOrNaN(ViewportHeight) ? ExtentHeight : ViewportHeight) - MinimizedRowHeight));
					result = new Rect((double)child.Position * MinimizedColumnWidth - HorizontalOffset, y, itemSize.Width, itemSize.Height);
				}
			}
			return result;
		}

		private Size GetItemSize(RadTileViewItem item, bool forMeasure)
		{
			// States other than the three listed give Size.Empty, which
			// EnsureRowHeightAndCoulmnWidth ignores.
			return item.TileState switch
			{
				TileViewItemState.Restored => GetRestoredItemSize(item, forMeasure), 
				TileViewItemState.Maximized => GetMaximizedItemSize(), 
				TileViewItemState.Minimized => GetMinimizedItemSize(item, forMeasure), 
				_ => Size.Empty, 
			};
		}

		/// <summary>
		/// For measure, the default is infinite so the tile reports its desired size; for arrange,
		/// the default is desired size + 1. An explicit RestoredWidth or RestoredHeight wins, taken
		/// as a percentage of the viewport when enabled. In arrange it is capped at the column or
		/// row size unless that is Auto. For example, viewport 1200 and 25% give 300, capped to 250
		/// in arrange with 250-wide columns.
		/// </summary>
		private Size GetRestoredItemSize(RadTileViewItem item, bool forMeasure)
		{
			double desiredWidth = (forMeasure ? double.PositiveInfinity : (item.DesiredSize.Width + 1.0));
			double desiredHeight = (forMeasure ? double.PositiveInfinity : (item.DesiredSize.Height + 1.0));
			double defaultWidth = ((ItemsOwner.ColumnWidth.IsAuto || double.IsInfinity(ColumnWidth)) ? desiredWidth : ColumnWidth);
			double defaultHeight = ((ItemsOwner.RowHeight.IsAuto || double.IsInfinity(RowHeight)) ? desiredHeight : RowHeight);
			double maxWidth = ((!ItemsOwner.ColumnWidth.IsAuto) ? ColumnWidth : double.PositiveInfinity);
			double maxHeight = ((!ItemsOwner.RowHeight.IsAuto) ? RowHeight : double.PositiveInfinity);
			double restoredWidth = (ItemsOwner.IsItemsSizeInPercentages ? (ViewportWidth * (item.RestoredWidth / 100.0)) : item.RestoredWidth);
			double restoredHeight = (ItemsOwner.IsItemsSizeInPercentages ? (ViewportHeight * (item.RestoredHeight / 100.0)) : item.RestoredHeight);
			double width = ((restoredWidth > 0.0) ? (forMeasure ? restoredWidth : Math.Min(restoredWidth, maxWidth)) : defaultWidth);
			double height = ((restoredHeight > 0.0) ? (forMeasure ? restoredHeight : Math.Min(restoredHeight, maxHeight)) : defaultHeight);
			return new Size((width < 0.0) ? 0.0 : width, (height < 0.0) ? 0.0 : height);
		}

		private Size GetMinimizedItemSize(RadTileViewItem child, bool forMeasure)
		{
			// The maximized tile is excluded from the minimized count, and a divisor of at least 1
			// is used.
			int minimizedCount = ItemsOwner.Items.Count - ItemsOwner.PositionToIndexMap.InvisibleIndexes.Count - 1;
			double height;
			if (child.MinimizedHeight > 0.0)
			{
				// A tile's own MinimizedHeight is combined with the slot height: measure uses the
				// larger value and arrange the smaller.
				if (ItemsOwner.MinimizedRowHeight.IsAbsolute || (ItemsOwner.MinimizedRowHeight.IsStar && isLeftOrRightLayout))
				{
					double slotHeight = (ItemsOwner.MinimizedRowHeight.IsAbsolute ? ItemsOwner.MinimizedRowHeight.Value : (ViewportHeight / (double)((minimizedCount > 0) ? minimizedCount : 1)));
					height = (forMeasure ? Math.Max(slotHeight, child.MinimizedHeight) : Math.Min(slotHeight, child.MinimizedHeight));
				}
				else
				{
					height = child.MinimizedHeight;
				}
			}
			else if (ItemsOwner.MinimizedRowHeight.IsStar)
			{
				// Star along the strip axis divides the viewport among minimized tiles: a 600-high
				// left dock with 4 minimized tiles gives 150 each. Across the strip it acts like
				// Auto.
				height = (isLeftOrRightLayout ? ((IsInfinityOrNaN(ViewportHeight) ? GetInfiniteHeight(ItemsOwner) : ViewportHeight) / (double)((minimizedCount > 0) ? minimizedCount : 1)) : (forMeasure ? double.PositiveInfinity : (child.DesiredSize.Height + 1.0)));
			}
			else if (ItemsOwner.MinimizedRowHeight.IsAuto)
			{
				height = (forMeasure ? double.PositiveInfinity : (child.DesiredSize.Height + 1.0));
			}
			else
			{
				height = ItemsOwner.MinimizedRowHeight.Value;
			}
			double width;
			if (child.MinimizedWidth > 0.0)
			{
				if (ItemsOwner.MinimizedColumnWidth.IsAbsolute || (ItemsOwner.MinimizedColumnWidth.IsStar && !isLeftOrRightLayout))
				{
					double slotWidth = (ItemsOwner.MinimizedColumnWidth.IsAbsolute ? ItemsOwner.MinimizedColumnWidth.Value : (ViewportWidth / (double)((minimizedCount > 0) ? minimizedCount : 1)));
					width = (forMeasure ? Math.Max(slotWidth, child.MinimizedWidth) : Math.Min(slotWidth, child.MinimizedWidth));
				}
				else
				{
					width = child.MinimizedWidth;
				}
			}
			else if (ItemsOwner.MinimizedColumnWidth.IsStar)
			{
				width = ((!isLeftOrRightLayout) ? ((IsInfinityOrNaN(ViewportWidth) ? GetInfiniteWidth(ItemsOwner) : ViewportWidth) / (double)((minimizedCount > 0) ? minimizedCount : 1)) : (forMeasure ? double.PositiveInfinity : (child.DesiredSize.Width + 1.0)));
			}
			else if (ItemsOwner.MinimizedColumnWidth.IsAuto)
			{
				width = (forMeasure ? double.PositiveInfinity : (child.DesiredSize.Width + 1.0));
			}
			else
			{
				width = ItemsOwner.MinimizedColumnWidth.Value;
			}
			return new Size(Math.Floor(width), Math.Floor(height));
		}

		/// <summary>
		/// Fills the whole viewport when it is the only visible child; otherwise it subtracts the
		/// strip thickness on the docked axis. An unbounded viewport uses the extent instead.
		/// Throws if either size is still infinite or NaN, and clamps negative results to 0.
		/// </summary>
		private Size GetMaximizedItemSize()
		{
			double width;
			double height;
			if (VisibleChildren.Count() == 1)
			{
				width = (IsInfinityOrNaN(ViewportWidth) ? ExtentWidth : ViewportWidth);
				height = (IsInfinityOrNaN(ViewportHeight) ? ExtentHeight : ViewportHeight);
			}
			else
			{
				width = (IsInfinityOrNaN(ViewportWidth) ? (isLeftOrRightLayout ? (ExtentWidth - MinimizedColumnWidth) : ExtentWidth) : (isLeftOrRightLayout ? (ViewportWidth - MinimizedColumnWidth) : ViewportWidth));
				height = (IsInfinityOrNaN(ViewportHeight) ? (isLeftOrRightLayout ? ExtentHeight : (ExtentHeight - MinimizedRowHeight)) : (isLeftOrRightLayout ? ViewportHeight : (ViewportHeight - MinimizedRowHeight)));
			}
			if (IsInfinityOrNaN(width) || IsInfinityOrNaN(height))
			{
				throw new InvalidOperationException("Unable to maximize an item with the current configuration. ");
			}
			return new Size((width < 0.0) ? 0.0 : width, (height < 0.0) ? 0.0 : height);
		}

		public void LineDown()
		{
			if (!(ItemsOwner == null))
			{
				// Grid mode steps one row height; maximized mode steps one minimized row.
				// SetVerticalOffset clamps the result.
				SetVerticalOffset(VerticalOffset + ((ItemsOwner.MaximizedItem == null) ? RowHeight : MinimizedRowHeight));
			}
		}

		public void LineLeft()
		{
			if (!(ItemsOwner == null))
			{
				SetHorizontalOffset(HorizontalOffset - ((ItemsOwner.MaximizedItem == null) ? ColumnWidth : MinimizedColumnWidth));
			}
		}

		public void LineRight()
		{
			if (!(ItemsOwner == null))
			{
				SetHorizontalOffset(HorizontalOffset + ((ItemsOwner.MaximizedItem == null) ? ColumnWidth : MinimizedColumnWidth));
			}
		}

		public void LineUp()
		{
			if (!(ItemsOwner == null))
			{
				SetVerticalOffset(VerticalOffset - ((ItemsOwner.MaximizedItem == null) ? RowHeight : MinimizedRowHeight));
			}
		}

		/// <summary>
		/// Returns a zero rectangle and does not scroll. Bringing tiles into view goes through the
		/// owner's RequestBringItemIntoView event instead.
		/// </summary>
		Rect IScrollInfo.MakeVisible(Visual visual, Rect rectangle)
		{
			return default(Rect);
		}

		public void MouseWheelDown()
		{
			// Wheel scrolling uses the same step sizes as line scrolling.
			SetVerticalOffset(VerticalOffset + ((ItemsOwner.MaximizedItem == null) ? RowHeight : MinimizedRowHeight));
		}

		public void MouseWheelLeft()
		{
			SetHorizontalOffset(HorizontalOffset - ((ItemsOwner.MaximizedItem == null) ? ColumnWidth : MinimizedColumnWidth));
		}

		public void MouseWheelRight()
		{
			SetHorizontalOffset(HorizontalOffset + ((ItemsOwner.MaximizedItem == null) ? ColumnWidth : MinimizedColumnWidth));
		}

		public void MouseWheelUp()
		{
			SetVerticalOffset(VerticalOffset - ((ItemsOwner.MaximizedItem == null) ? RowHeight : MinimizedRowHeight));
		}

		public void PageDown()
		{
			// Page scrolling moves by one full viewport, clamped like every other offset change.
			SetVerticalOffset(VerticalOffset + ViewportHeight);
		}

		public void PageLeft()
		{
			SetHorizontalOffset(HorizontalOffset - ViewportWidth);
		}

		public void PageRight()
		{
			SetHorizontalOffset(HorizontalOffset + ViewportWidth);
		}

		public void PageUp()
		{
			SetVerticalOffset(VerticalOffset - ViewportHeight);
		}

		public void SetHorizontalOffset(double offset)
		{
			// Clamps first; the offset property's change callback then invalidates measure so the
			// newly visible tiles are realized.
			HorizontalOffset = CalculateHorizontalOffset(offset);
		}

		public void SetVerticalOffset(double offset)
		{
			VerticalOffset = CalculateVerticalOffset(offset);
		}

		private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Stores the old value and moves a dragged tile by the same delta so it stays under
			// the pointer while the content scrolls. It then refreshes the ScrollViewer and marks
			// the next measure as a scroll pass.
			TileViewPanel tileViewPanel = (TileViewPanel)d;
			tileViewPanel.PreviousVerticalOffset = (double)e.OldValue;
			if (tileViewPanel.ItemsOwner.DraggingItem != null)
			{
				double verticalDelta = (double)e.NewValue - (double)e.OldValue;
				tileViewPanel.ItemsOwner.MoveDraggingItem(0.0, verticalDelta);
			}
			if (tileViewPanel.ScrollOwner != null)
			{
				tileViewPanel.ScrollOwner.InvalidateScrollInfo();
			}
			tileViewPanel.isScrolling = true;
			tileViewPanel.InvalidateMeasure();
		}

		private static void OnHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TileViewPanel tileViewPanel = (TileViewPanel)d;
			tileViewPanel.PreviousHorizontalOffset = (double)e.OldValue;
			if (tileViewPanel.ItemsOwner.DraggingItem != null)
			{
				double horizontalDelta = (double)e.NewValue - (double)e.OldValue;
				tileViewPanel.ItemsOwner.MoveDraggingItem(horizontalDelta, 0.0);
			}
			if (tileViewPanel.ScrollOwner != null)
			{
				tileViewPanel.ScrollOwner.InvalidateScrollInfo();
			}
			tileViewPanel.isScrolling = true;
			tileViewPanel.InvalidateMeasure();
		}

		/// <summary>
		/// Negative values, or content that fits, give 0; a value past the end gives extent -
		/// viewport. For example, extent 1000, viewport 400 and offset 700 give 600.
		/// </summary>
		private double CalculateHorizontalOffset(double offset)
		{
			if (offset < 0.0 || ViewportWidth >= ExtentWidth)
			{
				offset = 0.0;
			}
			else if (offset + ViewportWidth >= ExtentWidth)
			{
				offset = ExtentWidth - ViewportWidth;
			}
			return offset;
		}

		/// <summary>
		/// Same clamp as the horizontal case, applied with the height, extent height and viewport
		/// height.
		/// </summary>
		private double CalculateVerticalOffset(double offset)
		{
			if (offset < 0.0 || ViewportHeight >= ExtentHeight)
			{
				offset = 0.0;
			}
			else if (offset + ViewportHeight >= ExtentHeight)
			{
				offset = ExtentHeight - ViewportHeight;
			}
			return offset;
		}
	}
}
