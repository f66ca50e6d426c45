/*
 * Makes an OS window the chrome-less host of a window. WPF's WindowChrome gives it a caption of
 * CaptionHeight and a resize border of ResizeBorder (none while its ResizeMode is NoResize or
 * CanMinimize), so the system moves and resizes it. Each move
 * or resize step the system proposes is handed to the window host as a drag, and the rectangle the
 * host returns (kept inside a restricted area, for instance) is what the system applies. The
 * system's Close and Move commands are refused while CanCloseWindow or CanMoveWindow is false.
 */
namespace TORBELOR.Windows.Controls.InternalWindow.Standard
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Shell;
    using TORBELOR.Windows.Controls.Navigation;

    /// <summary>
    /// The helper is a DependencyObject so that its settings can be bound and can feed the
    /// WindowChrome through bindings. Instances are made only through MakeWindowChromeless, and its
    /// message hook exists only after the window's SourceInitialized.
    /// </summary>
    internal class ChromelessWindowHelper : DependencyObject
    {
        public static readonly DependencyProperty ResizeBorderProperty =
            DependencyProperty.Register("ResizeBorder", typeof(Thickness), typeof(ChromelessWindowHelper), new PropertyMetadata(new Thickness(), OnResizeChanged));

        /// <summary>
        /// This private property is filled by a binding to the window's ResizeMode. A change to it,
        /// like a change to ResizeBorder, recomputes the chrome's resize border.
        /// </summary>
        private static readonly DependencyProperty ResizeModeProperty =
            DependencyProperty.Register("ResizeMode", typeof(ResizeMode), typeof(ChromelessWindowHelper), new PropertyMetadata(ResizeMode.CanResize, OnResizeChanged));

        /// <summary>
        /// This is bound into WindowChrome.CaptionHeight; the default of 0 gives no caption area.
        /// </summary>
        public static readonly DependencyProperty CaptionHeightProperty =
            DependencyProperty.Register("CaptionHeight", typeof(double), typeof(ChromelessWindowHelper), new PropertyMetadata(0d));

        public static readonly DependencyProperty CanCloseWindowProperty =
            DependencyProperty.Register("CanCloseWindow", typeof(bool), typeof(ChromelessWindowHelper), new PropertyMetadata(true));

        public static readonly DependencyProperty CanMoveWindowProperty =
            DependencyProperty.Register("CanMoveWindow", typeof(bool), typeof(ChromelessWindowHelper), new PropertyMetadata(true));

        /// <summary>
        /// These are the Win32 message and system-command identifiers that WndProc handles.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int WM_SIZING = 0x0214;
        private const int WM_MOVING = 0x0216;
        private const int WM_ENTERSIZEMOVE = 0x0231;
        private const int WM_EXITSIZEMOVE = 0x0232;
        private const int SC_MOVE = 0xF010;
        private const int SC_CLOSE = 0xF060;

        private readonly Window window;
        private readonly IDragAware dragAware;
        /// <summary>
        /// The source is set in OnSourceInitialized. The coordinate helpers below use it and are
        /// reached only from WndProc, which is hooked at that same point.
        /// </summary>
        private HwndSource source;
        private WindowChrome chrome;
        /// <summary>
        /// These are the window's bounds in device-independent units when the current move/size
        /// loop began, passed unchanged to each OnDragDelta of that loop.
        /// </summary>
        private Rect initialRect;

        // Whether the running move/size loop resizes; null while no drag has started.
        private bool? isResize;

        private ChromelessWindowHelper(Window window, IDragAware dragAware)
        {
            this.window = window;
            this.dragAware = dragAware;
        }

        public Thickness ResizeBorder
        {
            get { return (Thickness)this.GetValue(ResizeBorderProperty); }
            set { this.SetValue(ResizeBorderProperty, value); }
        }

        public double CaptionHeight
        {
            get { return (double)this.GetValue(CaptionHeightProperty); }
            set { this.SetValue(CaptionHeightProperty, value); }
        }

        public bool CanCloseWindow
        {
            get { return (bool)this.GetValue(CanCloseWindowProperty); }
            set { this.SetValue(CanCloseWindowProperty, value); }
        }

        public bool CanMoveWindow
        {
            get { return (bool)this.GetValue(CanMoveWindowProperty); }
            set { this.SetValue(CanMoveWindowProperty, value); }
        }

        /// <summary>
        /// Gets the bounds of the OS window in its normal state: its actual bounds while it is normal,
        /// the bounds it restores to while it is minimized or maximized.
        /// </summary>
        public Rect NormalSizeAndPosition
        {
            get
            {
                // For example, while the window is maximized, Left, Top and ActualWidth describe
                // the maximized bounds, so RestoreBounds gives the normal ones instead.
                return this.window.WindowState == WindowState.Normal
                    ? new Rect(this.window.Left, this.window.Top, this.window.ActualWidth, this.window.ActualHeight)
                    : this.window.RestoreBounds;
            }
        }

        /// <summary>
        /// Gets how much wider the OS window is than the window it hosts.
        /// </summary>
        public double WidthOffset
        {
            get
            {
                FrameworkElement content = this.window.Content as FrameworkElement;
                // This is 0 when the content is not a FrameworkElement.
                return content != null ? this.window.ActualWidth - content.ActualWidth : 0d;
            }
        }

        public static Window CreateChromelessWindow(bool activateOnShow)
        {
            return new Window { WindowStyle = WindowStyle.None, ShowActivated = activateOnShow };
        }

        public static ChromelessWindowHelper MakeWindowChromeless(Window window, WindowWithNoChromeWindowHost host)
        {
            ChromelessWindowHelper helper = new ChromelessWindowHelper(window, host);

            // The resize border starts empty; OnResizeChanged sets it later from ResizeBorder and
            // ResizeMode.
            WindowChrome chrome = new WindowChrome { GlassFrameThickness = new Thickness(0), UseAeroCaptionButtons = false, ResizeBorderThickness = new Thickness() };
            // The chrome must be stored before the bindings below. Binding ResizeMode can change
            // it at once and run OnResizeChanged, which writes to helper.chrome.
            helper.chrome = chrome;
            BindingOperations.SetBinding(chrome, WindowChrome.CaptionHeightProperty, new Binding { Path = new PropertyPath(CaptionHeightProperty), Source = helper });
            BindingOperations.SetBinding(helper, ResizeModeProperty, new Binding { Path = new PropertyPath(Window.ResizeModeProperty), Source = window });
            BindingOperations.SetBinding(chrome, WindowChrome.CornerRadiusProperty, new Binding { Path = new PropertyPath(RadWindowInteropHelper.ClipMaskCornerRadiusProperty), Source = helper });
            WindowChrome.SetWindowChrome(window, chrome);

            // A message hook needs the window's HwndSource, which exists only once
            // SourceInitialized fires.
            window.SourceInitialized += helper.OnSourceInitialized;
            return helper;
        }

        /// <summary>
        /// The chrome takes ResizeBorder, or no border where the window can't be resized, as the
        /// popup presenter takes no resize thumbs there.
        /// </summary>
        private static void OnResizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChromelessWindowHelper helper = (ChromelessWindowHelper)d;
            ResizeMode mode = (ResizeMode)helper.GetValue(ResizeModeProperty);
            // For example, with ResizeBorder of 4 the border is 0 under CanMinimize or NoResize,
            // and 4 under CanResize or CanResizeWithGrip.
            helper.chrome.ResizeBorderThickness = mode == ResizeMode.NoResize || mode == ResizeMode.CanMinimize ? new Thickness() : helper.ResizeBorder;
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so the hook is added only once.
            this.window.SourceInitialized -= this.OnSourceInitialized;
            this.source = (HwndSource)PresentationSource.FromVisual(this.window);
            this.source.AddHook(this.WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_SYSCOMMAND:
                    // The system uses the low four bits of wParam internally, so they are masked
                    // off. For example, a caption-drag command of 0xF012 becomes 0xF010, which is
                    // SC_MOVE.
                    int command = (int)wParam.ToInt64() & 0xFFF0;
                    // Marking the message handled swallows the command, so the window is not
                    // closed or moved; otherwise default processing goes on.
                    handled = (command == SC_CLOSE && !this.CanCloseWindow) || (command == SC_MOVE && !this.CanMoveWindow);
                    break;

                case WM_ENTERSIZEMOVE:
                    // The starting bounds are recorded once, when the system enters its move/size
                    // loop, before any step arrives.
                    this.initialRect = new Rect(this.window.Left, this.window.Top, this.window.ActualWidth, this.window.ActualHeight);
                    break;

                case WM_MOVING:
                case WM_SIZING:
                    bool resize = msg == WM_SIZING;
                    Point mousePosition = this.GetMousePosition();
                    // Only the first step of a loop starts the drag, and that step fixes whether
                    // the drag is a resize. Later steps in the same loop reuse it, and isResize
                    // stays set until WM_EXITSIZEMOVE.
                    if (this.isResize == null)
                    {
                        this.isResize = resize;
                        this.dragAware.OnDragStart(mousePosition, resize);
                    }

                    // lParam points to the system's proposed rectangle in device pixels; it is
                    // converted to device-independent units for the host.
                    Rect proposed = this.FromDevice(Marshal.PtrToStructure<RECT>(lParam));
                    Rect coerced = this.dragAware.OnDragDelta(mousePosition, this.initialRect, proposed, resize);
                    // The host's rectangle is written back into the same RECT, which the system
                    // then applies. The message returns TRUE because it was processed.
                    Marshal.StructureToPtr(this.ToDevice(coerced), lParam, false);
                    handled = true;
                    return new IntPtr(1);

                case WM_EXITSIZEMOVE:
                    // A loop can end without any step, for example after pressing on the caption
                    // without moving; no drag started then, so OnDragEnd is not called.
                    if (this.isResize != null)
                    {
                        this.dragAware.OnDragEnd(this.GetMousePosition(), false, this.isResize.Value);
                        // This reset lets the next loop start a fresh drag.
                        this.isResize = null;
                    }
                    break;
            }

            return IntPtr.Zero;
        }

        private Point GetMousePosition()
        {
            // The mouse position is taken relative to the window, turned into screen pixels and
            // then into device-independent units, the same units as the rectangles from
            // FromDevice.
            return this.source.CompositionTarget.TransformFromDevice.Transform(this.window.PointToScreen(Mouse.GetPosition(this.window)));
        }

        private Rect FromDevice(RECT rect)
        {
            Matrix fromDevice = this.source.CompositionTarget.TransformFromDevice;
            // The two corners are transformed separately and the Rect is built from the two
            // points.
            return new Rect(fromDevice.Transform(new Point(rect.Left, rect.Top)), fromDevice.Transform(new Point(rect.Right, rect.Bottom)));
        }

        private RECT ToDevice(Rect rect)
        {
            Matrix toDevice = this.source.CompositionTarget.TransformToDevice;
            Point topLeft = toDevice.Transform(rect.TopLeft);
            Point bottomRight = toDevice.Transform(rect.BottomRight);
            // Corners are rounded to whole pixels. For example, at 150% scaling a left edge of
            // 100.3 units becomes 150.45 and is rounded to 150.
            return new RECT
            {
                Left = (int)Math.Round(topLeft.X),
                Top = (int)Math.Round(topLeft.Y),
                Right = (int)Math.Round(bottomRight.X),
                Bottom = (int)Math.Round(bottomRight.Y)
            };
        }

        /// <summary>
        /// The sequential layout of four ints matches the Win32 RECT, so Marshal can read and write
        /// the RECT that lParam points to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
