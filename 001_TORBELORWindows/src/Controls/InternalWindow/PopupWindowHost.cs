/*
 * Hosts a window inside a panel supplied by a host manager, with an optional full-size background
 * behind modal windows. Setup creates the presenter once and binds its geometry and state to the
 * window; Open adds the visuals, registers the host in the shared list, sets z-order and
 * activation. Initialization waits for the presenter's first Loaded, which then subscribes to
 * root-visual size changes and moves focus in. Close reverses this and brings another remaining
 * host forward. PopupHostManagerBase holds the root visual and host panel, and can be attached to
 * a root through an attached property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using TORBELOR.Windows.Controls.Scopes;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal abstract class PopupWindowHost : WindowHostBase
    {
        /// <summary>
        /// Active only while EnsureFocused moves focus, so focus changes caused by the host itself
        /// do not count as the user activating the window.
        /// </summary>
        private IScopeFlag expectingFocusScope = new SingleScopeFlag();

        protected Rectangle BackgroundVisual { get; private set; }
        protected BrowserWindowPresenter Presenter { get; private set; }

        public override bool ShouldActivateOnFocus
        {
            get
            {
                return !this.expectingFocusScope.IsActive;
            }
        }

        protected abstract PopupHostManagerBase GetHostManager();
        protected abstract void UpdateZIndex(IList<WindowHostBase> oldHostsOrder);

        private static bool keepFocusOnDragging = true;
        
        public override void Setup(IWindowDragAware window)
        {
            base.Setup(window);

            // Presenter and background are created on the first Setup only; later calls rebind the
            // same presenter to the given window.
            if (this.Presenter == null)
            {
                this.BackgroundVisual = new Rectangle();

                this.Presenter = new BrowserWindowPresenter(this);
                this.Presenter.AddHandler(FrameworkElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.OnPresenterMouseLeftButtonDown), false);
            }

            // Position, size and state are two-way, so drags and state toggles in the presenter
            // flow back to the window; the other settings only flow into the presenter.
            this.Presenter.SetBinding(WindowPresenterBase.LeftProperty, new Binding("Left") { Source = window, Mode = BindingMode.TwoWay });
            this.Presenter.SetBinding(WindowPresenterBase.TopProperty, new Binding("Top") { Source = window, Mode = BindingMode.TwoWay });
            this.Presenter.SetBinding(WindowPresenterBase.WindowWidthProperty, new Binding("Width") { Source = window, Mode = BindingMode.TwoWay });
            this.Presenter.SetBinding(WindowPresenterBase.WindowHeightProperty, new Binding("Height") { Source = window, Mode = BindingMode.TwoWay });
            this.Presenter.SetBinding(WindowPresenterBase.ResizeBorderProperty, new Binding("ResizeBorder") { Source = window });
            this.Presenter.SetBinding(WindowPresenterBase.CaptionHeightProperty, new Binding("CaptionHeight") { Source = window });
            this.Presenter.SetBinding(WindowPresenterBase.WindowResizeModeProperty, new Binding("ResizeMode") { Source = window });
            this.Presenter.SetBinding(WindowPresenterBase.SizeToContentProperty, new Binding("SizeToContent") { Source = window });

            this.Presenter.SetBinding(WindowPresenterBase.WindowStateProperty, new Binding("WindowState") { Source = window, Mode = BindingMode.TwoWay });
            // Only a RadWindow supplies the fill for the modal background.
            if(window is RadWindow) {
                this.BackgroundVisual.SetBinding(Shape.FillProperty, new Binding("ModalBackground") { Source = window });
            }
            this.Presenter.Content = window;

            // A window with a draggable owner closes when that owner closes.
            if (window.GetOwner() is IWindowDragAware owner) {
                owner.Closed += OnOwnerClosed;
            }
        }

        public override void Open(bool isModal)
        {
            var managerBase = this.GetHostManager();
            var host = managerBase.Host;

            if (isModal) {
                // A modal window first adds the background, sized to the root, so it sits under
                // the presenter and covers the rest of the root.
                this.UpdateBackgroundVisualSize(managerBase.RootSize);

                host.Children.Add(this.BackgroundVisual);
            }

            // Layout and load work are deferred: the next measure places the window, and the first
            // Loaded runs Initialize.
            this.Presenter.IsMeasuredForFirstTime = true;
            this.Presenter.Loaded += this.OnPresenterLoadedForFirstTime;

            host.Children.Add(this.Presenter);

            // Snapshot of the host order with this host appended, taken before base.Open inserts
            // it at its real index; it is passed to UpdateZIndex.
            var oldHostsOrder = Hosts.ToList();
            oldHostsOrder.Add(this);

            base.Open(isModal);
            this.UpdateZIndex(oldHostsOrder);

            this.NotifyOtherWindowsForActivation();
        }

        public override void BringToFront()
        {
            // An already active window is neither refocused nor reordered.
            if(!this.WindowBase.IsActiveWindow) {
                this.EnsureFocused();

                this.NotifyOtherWindowsForActivation();

                var oldHostsOrder = Hosts.ToList();
                base.BringToFront();
                this.UpdateZIndex(oldHostsOrder);
            }
        }

        public override void Close()
        {
            var managerBase = this.GetHostManager();
            var rootVisual = managerBase.RootVisual;
            var host = managerBase.Host;
            // Undoes the subscription made in Initialize.
            rootVisual.SizeChanged -= this.OnRootVisualSizeChanged;

            host.Children.Remove(this.BackgroundVisual);
            host.Children.Remove(this.Presenter);

            this.WindowBase.NotifyDeactivated();
            base.Close();

            if (((IWindowDragAware)this.WindowBase).GetOwner() is IWindowDragAware owner) {
                owner.Closed -= OnOwnerClosed;
            }

            // Activates the last remaining popup host with the same topmost flag as this one,
            // falling back to the last popup host of any kind; the list is ordered back to front.
            var ownerWindowHost = Hosts.OfType<PopupWindowHost>()
                                       .LastOrDefault(h => h.WindowBase.IsTopmost == this.WindowBase.IsTopmost)
                                       ?? Hosts.OfType<PopupWindowHost>().LastOrDefault();
            if (ownerWindowHost != null)
            {
                ownerWindowHost.BringToFront();
            }
        }

        public Panel GetHost() {
            return this.GetHostManager().Host;
        }

        /// <summary>
        /// A restricted area takes precedence; otherwise the full root size from the origin.
        /// </summary>
        public Rect GetMaximizedArea()
        {
            if (IsRestrictedWhenMaximized)
            {
                return this.RestrictedArea;
            }

            var size = this.GetHostManager().RootSize;
            return new Rect(0, 0, size.Width, size.Height);
        }

        protected override void OnDragStarted()
        {
            base.OnDragStarted();

            this.EnsureFocused();
        }

        protected override Rect GetNormalSizeAndPosition() {
            return this.Presenter.NormalSizeAndPosition;
        }

        /// <summary>
        /// Deactivates every other active window before activating this one, so at most one window
        /// is reported active after the call.
        /// </summary>
        private void NotifyOtherWindowsForActivation()
        {
            var activeWindows = WindowHostBase.Windows.Where(w => w != this.WindowBase && w.IsActiveWindow).ToList();

            foreach (var activeWindow in activeWindows) {
                activeWindow.NotifyDeactivated();
            }
            this.WindowBase.NotifyActivated();
        }

        private void OnPresenterMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.BringToFront();
        }
        
        /// <summary>
        /// If the window was closed before its presenter finished loading, nothing is initialized.
        /// </summary>
        private void OnPresenterLoadedForFirstTime(object sender, RoutedEventArgs e) {
            if (this.WindowBase != null && !this.WindowBase.IsOpen) {
                //in case we open popup and close it faster than it's loaded
                return;
            }

            this.Presenter.Loaded -= this.OnPresenterLoadedForFirstTime;

            this.Initialize();
            this.WindowBase.OnHostOpened();
        }

        private void Initialize() {
            var managerBase = this.GetHostManager();
            managerBase.RootVisual.SizeChanged += this.OnRootVisualSizeChanged;
            this.UpdateBackgroundVisualSize(managerBase.RootSize);

            this.DragableWindow.RootVisualSizeChanged();

            // Focus is moved later through the dispatcher rather than during the Loaded handler.
            this.Presenter.Dispatcher.BeginInvoke((Action)(() => this.EnsureFocused()));
        }

        #region Focus
        /// <summary>
        /// Moves focus to the first focusable element only when focus is not already inside, inside
        /// the scope that stops this from counting as activation.
        /// </summary>
        private void EnsureFocused() {
            if (!this.Presenter.IsKeyboardFocusWithin) {
                using (this.expectingFocusScope.BeginScope()) {
                    this.Presenter.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
            }
        }
        #endregion // Focus

        /// <summary>
        /// Keeps the maximized geometry, the modal background and the window in step with the
        /// root's new size.
        /// </summary>
        private void OnRootVisualSizeChanged(object sender, SizeChangedEventArgs e) {
            this.Presenter.UpdateMaximizedSize();

            this.UpdateBackgroundVisualSize(this.GetHostManager().RootSize);

            this.DragableWindow.RootVisualSizeChanged();
        }

        private void UpdateBackgroundVisualSize(Size size) {
            this.BackgroundVisual.Width = size.Width;
            this.BackgroundVisual.Height = size.Height;
        }

        /// <summary>
        /// Unsubscribes first, then closes this window in cascade with its owner.
        /// </summary>
        private void OnOwnerClosed(object sender, WindowClosedEventArgs e) {
            (sender as IWindowDragAware).Closed -= this.OnOwnerClosed;
            this.Close();
        }

        protected abstract class PopupHostManagerBase {
            private static readonly DependencyProperty ManagerProperty =
                DependencyProperty.RegisterAttached("Manager", typeof(PopupHostManagerBase), typeof(PopupHostManagerBase));

            #region Ctor
            public PopupHostManagerBase(FrameworkElement root) {
                this.RootVisual = root;
            }
            #endregion // Ctor

            #region Properties
            public Panel Host { get; protected set; }
            public FrameworkElement RootVisual { get; protected set; }

            /// <summary>
            /// For a Window root, measures its content, or the first AdornerLayer found among its
            /// children when the content is not a FrameworkElement. Otherwise uses the root's own
            /// actual size, or 0 x 0 when there is no root.
            /// </summary>
            public Size RootSize
            {
                get
                {
                    var window = this.RootVisual as Window;
                    var target = window?.Content as FrameworkElement ??
                                 window?.ChildrenOfType<AdornerLayer>().FirstOrDefault();
                    if (target == null)
                    {
                        return this.RootVisual == null ? new Size() : new Size(this.RootVisual.ActualWidth, this.RootVisual.ActualHeight);
                    }

                    return new Size(target.ActualWidth, target.ActualHeight);
                }
            }
            #endregion // Properties

            public static PopupHostManagerBase GetManager(DependencyObject obj) {
                return (PopupHostManagerBase)obj.GetValue(ManagerProperty);
            }

            public static void SetManager(DependencyObject obj, PopupHostManagerBase value) {
                obj.SetValue(ManagerProperty, value);
            }
        }
    }
}
