/*
 * Shows a window inside a host panel and lets the user move and resize it by its title and edges.
 * Left/Top drive a TranslateTransform, and the state-change hooks store and restore the geometry
 * for the normal, minimized and maximized states. Mouse handling runs in a fixed order: a
 * left-button press hit-tests the frame and captures the mouse, moves compute a new rectangle from
 * the drag start, and release or lost capture ends the drag. Each drag step goes through
 * DragAware, which can adjust the rectangle before it is applied. The first measure after opening
 * places the window by its startup location.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    /// <summary>
    /// Represents the <see cref="BrowserWindow"/> control's visual presenter.
    /// </summary>
    internal class BrowserWindowPresenter : WindowPresenterBase
    {
        #region Fields

        /// <summary>
        /// Mouse position at the moment the drag began; every drag step measures its deltas from
        /// here.
        /// </summary>
        private Point startDragPoint;
        /// <summary>
        /// Frame part grabbed when the drag began; it decides in TryDrag how deltas change position
        /// and size.
        /// </summary>
        private ThumbType draggedThumb = ThumbType.NONE;
        /// <summary>
        /// True between a successful capture and the end of the drag; the mouse-up, lost-capture
        /// and move handlers all read it.
        /// </summary>
        bool isDragging = false;
        /// <summary>
        /// Geometry saved when leaving the minimized state; it stays null until the window has been
        /// minimized once.
        /// </summary>
        private Rect? minimizedSizeAndPosition;
        private PopupWindowHost windowHost;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the <see cref="BrowserWindowPresenter"/> class.
        /// </summary>
        public BrowserWindowPresenter(PopupWindowHost windowHost)
            : base(windowHost)
        {
            this.windowHost = windowHost;

            // The presenter is moved by a translation bound to its own Left and Top rather than by
            // layout, so changing Left/Top repositions it directly.
            RenderTransform = new TranslateTransform();
            BindingOperations.SetBinding(RenderTransform, TranslateTransform.XProperty, new Binding("Left") { Source = this });
            BindingOperations.SetBinding(RenderTransform, TranslateTransform.YProperty, new Binding("Top") { Source = this });

            MouseMove += OnMouseMove;
            LostMouseCapture += OnLostMouseCapture;
            // Registered with handledEventsToo set to true, so a press or release still reaches
            // the drag logic when child content has already handled the event.
            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown), true);
            AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseLeftButtonUp), true);
        }

        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Set to true by the host on each Open; the next MeasureOverride reads it once to place
        /// the window, then clears it.
        /// </summary>
        public bool IsMeasuredForFirstTime
        {
            get;
            set;
        }

        public Rect NormalSizeAndPosition { get; set; }

        /// <summary>
        /// Geometry for the current state: the host's maximized area, the saved minimized rectangle
        /// (or the normal X/Y with NaN width and height before one is saved), or the normal
        /// rectangle.
        /// </summary>
        private Rect SizeAndPosition
        {
            get
            {
                switch (WindowState)
                {
                    case WindowState.Maximized:
                        return windowHost.GetMaximizedArea();
                    case WindowState.Minimized:
                        if (!minimizedSizeAndPosition.HasValue)
                        {
                            return new Rect(NormalSizeAndPosition.X,
                                            NormalSizeAndPosition.Y,
                                            double.NaN,
                                            double.NaN);
                        }
                        return minimizedSizeAndPosition.Value;
                }

                return NormalSizeAndPosition;
            }
        }
        #endregion // Properties

        /// <summary>
        /// Lets the host reapply the maximized area when the root visual is resized; other states
        /// are left alone.
        /// </summary>
        public void UpdateMaximizedSize() {
            if(this.WindowState == WindowState.Maximized) {
                SetSizeAndPosition(this.SizeAndPosition);
            }
        }

        protected override void OnWindowSizeChanged() {
            base.OnWindowSizeChanged();

            UpdatePresenterSize();
        }

        /// <summary>
        /// The geometry of the state being left is saved first, then the geometry of the new state
        /// is applied; swapping the two would apply a rectangle before it is recorded.
        /// </summary>
        protected override void OnWindowStateChanged(WindowState oldState) {
            base.OnWindowStateChanged(oldState);

            UpdatePosition(oldState);
            SetSizeAndPosition(this.SizeAndPosition);
        }

        /// <summary>
        /// On the first measure after Open, the measured size is used to compute the startup
        /// position; the flag is cleared first so later measures leave the position alone.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize) {
            var result = base.MeasureOverride(availableSize);

            if (this.IsMeasuredForFirstTime) {
                this.IsMeasuredForFirstTime = false;
                var startupLocation = this.windowHost.GetWindowStartupLocation();
                this.UpdateStartupLocation(startupLocation, result);
            }

            return result;
        }

        /// <summary>
        /// The largest size reported to the base is that of the host's maximized area.
        /// </summary>
        protected override Size GetMaximumSize()
        {
            var area = this.windowHost.GetMaximizedArea();
            return new Size(area.Width, area.Height);
        }
 
        /// <summary>
        /// Gets the cursor to be displayed when the mouse is over the given <see cref="ThumbType"/>.
        /// </summary>
        private static Cursor GetCursorForThumb(ThumbType type)
        {
            switch (type)
            {
                case ThumbType.West:
                case ThumbType.East:
                    return Cursors.SizeWE;

                case ThumbType.North:
                case ThumbType.South:
                    return Cursors.SizeNS;

                case ThumbType.NorthWest:
                case ThumbType.SouthEast:
                    return Cursors.SizeNWSE;

                case ThumbType.NorthEast:
                case ThumbType.SouthWest:
                    return Cursors.SizeNESW;

                default:
                    return Cursors.Arrow;
            }
        }

        private UIElement GetHost() {
            return this.windowHost.GetHost();
        }

        /// <summary>
        /// Only in the normal state does the presenter follow the window's own width and height;
        /// maximized and minimized sizes come from SizeAndPosition.
        /// </summary>
        private void UpdatePresenterSize() {
            if (this.WindowState == WindowState.Normal) {
                this.Width = this.WindowWidth;
                this.Height = this.WindowHeight;
            }
        }

        /// <summary>
        /// Occurs when the left mouse button is pressed over this presenter.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Keeps an earlier Handled flag intact and only marks the event handled when a drag
            // actually starts.
            e.Handled = TryBeginDrag(e.GetMousePositionAtScreenRoot(GetHost())) || e.Handled;
        }

        /// <summary>
        /// A double-click on the title of a resizable window toggles between Normal and Maximized
        /// (a minimized window goes to Normal) and starts no drag. Otherwise any hit thumb starts a
        /// drag when capture succeeds. Returns true only when dragging begins.
        /// </summary>
        private bool TryBeginDrag(Point globalMousePosition)
        {
            this.draggedThumb = CoerceThumb(HitTest(globalMousePosition));
            if (this.draggedThumb == ThumbType.Title && this.IsDoubleClick() && this.WindowResizeMode == ResizeMode.CanResize)
            {
                this.ReleaseMouseCapture();
                this.WindowState = this.WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            }
            else if (this.draggedThumb != ThumbType.NONE && CaptureMouse())
            {
                this.startDragPoint = globalMousePosition;
                InitializeDragging(globalMousePosition, this.draggedThumb != ThumbType.Title);

                return true;
            }

            return false;
        }

        private void InitializeDragging(Point globalMousePosition, bool isResize) {
            // The true case is a grabbed resize edge, as opposed to the title or nothing.
            var isInitialPositionUninitialized = this.draggedThumb != ThumbType.Title && this.draggedThumb != ThumbType.NONE;
            // Captures the starting rectangle for the drag. When resizing and Width or Height is
            // NaN (auto size), ActualWidth/ActualHeight are used so the size arithmetic in TryDrag
            // has a real number to start from.
            InitialPosition = new Rect(Left,
                                       Top,
                                       double.IsNaN(Width) && isInitialPositionUninitialized ? ActualWidth : Width,
                                       double.IsNaN(Height) && isInitialPositionUninitialized ? ActualHeight : Height);
            isDragging = true;

            OnDragStart(globalMousePosition, isResize);
        }

        private void OnDragStart(Point globalMousePosition, bool isResize) {
            this.DragAware.OnDragStart(globalMousePosition, isResize);
        }

        /// <summary>
        /// Gets the thumb of the window under the given mouse position.
        /// </summary>
        private ThumbType HitTest(Point globalMousePosition)
        {
            return HitTest(globalMousePosition, GenerateHitTestRectangles());
        }

        /// <summary>
        /// Converts the screen point to presenter coordinates, then returns the first rectangle
        /// that contains it. The array index is cast to ThumbType, so the rectangle order must
        /// follow the enum order.
        /// </summary>
        private ThumbType HitTest(Point globalMousePosition, Rect[] rects)
        {
            var localPosition = TransformToPresenterCoordinates(globalMousePosition);

            // When any element at that point passes WindowHost.GetHitTestable, no thumb is
            // reported, so that element gets the click instead of the frame.
            if (
                !this.GetElementsInHostCoordinates<UIElement>(localPosition).Any(WindowHost.GetHitTestable)
            )
            {
                for (int i = 0; i < rects.Length; i++)
                {
                    if (rects[i].Contains(localPosition))
                    {
                        return (ThumbType)i;
                    }
                }
            }

            return ThumbType.NONE;
        }

        private Point TransformToPresenterCoordinates(Point globalMousePosition) {
            return this.TransformToVisualSafe(GetHost()).Inverse.Transform(globalMousePosition);
        }

        /// <summary>
        /// Occurs when a mouse button is released.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends only a drag that is in progress; a stray button-up with no drag does nothing.
            if (this.isDragging)
            {
                FinishDrag();

                // Reported as a completed drag, because FinishDrag cleared isDragging before
                // capture was released, so the LostMouseCapture handler does not report it a
                // second time as canceled.
                OnDragEnd(e.GetMousePositionAtScreenRoot(GetHost()), false);
            }
        }

        /// <summary>
        /// Occurs when this presenter loses mouse capture.
        /// </summary>
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Reached when capture is lost while dragging for any reason other than FinishDrag,
            // which is then reported as a canceled drag.
            if (this.isDragging)
            {
                FinishDrag();

                OnDragEnd(e.GetMousePositionAtScreenRoot(GetHost()), true);
            }
        }


        private void OnDragEnd(Point globalMousePosition, bool isCanceled) {
           this.DragAware.OnDragEnd(globalMousePosition, isCanceled, this.draggedThumb != ThumbType.Title);
        }

        private void FinishDrag()
        {
            // The flag must be cleared before releasing capture, since the release raises
            // LostMouseCapture synchronously and would otherwise end the drag twice.
            this.isDragging = false;

            //Raises LostMouseCapture
            ReleaseMouseCapture();
        }

        /// <summary>
        /// Occurs when the mouse has moved over this element.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDragging)
            {
                TryDrag(e.GetMousePositionAtScreenRoot(GetHost()), this.draggedThumb);
            }
            else
            {
                // With no drag running, movement only updates the cursor for the edge under the
                // mouse.
                UpdateCursor(e.GetMousePositionAtScreenRoot(this));
            }
        }

        private void UpdateCursor(Point globalMousePosition)
        {
            UpdateCursor(CoerceThumb(HitTest(globalMousePosition)));
        }

        private void UpdateCursor(ThumbType type)
        {
            Cursor = GetCursorForThumb(type);
        }

        /// <summary>
        /// Deltas are start minus current, so moving the mouse 30 px right gives xChange = -30.
        /// Each step starts from InitialPosition, not from the last step. Dragging the West edge
        /// right by 30 from X=100, Width=400 gives X=130, Width=370; dragging the East edge the
        /// same way gives Width=430.
        /// </summary>
        private void TryDrag(Point globalMousePosition, ThumbType thumb)
        {
            var xChange = this.startDragPoint.X - globalMousePosition.X;
            var yChange = this.startDragPoint.Y - globalMousePosition.Y;
            if (WindowState == WindowState.Maximized)
            {
                // A maximized window is only restored once the mouse has moved more than 4 px on
                // either axis, so a plain click on the title does not unmaximize it.
                if (Math.Abs(xChange) > 4 || Math.Abs(yChange) > 4)
                {
                    var oldSizeAndPosition = this.SizeAndPosition;
                    WindowState = WindowState.Normal;
                    // Places the restored window under the cursor, 10 px left of the pointer,
                    // keeping the old top. The drag then restarts as a move from the current
                    // point.
                    Left = globalMousePosition.X - 10D;
                    Top = oldSizeAndPosition.Y;

                    this.startDragPoint = globalMousePosition;
                    this.InitializeDragging(globalMousePosition, false);
                }
            }
            else
            {
                var newRect = this.InitialPosition;
                var width = this.InitialPosition.Width;
                var height = this.InitialPosition.Height;
                switch (thumb)
                {
                    case ThumbType.West:
                        {
                            newRect.X -= xChange;
                            width += xChange;
                            break;
                        }
                    case ThumbType.NorthWest:
                        {
                            newRect.X -= xChange;
                            newRect.Y -= yChange;
                            width += xChange;
                            height += yChange;
                            break;
                        }
                    case ThumbType.North:
                        {
                            newRect.Y -= yChange;
                            height += yChange;
                            break;
                        }
                    case ThumbType.NorthEast:
                        {
                            newRect.Y -= yChange;
                            width -= xChange;
                            height += yChange;
                            break;
                        }
                    case ThumbType.East:
                        {
                            width -= xChange;
                            break;
                        }
                    case ThumbType.SouthEast:
                        {
                            width -= xChange;
                            height -= yChange;
                            break;
                        }
                    case ThumbType.South:
                        {
                            height -= yChange;
                            break;
                        }
                    case ThumbType.SouthWest:
                        {
                            newRect.X -= xChange;
                            width += xChange;
                            height -= yChange;
                            break;
                        }
                    case ThumbType.Title:
                        {
                            newRect.X -= xChange;
                            newRect.Y -= yChange;
                            break;
                        }
                    // Any other thumb value changes nothing.
                    default:
                        return;
                }

                // Width and height are kept at 1 px or more however far an edge is pulled past the
                // opposite one.
                newRect.Width = Math.Max(1, width);
                newRect.Height = Math.Max(1, height);
                
                // DragAware may adjust the proposed rectangle, and the returned one is applied. A
                // title drag only moves the window, while an edge drag also resizes it.
                var newPosition = OnDragDelta(globalMousePosition, this.InitialPosition, newRect, 
                    this.draggedThumb != ThumbType.Title);

                UpdatePosition(newPosition);

                if (thumb != ThumbType.Title)
                {
                    Resize(newPosition);
                }
            }
        }

        private Rect OnDragDelta(Point globalMousePosition, Rect rect, Rect newPosition, bool isResize)
        {
            return this.DragAware.OnDragDelta(globalMousePosition, rect, newPosition, isResize);
        }

        /// <summary>
        /// CenterScreen, and CenterOwner with an owner that is not a FrameworkElement, both center
        /// in the application area. With an area 1000 wide and a window 301 wide, Left = floor(699
        /// / 2) = 349. CenterOwner with a FrameworkElement owner centers over the owner's
        /// screen-root origin and actual size. Any other value leaves the position unchanged.
        /// </summary>
        private void UpdateStartupLocation(WindowStartupLocation windowStartupLocation, Size desiredSize) {
            var position = default(Point);

            var owner = this.windowHost.GetOwner();

            var feOwner = owner as FrameworkElement;
            var dragableOwner = owner as IWindowDragAware;

            if (dragableOwner != null) {
                position.X = dragableOwner.Left;
                position.Y = dragableOwner.Top;
            }

            var desiredOwnerSize = desiredSize;

            var relativeCentering = windowStartupLocation == WindowStartupLocation.CenterOwner;
            if (windowStartupLocation == WindowStartupLocation.CenterScreen || (relativeCentering && feOwner == null)) {
                var appRoot = ApplicationHelper.ApplicationSize;
                position.X = Math.Floor((appRoot.Width - desiredOwnerSize.Width) / 2);
                position.Y = Math.Floor((appRoot.Height - desiredOwnerSize.Height) / 2);
                UpdatePresenterPosition(position.X, position.Y);
                return;
            }

            if (relativeCentering) {
                position = ApplicationHelper.TransformToScreenRoot(feOwner).Transform(new Point());
                var left = Math.Floor(position.X + (feOwner.ActualWidth - desiredOwnerSize.Width) / 2);
                var top = Math.Floor(position.Y + (feOwner.ActualHeight - desiredOwnerSize.Height) / 2);
                UpdatePresenterPosition(left, top);
            }
        }
        
        private void UpdatePresenterPosition(double left, double top) {
            Left = left;
            Top = top;
        }

        /// <summary>
        /// Records the geometry of the state given, which is the state being left. Normal saves
        /// Left/Top with the window's width and height. Minimized saves only the position, with NaN
        /// size. Maximized keeps nothing, since its area comes from the host.
        /// </summary>
        private void UpdatePosition(WindowState state) {
            switch (state) {
                case WindowState.Normal:
                    this.NormalSizeAndPosition = new Rect(this.Left, this.Top, this.WindowWidth, this.WindowHeight);
                    break;
                case WindowState.Minimized:
                    this.minimizedSizeAndPosition = new Rect(this.Left, this.Top, double.NaN, double.NaN);
                    break;
                default:
                    break;
            }
        }
    }
}
