/*
 * Drives auto-scrolling while something is dragged over a target element. The viewport is split
 * into four edge zones derived from its size and the configured padding. On each DragOver, the
 * drag point is mapped into viewport coordinates and the zone it falls in becomes the current
 * direction. A DispatcherTimer is started if it is not already running. Each tick moves the
 * horizontal or vertical offset by one step in the most recently recorded direction, clamped to 0
 * and to the extent. Drop and DragLeave stop the timer. Leaving the zones only sets the direction
 * to None, so the timer keeps ticking without moving anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using TORBELOR.Windows.DragDrop;
using DragEventArgs = TORBELOR.Windows.DragDrop.DragEventArgs;

namespace TORBELOR.Windows.Controls
{
    internal class ScrollingHelper
    {
        /// <summary>
        /// One timer per helper. Its Tick handler scrolls in whatever direction the latest DragOver
        /// recorded.
        /// </summary>
        private readonly DispatcherTimer timer;

        private readonly IScrollingSettingsCore scrollingSettings;

        private readonly IScrollingInfo scrollingInfo;

        private readonly IScrollingServiceCore scrollingService;

        private FrameworkElement dropTarget;

        /// <summary>
        /// Written by every DragOver and read on every tick. None makes a tick do nothing.
        /// </summary>
        private ScrollingDirection scrollDirection;

        #region Constructor
        /// <summary>
        /// All three dependencies are required, and a null throws ArgumentNullException. This is
        /// what happens when the attached behavior is enabled on an element that lacks the service
        /// or info interface.
        /// </summary>
        public ScrollingHelper(IScrollingServiceCore scrollingService, IScrollingInfo scrollingInfo, IScrollingSettingsCore settings)
        {
            if (scrollingService == null)
            {
                throw new ArgumentNullException("scrollingService");
            }
            if (scrollingInfo == null)
            {
                throw new ArgumentNullException("scrollingInfo");
            }
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            this.scrollingService = scrollingService;
            this.scrollingInfo = scrollingInfo;
            this.scrollingSettings = settings;

            this.timer = new DispatcherTimer();
            // The lambda reads the direction field at tick time, so moving from one zone to
            // another changes the direction without restarting the timer.
            this.timer.Tick += (s, t) => { this.UpdateViewPort(this.scrollDirection); };
        }
        #endregion

        #region Internal Properties

        internal ScrollingDirection ScrollDirection { get { return this.scrollDirection; } }

        #endregion

        #region Private Properties

        /// <summary>
        /// Rebuilt on every access, so the zones always follow the current viewport size and
        /// padding.
        /// </summary>
        private Dictionary<ScrollingDirection, Rect> ScrollAreas { get { return this.GetScrollAreas(); } }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The drag point becomes a zero-size Rect so that Rect.IntersectsWith can test
        /// containment, with zone borders included. The first zone in enumeration order that
        /// matches wins. Example: with a 400x300 viewport and padding 20 on every side, the point
        /// (10, 150) lies in the Left zone (0, 20, 20, 260) and returns Left.
        /// </summary>
        internal ScrollingDirection GetScrollingDirection(Point mouseDragPosition)
        {
            Rect currentMousePosition = new Rect(mouseDragPosition.X, mouseDragPosition.Y, 0, 0);
            foreach (KeyValuePair<ScrollingDirection, Rect> scrollArea in this.ScrollAreas)
            {
                if (scrollArea.Value.IntersectsWith(currentMousePosition))
                {
                    return scrollArea.Key;
                }
            }

            return ScrollingDirection.None;
        }

        /// <summary>
        /// Stores the target for later position lookups and handler removal. When enabled, it
        /// removes any earlier handlers before adding new ones so they are never registered twice;
        /// when disabled, it only removes them.
        /// </summary>
        internal void UpdateDropEvents(FrameworkElement target)
        {
            this.UnhookDropEvents();
            this.dropTarget = target;

            if (this.scrollingSettings.IsEnabled)
            {
                this.UnhookDropEvents();
                this.HookDropEvents();
            }
            else
            {
                this.UnhookDropEvents();
            }
        }

        private void HookDropEvents()
        {
            DragDropManager.AddDropHandler(this.dropTarget, OnDrop, true);
            DragDropManager.AddDragOverHandler(this.dropTarget, OnDragOver, true);
            DragDropManager.AddDragLeaveHandler(this.dropTarget, OnDragLeave, true);
        }

        /// <summary>
        /// Does nothing until a target has been set.
        /// </summary>
        private void UnhookDropEvents()
        {
            if (this.dropTarget != null)
            {
                DragDropManager.RemoveDropHandler(this.dropTarget, OnDrop);
                DragDropManager.RemoveDragLeaveHandler(this.dropTarget, OnDragLeave);
                DragDropManager.RemoveDragOverHandler(this.dropTarget, OnDragOver);
            }
        }

        /// <summary>
        /// The side zones run only between the top and bottom padding, so the corner squares belong
        /// to the Up and Down zones except on shared borders. Math.Abs keeps every position and
        /// size non-negative, which Rect requires. Example: a 400x300 viewport with padding Left
        /// 20, Top 30, Right 20, Bottom 30 gives Right = (380, 30, 20, 240) and Down = (0, 270,
        /// 400, 30). Any other direction returns Rect.Empty, which intersects nothing.
        /// </summary>
        internal Rect GetScrollCoordinatesForArea(ScrollingDirection direction)
        {
            switch (direction)
            {
                case ScrollingDirection.Left:
                    return new Rect(0,
                        this.scrollingSettings.ScrollAreaPadding.Top,
                        this.scrollingSettings.ScrollAreaPadding.Left,
                        Math.Abs(this.scrollingInfo.ViewportHeight - this.scrollingSettings.ScrollAreaPadding.Top - this.scrollingSettings.ScrollAreaPadding.Bottom));
                case ScrollingDirection.Up:
                    return new Rect(0,
                        0,
                        this.scrollingInfo.ViewportWidth,
                        this.scrollingSettings.ScrollAreaPadding.Top);
                case ScrollingDirection.Right:
                    return new Rect(Math.Abs(this.scrollingInfo.ViewportWidth - this.scrollingSettings.ScrollAreaPadding.Right),
                        this.scrollingSettings.ScrollAreaPadding.Top,
                        this.scrollingSettings.ScrollAreaPadding.Right,
                        Math.Abs(this.scrollingInfo.ViewportHeight - this.scrollingSettings.ScrollAreaPadding.Top - this.scrollingSettings.ScrollAreaPadding.Bottom));
                case ScrollingDirection.Down:
                    return new Rect(0,
                        Math.Abs(this.scrollingInfo.ViewportHeight - this.scrollingSettings.ScrollAreaPadding.Bottom),
                        this.scrollingInfo.ViewportWidth,
                        this.scrollingSettings.ScrollAreaPadding.Bottom);
                default:
                    return Rect.Empty;
            }
        }

        private Dictionary<ScrollingDirection, Rect> GetScrollAreas()
        {
            Dictionary<ScrollingDirection, Rect> scrollAreas = new Dictionary<ScrollingDirection, Rect>
            {
                {ScrollingDirection.Left, this.GetScrollCoordinatesForArea(ScrollingDirection.Left)},
                {ScrollingDirection.Up, this.GetScrollCoordinatesForArea(ScrollingDirection.Up)},
                {ScrollingDirection.Right, this.GetScrollCoordinatesForArea(ScrollingDirection.Right)},
                {ScrollingDirection.Down, this.GetScrollCoordinatesForArea(ScrollingDirection.Down)},
            };

            return scrollAreas;
        }
        #endregion


        #region Drag Event Handlers

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (this.timer != null)
            {
                this.timer.Stop();
            }
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            if (this.timer != null)
            {
                this.timer.Stop();
            }
        }

        /// <summary>
        /// Only ever starts the timer, never stops it. The interval is read from the settings only
        /// at the moment the timer starts.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            Point pointOnDropTarget = this.scrollingInfo.TransformFromDropTargetToViewPort(e.GetPosition(this.dropTarget));
            this.scrollDirection = this.GetScrollingDirection(pointOnDropTarget);

            if (!this.timer.IsEnabled && this.scrollDirection != ScrollingDirection.None)
            {
                this.timer.Interval = this.scrollingSettings.ScrollStepTime;
                this.timer.Start();
            }
        }

        /// <summary>
        /// Offsets are clamped to at least 0 for Left and Up, and to at most the extent for Right
        /// and Down. Example: HorizontalOffset 5 with ScrollStep 20 going Left requests 0.
        /// VerticalOffset 590 with ScrollStep 20 and ExtentHeight 600 going Down requests 600.
        /// </summary>
        private void UpdateViewPort(ScrollingDirection direction)
        {
            switch (direction)
            {
                case ScrollingDirection.Left:
                    this.scrollingService.ScrollHorizontal(Math.Max(0, this.scrollingInfo.HorizontalOffset - this.scrollingSettings.ScrollStep));
                    break;
                case ScrollingDirection.Up:
                    this.scrollingService.ScrollVertical(Math.Max(0, this.scrollingInfo.VerticalOffset - this.scrollingSettings.ScrollStep));
                    break;
                case ScrollingDirection.Right:
                    this.scrollingService.ScrollHorizontal(Math.Min(this.scrollingInfo.ExtentWidth, this.scrollingInfo.HorizontalOffset + this.scrollingSettings.ScrollStep));
                    break;
                case ScrollingDirection.Down:
                    this.scrollingService.ScrollVertical(Math.Min(this.scrollingInfo.ExtentHeight, this.scrollingInfo.VerticalOffset + this.scrollingSettings.ScrollStep));
                    break;
                default:
                    break;
            }
        }
        #endregion
     }

}
