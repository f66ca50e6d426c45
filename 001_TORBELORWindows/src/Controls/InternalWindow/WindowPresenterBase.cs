/*
 * Presents one hosted window as a ContentPresenter, storing its position, size, state, resize
 * mode, resize border and caption height as dependency properties. Changes to position, size and
 * state go through static callbacks to virtual hooks that subclasses override, and a state change
 * is also written back to a bound source. Measuring picks a default size when content sizing is
 * off and the space is unbounded, then clips the presenter to the chosen size. Helper methods set
 * size and position together, build the nine hit-test rectangles for resize edges, corners and the
 * title bar from ResizeBorder and CaptionHeight, and filter which of those areas may act.
 */
namespace TORBELOR.Windows.Controls.InternalWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>Provides common implementation for a <see cref="RadWindow"/> presenter.</summary>
    public class WindowPresenterBase : ContentPresenter
    {
        /// <summary>Identifies the Left dependency property.</summary>
        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register("Left", typeof(double), typeof(WindowPresenterBase), new PropertyMetadata(OnWindowPositionChanged));

        /// <summary>Identifies the Top dependency property.</summary>
        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register("Top", typeof(double), typeof(WindowPresenterBase), new PropertyMetadata(OnWindowPositionChanged));

        /// <summary>Identifies the WindowWidth dependency property.</summary>
        public static readonly DependencyProperty WindowWidthProperty =
            DependencyProperty.Register("WindowWidth", typeof(double), typeof(WindowPresenterBase), new PropertyMetadata(OnWindowSizeChanged));

        /// <summary>Identifies the WindowHeight dependency property.</summary>
        public static readonly DependencyProperty WindowHeightProperty =
            DependencyProperty.Register("WindowHeight", typeof(double), typeof(WindowPresenterBase), new PropertyMetadata(OnWindowSizeChanged));

        /// <summary>Identifies the WindowState dependency property.</summary>
        public static readonly DependencyProperty WindowStateProperty =
            DependencyProperty.Register("WindowState", typeof(WindowState), typeof(WindowPresenterBase), new PropertyMetadata(OnWindowStateChanged));

        /// <summary>Identifies the WindowResizeMode dependency property.</summary>
        public static readonly DependencyProperty WindowResizeModeProperty =
            DependencyProperty.Register("WindowResizeMode", typeof(ResizeMode), typeof(WindowPresenterBase), null);

        /// <summary>Identifies the SizeToContent dependency property.</summary>
        public static readonly DependencyProperty SizeToContentProperty =
            DependencyProperty.Register("SizeToContent", typeof(bool), typeof(WindowPresenterBase), new PropertyMetadata(true));

        /// <summary>Identifies the ResizeBorder dependency property.</summary>
        public static readonly DependencyProperty ResizeBorderProperty =
            DependencyProperty.Register("ResizeBorder", typeof(Thickness), typeof(WindowPresenterBase), null);

        /// <summary>Identifies the CaptionHeight dependency property.</summary>
        public static readonly DependencyProperty CaptionHeightProperty =
            DependencyProperty.Register("CaptionHeight", typeof(double), typeof(WindowPresenterBase), null);

        /// <summary>
        /// Reused by GenerateHitTestRectangles on every call, so an array returned earlier changes
        /// when the rectangles are regenerated.
        /// </summary>
        private Rect[] hitTestRectangles;

        /// <summary>Initializes a new instance of the WindowPresenterBase class.</summary>
        /// <param name="windowHost">The window presented by this instance.</param>
        public WindowPresenterBase(IDragAware windowHost)
        {
            this.DragAware = windowHost;
            // One slot per ThumbType area; the nine values indexed in GenerateHitTestRectangles
            // must fall between 0 and 8.
            this.hitTestRectangles = new Rect[9];
        }

        /// <summary>Gets or sets the left position of the window presented by this instance.</summary>
        public double Left
        {
            get { return (double)this.GetValue(LeftProperty); }
            set { this.SetValue(LeftProperty, value); }
        }

        /// <summary>Gets or sets the top position of the window presented by this instance.</summary>
        public double Top
        {
            get { return (double)this.GetValue(TopProperty); }
            set { this.SetValue(TopProperty, value); }
        }

        /// <summary>Gets the <see cref="IDragAware"/> object presented by this instance.</summary>
        public IDragAware DragAware { get; private set; }

        /// <summary>Gets or sets the resize mode of the window presented by this instance.</summary>
        public ResizeMode WindowResizeMode
        {
            get { return (ResizeMode)this.GetValue(WindowResizeModeProperty); }
            set { this.SetValue(WindowResizeModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the resize border of the window presented by this instance. When the mouse is hovered over the center area of the window,
        /// default cursor is used. Otherwise, resize cursor is used.
        /// </summary>
        public Thickness ResizeBorder
        {
            get { return (Thickness)this.GetValue(ResizeBorderProperty); }
            set { this.SetValue(ResizeBorderProperty, value); }
        }

        /// <summary>Gets or sets the height of the window presented by this instance.</summary>
        public double WindowHeight
        {
            get { return (double)this.GetValue(WindowHeightProperty); }
            set { this.SetValue(WindowHeightProperty, value); }
        }

        /// <summary>Gets or sets the width of the window presented by this instance.</summary>
        public double WindowWidth
        {
            get { return (double)this.GetValue(WindowWidthProperty); }
            set { this.SetValue(WindowWidthProperty, value); }
        }

        /// <summary>Gets or sets a value indicating whether to size the window to its content.</summary>
        public bool SizeToContent
        {
            get { return (bool)this.GetValue(SizeToContentProperty); }
            set { this.SetValue(SizeToContentProperty, value); }
        }

        /// <summary>Gets or sets the caption height of the presented window.</summary>
        public double CaptionHeight
        {
            get { return (double)this.GetValue(CaptionHeightProperty); }
            set { this.SetValue(CaptionHeightProperty, value); }
        }

        /// <summary>Gets or sets the state of the window presented by this instance.</summary>
        public WindowState WindowState
        {
            get { return (WindowState)this.GetValue(WindowStateProperty); }
            set { this.SetValue(WindowStateProperty, value); }
        }

        /// <summary>Gets or sets the initial position of the window presented by this instance.</summary>
        protected Rect InitialPosition { get; set; }

        /// <inheritdoc />
        protected override Size MeasureOverride(Size availableSize)
        {
            // The default size is the maximum size from GetMaximumSize scaled by
            // RadWindow.DefaultSizeRatio in each direction.
            Size maximumSize = this.GetMaximumSize();
            Size defaultSizeRatio = new Size(maximumSize.Width * RadWindow.DefaultSizeRatio, maximumSize.Height * RadWindow.DefaultSizeRatio);
            // An unbounded side only takes the default size when SizeToContent is false; with
            // SizeToContent true it stays unbounded and the content decides.
            if (!this.SizeToContent)
            {
                if (double.IsInfinity(availableSize.Width))
                {
                    availableSize.Width = defaultSizeRatio.Width;
                }

                if (double.IsInfinity(availableSize.Height))
                {
                    availableSize.Height = defaultSizeRatio.Height;
                }
            }

            var size = base.MeasureOverride(availableSize);

            // Any bounded side of the available size replaces what the content asked for, so the
            // presenter fills a finite constraint. Example: available (Infinity, 500) with
            // SizeToContent true and content wanting 320 by 240 gives 320 by 500.
            if (!double.IsInfinity(availableSize.Width))
            {
                size.Width = availableSize.Width;
            }

            if (!double.IsInfinity(availableSize.Height))
            {
                size.Height = availableSize.Height;
            }

            // Clips everything to the measured size from the origin, so content larger than the
            // window is not drawn outside it.
            this.Clip = new RectangleGeometry { Rect = new Rect(default(Point), size) };

            return size;
        }

        /// <summary>Gets maximum size for the <see cref="RadWindow" />.</summary>
        /// <returns>The maximum size for the <see cref="RadWindow" />.</returns>
        protected virtual Size GetMaximumSize()
        {
            // The base maximum is the application size; subclasses can supply a different bound,
            // which only affects the default size in MeasureOverride.
            return ApplicationHelper.ApplicationSize;
        }

        /// <summary>Callback that is invoked when state of the presented window is changed.</summary>
        /// <param name="oldState">The previous window state.</param>
        protected virtual void OnWindowStateChanged(WindowState oldState)
        {
            // If WindowState is bound, the new value is pushed back to the binding source; when it
            // is not bound the expression is null and nothing happens.
            var bindingExpression = this.GetBindingExpression(WindowStateProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }
        
        private static void OnWindowSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Forwards to the instance hook; the type check only skips objects that are not
            // presenters.
            if (d is WindowPresenterBase instance)
            {
                instance.OnWindowSizeChanged();
            }
        }

        private static void OnWindowPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WindowPresenterBase instance)
            {
                instance.OnWindowPositionChanged();
            }
        }

        private static void OnWindowStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WindowPresenterBase instance)
            {
                // The old state is handed on, so a subclass can compare it with the current
                // WindowState.
                instance.OnWindowStateChanged((WindowState)e.OldValue);
            }
        }

        /// <summary>Callback that is invoked when size of the presented window is changed.</summary>
        protected virtual void OnWindowSizeChanged()
        {
        }

        /// <summary>Callback that is invoked when position of the presented window is changed.</summary>
        protected virtual void OnWindowPositionChanged()
        {
        }

        /// <summary>Resize window to fit in specified position.</summary>
        /// <param name="position">The target rectangle.</param>
        protected void Resize(Rect position)
        {
            // Only the stored window size changes; the presenter's own Width and Height are left
            // as they are.
            this.WindowWidth = position.Width;
            this.WindowHeight = position.Height;
        }

        /// <summary>Updates presented window position.</summary>
        /// <param name="position">The target rectangle.</param>
        protected void UpdatePosition(Rect position)
        {
            // Only Left and Top change; the rectangle's size is ignored.
            this.Left = position.Left;
            this.Top = position.Top;
        }

        /// <summary>Sets the size and position of presented window.</summary>
        /// <param name="rect">The target rectangle.</param>
        protected void SetSizeAndPosition(Rect rect)
        {
            // set window rendered size to target
            this.Width = rect.Width;
            // Setting the rendered size first means OnWindowSizeChanged runs, through the
            // WindowWidth and WindowHeight setters, before OnWindowPositionChanged does for Left
            // and Top.
            this.Height = rect.Height;

            // save target rectanlge to the value specified by user/user-gesture
            if (this.WindowState == WindowState.Maximized)
            {
                // A maximized window records NaN here instead of the maximized rectangle's size,
                // while its rendered Width and Height still take that size.
                this.WindowWidth = double.NaN;
                this.WindowHeight = double.NaN;
            }
            else
            {
                this.WindowWidth = rect.Width;
                this.WindowHeight = rect.Height;
            }

            this.Left = rect.Left;
            this.Top = rect.Top;
        }

        /// <summary>Regenerates hit test rectangles.</summary>
        /// <returns>The generated hit test rectangles in presential coordinates.</returns>
        protected Rect[] GenerateHitTestRectangles()
        {
            // Rectangles are in the presenter's own coordinates. Example: 400 by 300 with a border
            // of 5 on each side gives East (395, 0, 5, 300), South (0, 295, 400, 5) and
            // SouthEast (395, 295, 5, 5).
            Thickness border = this.ResizeBorder;

            Rect[] hittestResult = this.hitTestRectangles;

            // Each edge spans its whole side, so it overlaps the two corner rectangles at its
            // ends.
            hittestResult[(int)ThumbType.West].X = 0;
            hittestResult[(int)ThumbType.West].Y = 0;
            hittestResult[(int)ThumbType.West].Width = border.Left;
            hittestResult[(int)ThumbType.West].Height = this.ActualHeight;

            hittestResult[(int)ThumbType.East].X = this.ActualWidth - border.Right;
            hittestResult[(int)ThumbType.East].Y = 0;
            hittestResult[(int)ThumbType.East].Width = border.Right;
            hittestResult[(int)ThumbType.East].Height = this.ActualHeight;

            hittestResult[(int)ThumbType.North].X = 0;
            hittestResult[(int)ThumbType.North].Y = 0;
            hittestResult[(int)ThumbType.North].Width = this.ActualWidth;
            hittestResult[(int)ThumbType.North].Height = border.Top;

            hittestResult[(int)ThumbType.South].X = 0;
            hittestResult[(int)ThumbType.South].Y = this.ActualHeight - border.Bottom;
            hittestResult[(int)ThumbType.South].Width = this.ActualWidth;
            hittestResult[(int)ThumbType.South].Height = border.Bottom;

            hittestResult[(int)ThumbType.NorthWest].X = 0;
            hittestResult[(int)ThumbType.NorthWest].Y = 0;
            hittestResult[(int)ThumbType.NorthWest].Width = border.Left;
            hittestResult[(int)ThumbType.NorthWest].Height = border.Top;

            hittestResult[(int)ThumbType.SouthWest].X = 0;
            hittestResult[(int)ThumbType.SouthWest].Y = this.ActualHeight - border.Bottom;
            hittestResult[(int)ThumbType.SouthWest].Width = border.Left;
            hittestResult[(int)ThumbType.SouthWest].Height = border.Bottom;

            hittestResult[(int)ThumbType.NorthEast].X = this.ActualWidth - border.Right;
            hittestResult[(int)ThumbType.NorthEast].Y = 0;
            hittestResult[(int)ThumbType.NorthEast].Width = border.Right;
            hittestResult[(int)ThumbType.NorthEast].Height = border.Top;

            hittestResult[(int)ThumbType.SouthEast].X = this.ActualWidth - border.Right;
            hittestResult[(int)ThumbType.SouthEast].Y = this.ActualHeight - border.Bottom;
            hittestResult[(int)ThumbType.SouthEast].Width = border.Right;
            hittestResult[(int)ThumbType.SouthEast].Height = border.Bottom;

            // The title area spans the full width from the top, with height CaptionHeight, and
            // overlaps the top edge and top corners.
            hittestResult[(int)ThumbType.Title].X = 0;
            hittestResult[(int)ThumbType.Title].Y = 0;
            hittestResult[(int)ThumbType.Title].Width = this.ActualWidth;
            hittestResult[(int)ThumbType.Title].Height = this.CaptionHeight;

            return hittestResult;
        }

        /// <summary>Specifies thumb type and Title Bar to be enable or disable.</summary>
        /// <param name="input">Type of thumb.</param>
        /// <returns>Resize type thumb input.</returns>
        protected ThumbType CoerceThumb(ThumbType input)
        {
            // The title bar always passes through; a resize area is allowed only when the window
            // is Normal and the mode is exactly CanResize. Example: West when Maximized, or
            // with CanResizeWithGrip, becomes NONE.
            if ((this.WindowState == WindowState.Normal && this.WindowResizeMode == ResizeMode.CanResize)
                || input == ThumbType.Title)
            {
                return input;
            }

            return ThumbType.NONE;
        }
    }
}
