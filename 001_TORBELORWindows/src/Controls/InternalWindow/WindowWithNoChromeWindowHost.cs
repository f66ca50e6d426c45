/*
 * Shows a window's content inside a borderless WPF Window, keeping the two in step through two-way
 * bindings and event handlers. Open prepares the host, which is created once and reused until it
 * closes, wires its events and owner, makes it chromeless and binds size, position, state,
 * topmost, transparency, background, icon and title to the hosted window. Closing is passed to the
 * hosted window's TryClose unless Close started it, which the shouldClose scope flag marks. When
 * the host closes, CleanHost detaches handlers and bindings and drops the Host reference, so the
 * next Open builds a new window.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using TORBELOR.Windows.Controls.InternalWindow.Standard;
using TORBELOR.Windows.Controls.Navigation;
using TORBELOR.Windows.Controls.Scopes;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal class WindowWithNoChromeWindowHost : WindowHostBase 
    {
        /// <summary>
        /// Active only while Close is closing the host, so OnWindowClosing then skips asking the
        /// hosted window through TryClose.
        /// </summary>
        private IScopeFlag shouldClose = new SingleScopeFlag();
        /// <summary>
        /// Created by MakeWindowChromeless in PrepareHost; it supplies the normal bounds and
        /// WidthOffset and takes the bound caption, resize border and close/move settings.
        /// </summary>
        private ChromelessWindowHelper helper;
        /// <summary>
        /// Set only on the opaque pre-4.0 path of PrepareHost, so CleanHost can unhook the size
        /// handler from the same window it was added to.
        /// </summary>
        private WindowBase sizeSyncWindow;
        private SizeChangedEventHandler sizeSyncHandler;

        public override bool ShouldActivateOnFocus
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Native window that shows the content; null before the first Open and again after
        /// CleanHost.
        /// </summary>
        private Window Host
        {
            get;
            set;
        }

        #region Public methods

        /// <summary>
        /// Prepares the host, shows it modal or modeless, and restores Maximized only after the
        /// host has loaded. Example: a window that is Maximized at call time is set to Normal
        /// before showing, then set back to Maximized by the Loaded handler, which removes itself
        /// so it runs once.
        /// </summary>
        public override void Open(bool isModal)
        {
            this.PrepareHost();
            bool wasMaximized = this.WindowBase.WindowState == WindowState.Maximized;
            RoutedEventHandler handler = null;
            // Declared before it is assigned so the lambda can unsubscribe itself.
            handler = (s, e) =>
            {
                this.Host.Loaded -= handler;

                this.WindowBase.OnHostOpened();

                //Setting the state of the window to maximized only after the window has loaded successfully
                if (wasMaximized)
                {
                    this.WindowBase.WindowState = WindowState.Maximized;
                }
            };

            this.Host.Loaded += handler;
            if (wasMaximized)
            {
                this.WindowBase.WindowState = WindowState.Normal;
            }
            // For a modal window ShowDialog blocks until the host closes, so the return runs only
            // after closing.
            base.Open(isModal);
            if (isModal)
            {
                this.Host.ShowDialog();
                return;
            }
            this.Host.Show();
        }

        public override void BringToFront()
        {
            this.Host.Activate();
            base.BringToFront();
        }

        /// <summary>
        /// Closes the host inside the shouldClose scope so OnWindowClosing lets it close without
        /// calling TryClose; when Host is null, only the base close runs.
        /// </summary>
        public override void Close()
        {
            if (this.Host != null)
            {
                using (this.shouldClose.BeginScope())
                {
                    this.Host.Close();
                }
            }
            base.Close();
        }

        /// <summary>
        /// Reads the bounds recorded by the chromeless helper; helper is assigned in PrepareHost,
        /// so Open must have run first.
        /// </summary>
        protected override Rect GetNormalSizeAndPosition()
        {
            return this.helper.NormalSizeAndPosition;
        }

        /// <summary>
        /// Returns this host's position in Hosts: a topmost window goes at the end; any other goes
        /// after every host whose window is not topmost. Example: hosts [normal, topmost, normal]
        /// give 2 for a non-topmost window.
        /// </summary>
        protected override int FindIndexToAdd()
        {
            if (this.WindowBase.IsTopmost)
            {
                return WindowHostBase.Hosts.Count;
            }
            int index = 0;

            // The loop walks a copied array rather than Hosts itself, and the dispatcher check
            // below re-tests that each host is still in Hosts.
            WindowHostBase[] winHosts = WindowHostBase.Hosts.ToArray();

            for (int i = 0; i < winHosts.Length; i++)
            {
                var host = (WindowWithNoChromeWindowHost)winHosts[i];

                // Invoke runs synchronously on that window's dispatcher, so index is complete when
                // the loop ends.
                host.WindowBase.Dispatcher.Invoke(new Action(() =>
                    {
                        if (WindowHostBase.Hosts.Contains(host) && !host.WindowBase.IsTopmost)
                        {
                            ++index;
                        }
                    }));
            }
            return index;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates Host only when it is null, then sets its sizing, startup location, events,
        /// owner, chrome, content and bindings from the hosted window.
        /// </summary>
        private void PrepareHost()
        {
            bool resizeLock; //In some circumstances the Width/Height of the window causes cyclical update between the WindowHost and the WindowBase instance.
            
            if (this.Host == null)
            {
                this.Host = ChromelessWindowHelper.CreateChromelessWindow(this.WindowBase.ShouldActivateOnShow());
            }
            bool isWidthSet = !double.IsNaN(this.WindowBase.Width);
            bool isHeightSet = !double.IsNaN(this.WindowBase.Height);
            // Manual when both Width and Height are set or the hosted window does not size to
            // content; otherwise only the unset dimensions follow content. Example: Width 400,
            // Height NaN and SizeToContent true give SizeToContent.Height.
            this.Host.SizeToContent = (isWidthSet && isHeightSet || !this.WindowBase.SizeToContent) ? SizeToContent.Manual : (isWidthSet ? SizeToContent.Height : (isHeightSet ? SizeToContent.Width : SizeToContent.WidthAndHeight));

            this.Host.WindowStartupLocation = this.DragableWindow.WindowStartupLocation;

            this.Host.Closing += new CancelEventHandler(this.OnWindowClosing);
            this.Host.Closed += new EventHandler(this.OnWindowClosed);
            this.Host.StateChanged += new EventHandler(this.OnStateChanged);
            this.Host.Activated += new EventHandler(this.OnActivated);
            this.Host.Deactivated += new EventHandler(this.OnDeactivated);

            // Links the host to its owner window or handle before it is shown.
            this.RegisterHostOwner(this.DragableWindow.GetOwner(), this.DragableWindow.GetOwnerHandle());

            this.Host.BorderThickness = new Thickness(0, 0, 0, 0);
            // The helper made here is the target of the bindings below and the source of normal
            // bounds and WidthOffset.
            this.helper = ChromelessWindowHelper.MakeWindowChromeless(this.Host, this);

            WindowBase baseWindow = this.DragableWindow as WindowBase;

            //Setting the Content for the Window.
            this.Host.Content = this.DragableWindow;

            FocusManager.SetFocusedElement(this.Host, baseWindow);
            // Two-way bindings let the helper and the hosted window update each other's resize
            // border, caption height and close/move flags.
            BindingOperations.SetBinding(this.helper, ChromelessWindowHelper.ResizeBorderProperty, new Binding("ResizeBorder") { Source = baseWindow, Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(this.helper, ChromelessWindowHelper.CaptionHeightProperty, new Binding("CaptionHeight") { Source = baseWindow, Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(this.helper, ChromelessWindowHelper.CanCloseWindowProperty, new Binding("CanClose") { Source = baseWindow, Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(this.helper, ChromelessWindowHelper.CanMoveWindowProperty, new Binding("CanMove") { Source = baseWindow, Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(this.helper, RadWindowInteropHelper.ClipMaskCornerRadiusProperty, new Binding() { Path = new PropertyPath(RadWindowInteropHelper.ClipMaskCornerRadiusProperty), Source = baseWindow, Mode = BindingMode.TwoWay });

            //If the allow transparency is false and .NET version is lower than 4.0 then the .NET dependency property causes serious problems. Here we ask for size changed on both element and bind them together.
            if (!RadWindowInteropHelper.GetAllowTransparency(baseWindow) && Utility.IsPresentationFrameworkVersionLessThan4)
            {
                // Starts the host at the hosted window's size; two handlers then copy size changes
                // in each direction.
                this.Host.Width = baseWindow.Width;
                this.Host.Height = baseWindow.Height;
                resizeLock = false;

                // resizeLock stops the feedback loop: the handler that copies a size sets it, and
                // the echoed SizeChanged on the other side clears it and returns. Example: the
                // host is resized to 500, which sets the window width to 500 with the lock on; the
                // window's handler sees the lock, clears it and copies nothing back.
                this.Host.SizeChanged += new SizeChangedEventHandler((s, e) =>
                {
                    if (resizeLock)
                    {
                        resizeLock = false;
                        return;
                    }
                    resizeLock = true;
                    baseWindow.Width = this.Host.ActualWidth;
                    baseWindow.Height = this.Host.ActualHeight;
                });
                this.sizeSyncHandler = new SizeChangedEventHandler((s, e) =>
                {
                    if (resizeLock)
                    {
                        resizeLock = false;
                        return;
                    }
                    resizeLock = true;
                    // The host width gets the helper's WidthOffset added; the opposite copy takes
                    // ActualWidth unchanged.
                    this.Host.Width = baseWindow.Width + helper.WidthOffset;
                    this.Host.Height = baseWindow.Height;
                });
                this.sizeSyncWindow = baseWindow;
                // Kept in fields so CleanHost can remove this handler from the hosted window.
                baseWindow.SizeChanged += this.sizeSyncHandler;
            }
            else
            {
                // On every other path, Width and Height are plain two-way bindings.
                this.Host.SetBinding(FrameworkElement.WidthProperty, new Binding("Width") { Source = baseWindow, Mode = BindingMode.TwoWay });
                this.Host.SetBinding(FrameworkElement.HeightProperty, new Binding("Height") { Source = baseWindow, Mode = BindingMode.TwoWay });
            }


            this.Host.SetBinding(Window.ResizeModeProperty, new Binding("ResizeMode") { Source = baseWindow, Mode = BindingMode.TwoWay });
            this.Host.SetBinding(Window.LeftProperty, new Binding("Left") { Source = baseWindow, Mode = BindingMode.TwoWay });
            this.Host.SetBinding(Window.TopProperty, new Binding("Top") { Source = baseWindow, Mode = BindingMode.TwoWay });
            // Bound two-way, so the temporary Normal state and the later Maximized state set in
            // Open reach the host.
            this.Host.SetBinding(Window.WindowStateProperty, new Binding("WindowState") { Source = baseWindow, Mode = BindingMode.TwoWay });
            this.Host.SetBinding(Window.TopmostProperty, new Binding("IsTopmost") { Source = baseWindow, Mode = BindingMode.TwoWay });
            this.Host.SetBinding(Window.AllowsTransparencyProperty, new Binding() { Path = new PropertyPath(RadWindowInteropHelper.AllowTransparencyProperty), Source = baseWindow, Mode = BindingMode.TwoWay });

            // Background is computed by WindowBackgroundConverter from AllowTransparency and
            // OpaqueWindowBackground.
            var backgroundBinding = new MultiBinding() { Converter = new WindowBackgroundConverter() };
            backgroundBinding.Bindings.Add(new Binding() { Path = new PropertyPath(RadWindowInteropHelper.AllowTransparencyProperty), Source = baseWindow});
            backgroundBinding.Bindings.Add(new Binding() { Path = new PropertyPath(RadWindowInteropHelper.OpaqueWindowBackgroundProperty), Source = baseWindow});
            this.Host.SetBinding(Window.BackgroundProperty, backgroundBinding);
            this.Host.SetBinding(Window.IconProperty, new Binding() { Path = new PropertyPath(RadWindowInteropHelper.IconProperty), Source = baseWindow, Mode = BindingMode.TwoWay });

            // Title is computed by WindowTileConverter from the Title attached value and the
            // Header.
            var titleBinding = new MultiBinding() { Converter = new WindowTileConverter() };
            titleBinding.Bindings.Add(new Binding() { Path = new PropertyPath(RadWindowInteropHelper.TitleProperty), Source = baseWindow});
            titleBinding.Bindings.Add(new Binding() { Path = new PropertyPath(HeaderedContentControl.HeaderProperty), Source = baseWindow});
            this.Host.SetBinding(Window.TitleProperty,titleBinding);
            this.Host.SetBinding(Window.ShowInTaskbarProperty, new Binding() { Path = new PropertyPath(RadWindowInteropHelper.ShowInTaskbarProperty), Source = baseWindow, Mode = BindingMode.TwoWay });
        }

        /// <summary>
        /// Runs after the host has closed: removes the Closing, Closed, StateChanged, Activated and
        /// Deactivated handlers and any size-sync handler, clears the helper's bound values, the
        /// content and all bindings on Host, then sets Host to null so the next Open creates a new
        /// window.
        /// </summary>
        private void CleanHost()
        {
            //Remove handlers
            this.Host.Closing -= new CancelEventHandler(this.OnWindowClosing);
            // New delegate instances still remove the earlier handlers, since delegate equality
            // compares target and method.
            this.Host.Closed -= new EventHandler(this.OnWindowClosed);
            this.Host.StateChanged -= new EventHandler(this.OnStateChanged);
            this.Host.LocationChanged -= new EventHandler(this.OnLocationChanged);
            this.Host.Activated -= new EventHandler(this.OnActivated);
            this.Host.Deactivated -= new EventHandler(this.OnDeactivated);
            if (this.sizeSyncHandler != null)
            {
                this.sizeSyncWindow.SizeChanged -= this.sizeSyncHandler;
                this.sizeSyncHandler = null;
                this.sizeSyncWindow = null;
            }

            //sever some weird reference holding
            this.helper.ClearValue(ChromelessWindowHelper.ResizeBorderProperty);
            this.helper.ClearValue(ChromelessWindowHelper.CaptionHeightProperty);
            this.helper.ClearValue(ChromelessWindowHelper.CanCloseWindowProperty);
            this.helper.ClearValue(ChromelessWindowHelper.CanMoveWindowProperty);
            // Clearing Content detaches the hosted window from this host's Window.
            this.Host.ClearValue(ContentControl.ContentProperty);
            BindingOperations.ClearAllBindings(this.Host);

            this.Host = null;
        }

        /// <summary>
        /// A WPF Window owner is used directly. A WindowBase owner lends its host's Window and must
        /// use this host type, otherwise ArgumentException is thrown. Any other owner, including
        /// null, falls back to the native handle through WindowInteropHelper.
        /// </summary>
        private void RegisterHostOwner(DependencyObject owner, IntPtr pointer)
        {
            Window ownerWindow = owner as Window;
            WindowBase owenerAsWindowBase = owner as WindowBase;

            if (ownerWindow != null)
            {
                this.Host.Owner = ownerWindow;
            }
            else if (owenerAsWindowBase != null)
            {
                var hostAsWindow = owenerAsWindowBase.Host as WindowWithNoChromeWindowHost;
                if (hostAsWindow != null)
                {
                    this.Host.Owner = hostAsWindow.Host;
                }
                else
                {
                    throw new ArgumentException("The selected owner is not valid.");
                }
            }
            else
            {
                WindowInteropHelper helper = new WindowInteropHelper(this.Host);
                helper.Owner = pointer;
            }
        }

        #endregion

        #region Host event handlers

        private void OnLocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the host is maximized, the hosted window's Width and Height are reset to NaN.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs e)
        {
            if (this.Host.WindowState == WindowState.Maximized)
            {
                this.WindowBase.Width = double.NaN;
                this.WindowBase.Height = double.NaN;
            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
            this.WindowBase.NotifyActivated();
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            this.WindowBase.NotifyDeactivated();
        }

        /// <summary>
        /// Closing proceeds when Close started it; otherwise TryClose(false) on the hosted window
        /// decides. Example: the user closes the native window, TryClose returns false, Cancel
        /// becomes true and the host stays open.
        /// </summary>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = !this.shouldClose.IsActive && !this.DragableWindow.TryClose(false);
        }

        /// <summary>
        /// Teardown runs only after Closed, so a cancelled Closing leaves the host intact.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.CleanHost();
        }
        #endregion
    }
}
