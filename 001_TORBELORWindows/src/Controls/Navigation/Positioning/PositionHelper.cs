/*
 * Computes where a window may be placed and how large it may be. UpdatePropertiesDependantOnWindow
 * must run first: it records whether movement is restricted and stores the allowed rectangle
 * derived from the application's bounds. CoerceBoundingBox then takes the window's rectangle
 * before and after a drag or resize, and returns an adjusted rectangle that respects the size
 * limits and either stays inside that area or keeps part of the window within reach.
 */
namespace TORBELOR.Windows.Controls.Navigation.Positioning
{
    using System;
    using System.Windows;

    internal class PositionHelper
    {
        private WindowBase window;
        public PositionHelper(WindowBase window)
        {
            this.window = window;
        }

        /// <summary>
        /// A NaN MinWidth is treated as 0 so it can act as a lower bound. MaxWidth is passed
        /// through unchanged and may be infinity.
        /// </summary>
        public double MinWidth
        {
            get
            {
                if (!double.IsNaN(this.window.MinWidth))
                {
                    return this.window.MinWidth;
                }

                return 0;
            }
        }

        public double MaxWidth
        {
            get { return this.window.MaxWidth; }
        }

        public double MinHeight
        {
            get
            {
                if (!double.IsNaN(this.window.MinHeight))
                {
                    return this.window.MinHeight;
                }

                return 0;
            }
        }

        public double MaxHeight
        {
            get { return this.window.MaxHeight; }
        }

        public Rect RestrictedArea
        {
            get;
            private set;
        }

        public bool IsRestricted
        {
            get;
            private set;
        }

        public bool IsRestrictedWhenMaximized
        {
            get;
            private set;
        }

        /// <summary>
        /// With restriction on, the area is the app rectangle shrunk by the margin, with width and
        /// height floored at 0. For example, location (100,50), size 800x600 and a margin of 10 on
        /// every side give Rect(110,60,780,580). With restriction off, the margin is ignored.
        /// IsRestrictedWhenMaximized is only stored here.
        /// </summary>
        public void UpdatePropertiesDependantOnWindow(Point appLocation, Size appSize, bool isRestricted, Thickness restrictedAreaMargin, bool isRestrictedWhenMaximized)
        {
            this.IsRestricted = isRestricted;
            this.IsRestrictedWhenMaximized = isRestrictedWhenMaximized;
            if (isRestricted)
            {
                var left = appLocation.X + restrictedAreaMargin.Left;
                var width = Math.Max(appSize.Width - restrictedAreaMargin.Right - restrictedAreaMargin.Left, 0);
                var top = appLocation.Y + restrictedAreaMargin.Top;
                var height = Math.Max(appSize.Height - restrictedAreaMargin.Bottom - restrictedAreaMargin.Top, 0);
                this.RestrictedArea = new Rect(left, top, width, height);
            }
            else
            {
                this.RestrictedArea = new Rect(appLocation, appSize);
            }
        }

        public Rect CoerceBoundingBox(Rect initialRect, Rect destinationRect, bool isResize)
        {
            // A resize counts as horizontal only when the left edge moved, and as vertical only
            // when the top moved. Dragging the right or bottom edge leaves both flags false.
            bool isHorizontalResize = isResize && destinationRect.Left != initialRect.Left;
            bool isVerrticalResize = isResize && destinationRect.Top != initialRect.Top;

            var point = new Point(destinationRect.X, destinationRect.Y);
            var size = new Size(destinationRect.Width, destinationRect.Height);

            // Size is limited first: it must lie between the minimum and the smaller of the
            // maximum and the area's extent, so the window is never larger than the allowed area.
            size.Width = MathUtilities.Clamp(size.Width, this.MinWidth, Math.Min(this.MaxWidth, this.RestrictedArea.Width));
            size.Height = MathUtilities.Clamp(size.Height, this.MinHeight, Math.Min(this.MaxHeight, this.RestrictedArea.Height));

            // When the left edge is dragged and the limit changed the width, X is recomputed to
            // keep the right edge fixed. For example, a right edge at 500 and a width clamped to
            // 200 give X = 300.
            if (isHorizontalResize && size.Width != destinationRect.Width)
            {
                point.X = initialRect.Right - size.Width;
            }
            if (isVerrticalResize && size.Height != destinationRect.Height)
            {
                point.Y = initialRect.Bottom - size.Height;
            }
            
            if (this.IsRestricted)
            {
                if (isResize)
                {
                    // If the dragged left edge passes the area's left side, X is pushed back and
                    // the width shrinks by the same amount, so the right edge stays put. For
                    // example, X = 40 with the area's left at 50 gives X = 50 and a width 10
                    // smaller.
                    if (isHorizontalResize && destinationRect.Width == size.Width)
                    {
                        var oldX = point.X;
                        point.X = Math.Max(point.X, this.RestrictedArea.Left);
                        size.Width -= point.X - oldX;
                    }
                    else if (!isHorizontalResize)
                    {
                        // When the right edge is dragged, the width is cut so that edge stays
                        // inside the area.
                        size.Width = Math.Min(size.Width, this.RestrictedArea.Right - point.X);
                    }

                    if (isVerrticalResize && destinationRect.Height == size.Height)
                    {
                        var oldY = point.Y;
                        point.Y = Math.Max(point.Y, this.RestrictedArea.Top);
                        size.Height -= point.Y - oldY;
                    }
                    else if (!isVerrticalResize)
                    {
                        size.Height = Math.Min(size.Height, this.RestrictedArea.Bottom - point.Y);
                    }
                }
                else
                {
                    // A move keeps the whole window inside the area.
                    point.X = MathUtilities.Clamp(point.X, this.RestrictedArea.Left, this.RestrictedArea.Right - size.Width);
                    point.Y = MathUtilities.Clamp(point.Y, this.RestrictedArea.Top, this.RestrictedArea.Bottom - size.Height);
                }
            }
            else
            {
                // Without restriction, the window may leave the area, but X stays between Left +
                // min(width, 10) − width and Right − 10. This keeps at least 10 units horizontally
                // inside the area, or the whole window if it is narrower. For example, a width of
                // 300 in an area from 0 to 1000 allows X from −290 to 990. Y may range from 10
                // above the area's top to 10 above its bottom.
                point.X = MathUtilities.Clamp(point.X, this.RestrictedArea.Left + Math.Min(size.Width, 10) - size.Width, this.RestrictedArea.Right - 10);
                point.Y = MathUtilities.Clamp(point.Y, this.RestrictedArea.Top - 10, this.RestrictedArea.Bottom - 10);
            }

            return new Rect(point.X, point.Y, size.Width, size.Height);
        }
    }
}
