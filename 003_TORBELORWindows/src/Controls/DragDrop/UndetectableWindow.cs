/*
 * Shows drag visuals in a borderless, transparent, topmost window that takes no focus or hit tests
 * and is moved by a native call to explicit offsets. With FitToChildDimensions set, assigning
 * Child first makes the window screen-sized at zero opacity. After the child loads, the window
 * remeasures and, on a layout pass, shrinks to the child's desired size and becomes visible.
 * IsOpen maps to Show and Hide, and layout reports an empty size while closed. Unloading the
 * parent visual always disposes the window; parent-window closing or unloading disposes it only
 * when AutoCloseCondition returns true.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using TORBELOR.Windows.Controls.DragDrop.NativeWrappers;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Specialized <see cref="Window"/> extension to present undetectable alternate drag/drop
    /// visuals.
    /// </summary>
    internal class UndetectableWindow : Window, IDisposable
    {
        /// <summary>
        /// Field backing the <see cref="WindowHandle"/> property.
        /// </summary>
        private IntPtr windowHandle;

        /// <summary>
        /// Field backing the <see cref="ParentWindow"/> property.
        /// </summary>
        private Window parentWindow;

        /// <summary>
        /// Field backing the <see cref="CurrentDisplayBehavior"/> property.
        /// </summary>
        private VisualCueBehavior currentDisplayBehavior;

        /// <summary>
        /// Field backing the <see cref="IsOpen"/> property.
        /// </summary>
        private bool isOpen;

        /// <summary>
        /// Gets or sets a value indicating whether the element should set it's size to equal the 
        /// desired size of it's content.
        /// </summary>
        public bool FitToChildDimensions { get; set; }

        /// <summary>
        /// Unsubscribes event handlers from the element embedded into this <see cref="Window"/>.
        /// </summary>
        private void UnsubscribeFromChildEvents()
        {
            // Runs before Content is replaced, while Child still returns the old element, so the
            // handler is removed from the element that is leaving.
            if (Child != null)
            {
                Child.Loaded -= OnChildLoaded;
            }
        }

        /// <summary>
        /// Subscribes to event handlers from the element embedded into this
        /// <see cref="Window"/>.
        /// </summary>
        private void SubscribeToChildEvents()
        {
            // Runs after Content is assigned, so the new element gets the handler; content that is
            // null or not a FrameworkElement gets none.
            if (Child != null)
            {
                Child.Loaded += OnChildLoaded;
            }
        }

        /// <summary>
        /// Handles child element's Loaded event.
        /// </summary>
        /// <param name="sender">Event notification originator.</param>
        /// <param name="e">Event notification arguments.</param>
        private void OnChildLoaded(object sender, RoutedEventArgs e)
        {
            // Only auto-fit mode reacts here: invalidating the measure forces a new layout pass,
            // and the LayoutUpdated handler attached here finishes the resize once that pass runs.
            if (FitToChildDimensions)
            {
                this.InvalidateMeasure();
                this.LayoutUpdated += OnLayoutUpdated;
            }
        }

        /// <summary>
        /// Handles the WPF layout update notification.
        /// </summary>
        /// <param name="sender">Event notification originator.</param>
        /// <param name="e">Event notification arguments</param>
        /// <remarks>This method marks an endpoint for the process of autosizing this
        /// <see cref="Window"/> to it's internal child element's desired size.  It also
        /// reassigns the desposition of event subscription and makes the window visible.</remarks>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated can fire for unrelated layout passes, so the handler stays attached
            // until the child is loaded; it then detaches itself, so the resize and reveal happen
            // once per load.
            if (Child != null && Child.IsLoaded)
            {
                this.LayoutUpdated -= OnLayoutUpdated;
                // Copies the child's desired size from the latest measure; for example, a child
                // that wants 200 by 48 makes the window 200 by 48, replacing the screen size set
                // by EnsureAutoFitSize.
                this.Width = Child.DesiredSize.Width;
                this.Height = Child.DesiredSize.Height;
                // Restores the opacity that EnsureAutoFitSize set to zero, so the window becomes
                // visible only once it has its final size.
                this.Opacity = 1;
            }
        }

        /// <summary>
        /// Autosizes this <see cref="Window"/> if the <see cref="Window.Content"/> is set to
        /// a non-null value.  Used to resize the window prior to a proper layout loop to avoid
        /// visual flash on startup.
        /// </summary>
        private void EnsureAutoFitSize()
        {
            if (FitToChildDimensions)
            {
                if(Child != null)
                {
                    // A screen-sized window gives the child room to report its natural desired
                    // size, and zero opacity keeps that oversized frame from showing before
                    // OnLayoutUpdated shrinks it.
                    this.Opacity = 0;
                    this.Height = System.Windows.SystemParameters.PrimaryScreenHeight;
                    this.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
                }
                else
                {
                    // With no child the window collapses to zero size instead of keeping the
                    // previous child's dimensions.
                    this.Height = 0;
                    this.Width = 0;
                }
            }
        }

        /// <summary>
        /// Arrange hook used to ensure that the content of this <see cref="Window"/> is arranged
        /// to the specified size.  (<see cref="FitToChildDimensions"/>.
        /// </summary>
        /// <param name="size">Target arrangement size.</param>
        private void EnsureAutoFitArrange(Size size)
        {
            if(FitToChildDimensions && Child != null)
            {
                // Arranges the child again at the size the base arrange produced, so in auto-fit
                // mode the child fills the window.
                Child.Arrange(new Rect(size));
            }
        }

        /// <summary>
        /// Measure hook used to ensure that the content of this <see cref="Window"/> is measured
        /// so that this window can return the correct desired size when being measured by the
        /// WPF layout system (<see cref="FitToChildDimensions"/>.
        /// </summary>
        /// <param name="resultSize">Initially measured result.</param>
        private void EnsureAutoFitMeasure(Size resultSize)
        {
            if(Child != null && Child.IsLoaded && FitToChildDimensions)
            {
                // Measuring here refreshes the child's DesiredSize, which OnLayoutUpdated later
                // copies into Width and Height.
                Child.Measure(resultSize);
                resultSize = Child.DesiredSize;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndetectableWindow"/> class.
        /// </summary>
        /// <param name="parentVisual">The parent visual to which to track this 
        /// <see cref="UndetectableWindow"/></param>
        public UndetectableWindow(FrameworkElement parentVisual)
            : this(parentVisual as Window)
        {
            // The chained constructor has already run with parentVisual cast to Window, so a
            // parent that is a window also gets closing tracking; every parent visual also gets
            // this unload hook, which always disposes.
            ParentVisual = parentVisual;
            ParentVisual.Unloaded += OnParentElementUnloaded;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndetectableWindow"/> class.
        /// </summary>
        /// <param name="parentWindow">The parent window for weak behavioral tracking.</param>
        public UndetectableWindow(Window parentWindow)
        {
            // AllowsTransparency requires WindowStyle.None and can only be set before the window
            // is first shown, which is why both are set here in the constructor; the remaining
            // settings keep the window off the taskbar, out of focus and hit testing, and above
            // other windows.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = TORBELOR.Windows.Media.Brushes.Transparent;
            ShowInTaskbar = false;
            WindowState = WindowState.Normal;
            HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            VerticalAlignment = System.Windows.VerticalAlignment.Top;
            IsHitTestVisible = false;
            Focusable = false;
            Topmost = true;
            // A null parent is skipped here, and the ParentWindow setter also ignores null, so
            // such a window has no parent-window tracking.
            if (parentWindow != null)
            {
                ParentWindow = parentWindow;
            }
            // The native transparent style needs an OS window handle, which exists by the time
            // Loaded fires.
            Loaded += OnUndetectableWindowLoaded;
        }

        /// <summary>
        /// Gets this <see cref="Window"/>'s operating system handle.
        /// </summary>
        private IntPtr WindowHandle
        {
            get
            {
                // The handle is cached on first read; WindowInteropHelper gives IntPtr.Zero before
                // a handle exists, and a zero value is checked again on every read, so later reads
                // retry.
                if (windowHandle == IntPtr.Zero)
                {
                    windowHandle = new WindowInteropHelper(this).Handle;
                }
                return windowHandle;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Window"/> has been disposed.
        /// </summary>
        internal bool Disposed { get; private set; }

        /// <summary>
        /// Gets or sets the parent WPF framework element to which this <see cref="Window"/>
        /// should track visibility and lifetime.
        /// </summary>
        private FrameworkElement ParentVisual { get; set; }

        /// <summary>
        /// Gets or sets the parent <see cref="Window"/> to which this <see cref="Window"/>
        /// behavior should be in some way tracked.
        /// </summary>
        internal Window ParentWindow
        {
            get
            {
                return parentWindow;
            }
            set
            {
                // Null and the current window are ignored; only a different, non-null window moves
                // the Closing subscription from the old window to the new one.
                if (parentWindow != value && value != null)
                {
                    if (parentWindow != null)
                    {
                        parentWindow.Closing -= OnParentWindowClosing;
                    }
                    parentWindow = value;
                    parentWindow.Closing += OnParentWindowClosing;
                    parentWindow.Unloaded += OnParentWindow_Unloaded;
                }
            }
        }

        private void OnParentWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so this check runs once per subscription; disposal then depends on
            // AutoCloseCondition, and a null condition leaves the window alive.
            if (ParentWindow != null)
            {
                ParentWindow.Unloaded -= OnParentWindow_Unloaded;
            }
            if (AutoCloseCondition != null && AutoCloseCondition())
            {
                Dispose();
            }
        }

        /// <summary>
        /// Gets or sets the UI element that should be shown by the undetectable subsitute
        /// window.
        /// </summary>
        public FrameworkElement Child
        {
            get
            {
                // Content that is not a FrameworkElement reads as null, so the auto-fit and
                // subscription logic treat it as having no child.
                return Content as FrameworkElement;
            }
            set
            {
                FrameworkElement element = value;
                // Assigning the element that is already set does nothing, so its Loaded handler is
                // never subscribed twice.
                if (Content != element)
                {
                    UnsubscribeFromChildEvents();
                    Content = element;
                    SubscribeToChildEvents();
                }
            }
        }

        /// <summary>
        /// Gets or sets an inline method that can be used to determine the condition under
        /// which this undetectable window should autoclose.
        /// </summary>
        internal Func<bool> AutoCloseCondition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the current display behavior for this
        /// <see cref="UndetectableWindow"/>.
        /// </summary>
        public VisualCueBehavior CurrentDisplayBehavior
        {
            get
            {
                return currentDisplayBehavior;
            }
            set
            {
                // Switching to KeepCurrentPosition gives activation back to the owner, in line
                // with OnActivated, which passes activation to ParentWindow in the same mode.
                if (Owner != null && value == VisualCueBehavior.KeepCurrentPosition)
                {
                    Owner.Activate();
                }
                currentDisplayBehavior = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="UndetectableWindow"/> should not
        /// be actived.
        /// </summary>
        public bool ShouldNotBeActivated
        {
            get { return CurrentDisplayBehavior == VisualCueBehavior.KeepCurrentPosition; }
        }

        /// <summary>
        /// Gets or sets the vertical offset of the <see cref="UndetectableWindow"/>.
        /// </summary>
        public double VerticalOffset {get; set;}

        /// <summary>
        /// Gets or sets the horizontal offset of this <see cref="UndetectableWindow"/>.
        /// </summary>
        public double HorizontalOffset {get; set;}

        /// <summary>
        /// Indicates whether the specified thread can safely update this 
        /// <see cref="UndetectableWindow"/>.
        /// </summary>
        /// <param name="thread">Source thread instance to determine access to this
        /// <see cref="UndetectableWindow"/>.</param>
        /// <returns>True if the specified thread is the thread on which this instance
        /// was created.  Otherwise false.</returns>
        internal bool CanManage(System.Threading.Thread thread)
        {
            // Compares managed thread IDs, so only the thread that owns this window's dispatcher
            // gets true; WPF objects may only be used from that thread.
            return this.Dispatcher.Thread.ManagedThreadId == thread.ManagedThreadId;
        }

        /// <summary>
        /// Event notification sender to inform that the undetectable window has been
        /// activated.
        /// </summary>
        /// <param name="e">Event notification arguments.</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Activation has already happened by the time this runs, so in KeepCurrentPosition
            // mode focus is passed straight back to the parent window.
            if (ParentWindow != null && ShouldNotBeActivated)
            {
                ParentWindow.Activate();
            }
        }

        /// <summary>
        /// Override to ensure that we autosize on new content, if we're so configured.
        /// </summary>
        /// <param name="oldContent">Content being replaced.</param>
        /// <param name="newContent">Content being set.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Sizing runs before the base handler, so the screen-sized, transparent state is in
            // place before the new content goes through layout.
            EnsureAutoFitSize();
            base.OnContentChanged(oldContent, newContent);
        }

        /// <summary>
        /// Loaded event handler for this <see cref="UndetectableWindow"/>.
        /// </summary>
        /// <param name="sender">Event notification originator.</param>
        /// <param name="e">Event notification arguments.</param>
        private void OnUndetectableWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Uses sender, which is always this window because the handler is attached only to its
            // own Loaded event.
            NativeWindowStyleWrapper.SetTransparentStyle(sender as Window);
        }

        /// <summary>
        /// Determines whether or not this undetectable window is open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            set
            {
                // Only a real change calls Show or Hide, so setting the same value twice does
                // nothing.
                if (isOpen != value)
                {
                    isOpen = value;
                    UpdateIsOpen();
                }
            }
        }

        /// <summary>
        /// Updates the <see cref="IsOpen"/> state of this undetectable window.
        /// </summary>
        private void UpdateIsOpen()
        {
            if (IsOpen)
            {
                // Show is called on every open, so reopening after Hide reuses the same window;
                // after Dispose has closed it, WPF will not show it again.
                Show();
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Updates the position of this window via Win32 interop calls.
        /// </summary>
        /// <param name="refresh">If true, causes a window force refresh.</param>
        public void UpdatePosition(bool refresh)
        {
            // Keeps the current WPF Width and Height and only moves the window.
            UpdatePosition(refresh, Width, Height);
        }

        /// <summary>
        /// Updates the position of this undetectable window via Win32 interop calls.
        /// </summary>
        /// <param name="refresh">If true, causes a window force refresh.</param>
        /// <param name="width">Target width of the window.</param>
        /// <param name="height">Target height of the window.</param>
        public void UpdatePosition(bool refresh, double width, double height)
        {
            // Moves only when Top or Left is NaN or differs from its target offset by at least one
            // unit; for example, Top 100.4 against VerticalOffset 100, with Left already matching,
            // skips the native call.
            if(Math.Abs(Top - VerticalOffset) >= 1 || double.IsNaN(Top) ||
               Math.Abs(Left- HorizontalOffset) >= 1 || double.IsNaN(Left))
            {
                // The int casts truncate offsets and size to whole pixels, so 10.9 becomes 10.
                WindowPositionWrapper.MoveWindow(WindowHandle, (int) HorizontalOffset,
                    (int) VerticalOffset, (int) width, (int) height, refresh);
            }
        }

        /// <summary>
        /// WPF layout hook to measure the size of this undetectable window if required.
        /// </summary>
        /// <param name="availableSize">Preferred desired size from containing parent.</param>
        /// <returns>Preferred desired size of the undetectable window.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size result = base.MeasureOverride(availableSize);
            if (!IsOpen)
            {
                // A closed window reports Size.Empty, so it takes no layout space while hidden.
                result = Size.Empty;
            }
            else
            {
                EnsureAutoFitMeasure(result);
            }
            return result;
        }

        /// <summary>
        /// WPF layout hook to arrange the content of this undetectable window.
        /// </summary>
        /// <param name="arrangeBounds">Target arrangement bounds.</param>
        /// <returns>Actual rendered size of the window.</returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Size result = base.ArrangeOverride(arrangeBounds);
            EnsureAutoFitArrange(result);
            // The child is still arranged while the window is closed; only the size reported to
            // layout becomes Size.Empty.
            return IsOpen ? result : Size.Empty;
        }

        /// <summary>
        /// Handles the parent window closing notification.
        /// </summary>
        /// <param name="sender">Event notification originator.</param>
        /// <param name="e">Event notification arguments.</param>
        private void OnParentWindowClosing(object sender, CancelEventArgs e)
        {
            // Unsubscribes first, so later Closing notifications from this parent are ignored even
            // when this one does not dispose; AutoCloseCondition decides whether the drag window
            // closes with its parent.
            ParentWindow.Closing -= OnParentWindowClosing;
            if(AutoCloseCondition != null && AutoCloseCondition())
            {
                Dispose();
            }
        }

        /// <summary>
        /// Handles the parent visual element unloading notification.
        /// </summary>
        /// <param name="sender">Notification event originator.</param>
        /// <param name="args">Notification event arguments.</param>
        private void OnParentElementUnloaded(object sender, RoutedEventArgs args)
        {
            // Unlike the parent-window handlers, unloading the parent visual disposes without
            // consulting AutoCloseCondition.
            ParentVisual.Unloaded -= OnParentElementUnloaded;
            Dispose();
        }

        /// <summary>
        /// Dispose this undetectable window and release resource allocations cached.
        /// </summary>
        public void Dispose()
        {
            ParentWindow = null;
            if (ParentVisual != null)
            {
                ParentVisual.Unloaded -= OnParentElementUnloaded;
            }
            ParentVisual = null;
            // Hides the window through IsOpen before Close, and Disposed becomes true only after
            // Close returns.
            IsOpen = false;
            Close();
            Disposed = true;
        }
    }
}
