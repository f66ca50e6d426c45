namespace TORBELOR.Windows.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using TORBELOR.Windows.Automation.Peers;
	using TORBELOR.Windows.Controls.Animation;
	using TORBELOR.Windows.Controls.InternalWindow;
	using TORBELOR.Windows.Controls.Navigation;
	using TORBELOR.Windows.Controls.Navigation.Positioning;
	using TORBELOR.Windows.Controls.Scopes;

	/// <summary>
	/// Base class for AlertWindow, RadWindow, ConfirmWindow and all user windows
	/// </summary>
	public abstract class WindowBase : HeaderedContentControl, INotifyLayoutChange, IWindowDragAware, IDragAware, IClickAware
	{
		#region Static Fields
		/// <summary>
		/// Identifies IsModal property
		/// </summary>
		public static readonly DependencyProperty IsModalProperty;

		/// <summary>
		/// Identifies IsOpen property
		/// </summary>
		public static readonly DependencyProperty IsOpenProperty;

		/// <summary>
		/// Identifies IsResizing property
		/// </summary>
		public static readonly DependencyProperty IsResizingProperty;

		/// <summary>
		/// Identifies IsDragging property
		/// </summary>
		public static readonly DependencyProperty IsDraggingProperty;

		/// <summary>
		/// Identifies IsActiveWindow property
		/// </summary>
		public static readonly DependencyProperty IsActiveWindowProperty;

		/// <summary>
		/// Identifies IsTopmost property
		/// </summary>
		public static readonly DependencyProperty IsTopmostProperty;

		/// <summary>
		/// Identifies CaptionHeight property
		/// </summary>
		public static readonly DependencyProperty CaptionHeightProperty;

		/// <summary>
		/// Identifies ResizeBorder property
		/// </summary>
		public static readonly DependencyProperty ResizeBorderProperty;

		/// <summary>
		/// Identifies Left property
		/// </summary>
		public static readonly DependencyProperty LeftProperty;

		/// <summary>
		/// Identifies Top property
		/// </summary>
		public static readonly DependencyProperty TopProperty;

		/// <summary>
		/// Identifies WindowState property
		/// </summary>
		public static readonly DependencyProperty WindowStateProperty;

		/// <summary>
		/// Identifies ResizeMode property
		/// </summary>
		public static readonly DependencyProperty ResizeModeProperty;

		/// <summary>
		/// Identifies CanClose property
		/// </summary>
		public static readonly DependencyProperty CanCloseProperty;

		/// <summary>
		/// Identifies CanMove property
		/// </summary>
		public static readonly DependencyProperty CanMoveProperty;

		/// <summary>
		/// Identifies SizeToContent property
		/// </summary>
		public static readonly DependencyProperty SizeToContentProperty;

		/// <summary>
		/// Identifies HideMinimizeButton property
		/// </summary>
		public static readonly DependencyProperty HideMinimizeButtonProperty;

		/// <summary>
		/// Identifies HideMaximizeButton property
		/// </summary>
		public static readonly DependencyProperty HideMaximizeButtonProperty;

		private const string ShowAnimationName = "Show";

		private const string HideAnimationName = "Hide";

		private static readonly Thickness resizeBorderDefault;

		private static readonly DependencyPropertyKey IsModalPropertyKey;

		private static readonly DependencyPropertyKey IsOpenPropertyKey;

		private static readonly DependencyPropertyKey IsActiveWindowPropertyKey;

		private static readonly DependencyPropertyKey IsResizingPropertyKey;

		private static readonly DependencyPropertyKey IsDraggingPropertyKey;
		#endregion

		#region Fields
		private PositionHelper positionHelper;
		private IWindowHost host;

		private IScopeFlag isClosing;
		private IScopeFlag layoutChangingScope;
		#endregion

		#region Construction
		static WindowBase()
		{
			IsTopmostProperty =
				DependencyProperty.Register("IsTopmost", typeof(bool), typeof(WindowBase),
					new PropertyMetadata(OnIsTopmostPropertyChanged));

			LeftProperty = DependencyProperty.Register("Left", typeof(double), typeof(WindowBase),
				new PropertyMetadata(0d, OnLeftChanged));

			TopProperty = DependencyProperty.Register("Top", typeof(double), typeof(WindowBase),
				new PropertyMetadata(0d, OnTopChanged));

			WindowStateProperty = DependencyProperty.Register("WindowState", typeof(WindowState), typeof(WindowBase),
				new PropertyMetadata(OnWindowStateChanged));

			ResizeModeProperty = DependencyProperty.Register("ResizeMode", typeof(ResizeMode), typeof(WindowBase),
				new PropertyMetadata(ResizeMode.CanResize, OnPropertyChangedThatRequiresRepaint));

			CanCloseProperty = DependencyProperty.Register("CanClose", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(true, OnPropertyChangedThatRequiresRepaint));

			CanMoveProperty = DependencyProperty.Register("CanMove", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(true, OnPropertyChangedThatRequiresRepaint));

			SizeToContentProperty = DependencyProperty.Register("SizeToContent", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(true));

			HideMinimizeButtonProperty = DependencyProperty.Register("HideMinimizeButton", typeof(bool), typeof(WindowBase), null);
			HideMaximizeButtonProperty = DependencyProperty.Register("HideMaximizeButton", typeof(bool), typeof(WindowBase), null);

			IsModalPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsModal", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(OnPropertyChangedThatRequiresRepaint));

			IsOpenPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsOpen", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(OnPropertyChangedThatRequiresRepaint));

			IsActiveWindowPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsActiveWindow", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(OnPropertyChangedThatRequiresRepaint));

			IsResizingPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsResizing", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(OnPropertyChangedThatRequiresRepaint));

			IsDraggingPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsDragging", typeof(bool), typeof(WindowBase),
				new PropertyMetadata(OnPropertyChangedThatRequiresRepaint));

			// resize border
			resizeBorderDefault =
				new Thickness(
					SystemParameters.ResizeFrameVerticalBorderWidth,
					SystemParameters.ResizeFrameHorizontalBorderHeight,
					SystemParameters.ResizeFrameVerticalBorderWidth,
					SystemParameters.ResizeFrameHorizontalBorderHeight);

			ResizeBorderProperty =
				DependencyProperty.Register("ResizeBorder", typeof(Thickness), typeof(WindowBase),
					new PropertyMetadata(resizeBorderDefault, OnPropertyChangedThatRequiresRepaint));

			// assignments for property wrapper
			IsResizingProperty = IsResizingPropertyKey.DependencyProperty;
			IsDraggingProperty = IsDraggingPropertyKey.DependencyProperty;
			IsModalProperty = IsModalPropertyKey.DependencyProperty;
			IsOpenProperty = IsOpenPropertyKey.DependencyProperty;
			IsActiveWindowProperty = IsActiveWindowPropertyKey.DependencyProperty;

			// command handlers
			CommandsHelper.RegisterClassHandler<WindowBase>(
				WindowCommands.Close,
				w => w.Close(),
				w => w.CanClose && w.CheckCanClose());

			CommandsHelper.RegisterClassHandler<WindowBase>(
				WindowCommands.Minimize,
				w => w.WindowState = WindowState.Minimized,
				w => w.CanMinimize);

			CommandsHelper.RegisterClassHandler<WindowBase>(
				WindowCommands.Maximize,
				w => w.WindowState = WindowState.Maximized,
				w => w.CanMaximize);

			CommandsHelper.RegisterClassHandler<WindowBase>(
				WindowCommands.Restore,
				w => w.WindowState = WindowState.Normal,
				w => w.CanRestore);

			var defaultMetadata = new PropertyMetadata(
				SystemParameters.CaptionHeight,
				OnPropertyChangedThatRequiresRepaint,
				CoerceNonNegativeDouble
			);

			CaptionHeightProperty = DependencyPropertyExtensions.Register("CaptionHeight", typeof(double), typeof(WindowBase), defaultMetadata);
		}

		/// <summary>
		/// Initializes a new instance of the WindowBase class.
		/// </summary>
		protected WindowBase()
		{
			this.isClosing = new SingleScopeFlag();

			// notify subclasses about layout changes
			this.layoutChangingScope = new NestedScopeFlag
			{
				CloseScopeCallback = () => this.OnLayoutChangeEnded(EventArgs.Empty)
			};

			// Stretch so that there is the same style on all platforms
			this.VerticalAlignment = VerticalAlignment.Stretch;
			this.HorizontalAlignment = HorizontalAlignment.Stretch;

			this.positionHelper = new PositionHelper(this);
		}
		#endregion

		#region Events
		/// <summary>
		/// Gets raised when this window is activated.
		/// </summary>
		public event EventHandler Activated;

		/// <summary>
		/// Gets raised when this window is deactivated.
		/// </summary>
		public event EventHandler Deactivated;

		/// <summary>
		/// Gets raised when this object's layout has changed - the user has finished dragging/resizing the window
		/// or the screen is resized.
		/// </summary>
		public event EventHandler LayoutChangeEnded;

		/// <summary>
		/// Gets raised when this object's layout starts changing - the user starts dragging/resizing the window,
		/// or when the window is about to be displayed.
		/// </summary>
		public event EventHandler LayoutChangeStarted;

		/// <summary>
		/// Gets raised when this window's Top or Left has changed.
		/// </summary>
		[SRCategory("Behavior")]
		public event EventHandler LocationChanged;

		/// <summary>
		/// Gets raised when this window's WindowState has changed.
		/// </summary>
		[SRCategory("Behavior")]
		public event EventHandler WindowStateChanged;
		#endregion

		#region Dependency Properties

		/// <summary>
		/// Gets a value indicating whether the window is modal
		/// </summary>
		public bool IsModal
		{
			get { return (bool)this.GetValue(IsModalProperty); }
			private set { this.SetValue(IsModalPropertyKey, value); }
		}

		/// <summary>
		/// Gets a value indicating whether this window is open.
		/// </summary>
		/// <seealso cref="WindowState"/>
		public bool IsOpen
		{
			get { return (bool)this.GetValue(IsOpenProperty); }
			protected set { this.SetValue(IsOpenPropertyKey, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this window is the topmost window. 
		/// A topmost window is always above the other windows.
		/// </summary>
		public bool IsTopmost
		{
			get { return (bool)this.GetValue(IsTopmostProperty); }
			set { this.SetValue(IsTopmostProperty, value); }
		}

		/// <summary>
		/// Gets or sets the dimension of this window's caption region. This determines, for example, how high
		/// in this window is the user allowed to click to drag this window around.
		/// </summary>
		public double CaptionHeight
		{
			get { return (double)this.GetValue(CaptionHeightProperty); }
			set { this.SetValue(CaptionHeightProperty, value); }
		}

		/// <summary>
		/// Gets or sets the edges of the window within which the user is able to click to resize this window.
		/// </summary>
		public Thickness ResizeBorder
		{
			get { return (Thickness)this.GetValue(ResizeBorderProperty); }
			set { this.SetValue(ResizeBorderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the window's horizontal position.
		/// </summary>
		public double Left
		{
			get { return (double)this.GetValue(LeftProperty); }
			set { this.SetValue(LeftProperty, value); }
		}

		/// <summary>
		/// Gets or sets the window's vertical position.
		/// </summary>
		public double Top
		{
			get { return (double)this.GetValue(TopProperty); }
			set { this.SetValue(TopProperty, value); }
		}

		/// <summary>
		/// Gets a value indicating whether the window is being resized.
		/// </summary>
		public bool IsResizing
		{
			get { return (bool)this.GetValue(IsResizingProperty); }
			protected set { this.SetValue(IsResizingPropertyKey, value); }
		}

		/// <summary>
		/// Gets a value indicating whether the window is being dragged.
		/// </summary>
		public bool IsDragging
		{
			get { return (bool)this.GetValue(IsDraggingProperty); }
			protected set { this.SetValue(IsDraggingPropertyKey, value); }
		}

		/// <summary>
		/// Gets a value indicating whether this window's layout is changing - if it is being moved, or resized.
		/// </summary>
		public bool IsLayoutChanging
		{
			get { return this.IsDragging || this.IsResizing || this.layoutChangingScope.IsActive; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this window is normal, minimized, or maximized.
		/// </summary>
		public WindowState WindowState
		{
			get { return (WindowState)this.GetValue(WindowStateProperty); }
			set { this.SetValue(WindowStateProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this window is resizeable.
		/// </summary>
		public ResizeMode ResizeMode
		{
			get { return (ResizeMode)this.GetValue(ResizeModeProperty); }
			set { this.SetValue(ResizeModeProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user is able to close this window.
		/// </summary>
		public bool CanClose
		{
			get { return (bool)this.GetValue(CanCloseProperty); }
			set { this.SetValue(CanCloseProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user is able to drag this window around.
		/// </summary>
		public bool CanMove
		{
			get { return (bool)this.GetValue(CanMoveProperty); }
			set { this.SetValue(CanMoveProperty, value); }
		}

		/// <summary>
		/// Gets a value indicating whether this window is the currently active window - if this is a dialog window,
		/// and it is currently in front of other windows.
		/// </summary>
		public bool IsActiveWindow
		{
			get { return (bool)this.GetValue(IsActiveWindowProperty); }
			private set { this.SetValue(IsActiveWindowPropertyKey, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the window dimensions are automatically adjusted to the size of its content.
		/// </summary>
		public bool SizeToContent
		{
			get { return (bool)this.GetValue(SizeToContentProperty); }
			set { this.SetValue(SizeToContentProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the maximize button should be hidden
		/// </summary>
		public bool HideMaximizeButton
		{
			get { return (bool)this.GetValue(HideMaximizeButtonProperty); }
			set { this.SetValue(HideMaximizeButtonProperty, value); }
		}
		/// <summary>
		/// Gets or sets whether the minimize button should be hidden
		/// </summary>
		public bool HideMinimizeButton
		{
			get { return (bool)this.GetValue(HideMinimizeButtonProperty); }
			set { this.SetValue(HideMinimizeButtonProperty, value); }
		}
		#endregion

		/// <summary>
		/// Gets or sets the owner of the window.
		/// </summary>
		public ContentControl Owner
		{
			get;
			set;
		}

		private bool CanRestore
		{
			get
			{
				return this.WindowState != WindowState.Normal && this.ResizeMode != ResizeMode.NoResize;
			}
		}

		private bool CanMaximize
		{
			get
			{
				return this.WindowState != WindowState.Maximized &&
					   this.ResizeMode == ResizeMode.CanResize &&
					   this.HideMaximizeButton == false;
			}
		}

		private bool CanMinimize
		{
			get
			{
				return this.WindowState != WindowState.Minimized &&
					   this.ResizeMode != ResizeMode.NoResize &&
					   this.HideMinimizeButton == false;
			}
		}

		#region IWindowDragAware implementation
		WindowStartupLocation IWindowDragAware.WindowStartupLocation
		{
			get { return this.GetWindowStartupLocation(); }
		}

		EventHandler<WindowClosedEventArgs> IWindowDragAware.Closed
		{
			get;
			set;
		}
		#endregion

		#region Internal properties
		internal IWindowHost Host
		{
			get { return this.host; }
		}

		internal PositionHelper PositionHelper
		{
			get { return this.positionHelper; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Closes this window.
		/// </summary>
		public void Close()
		{
			this.TryClose();
		}

		/// <summary>
		/// Retrieves the window's zindex.
		/// </summary>
		/// <returns>
		/// The window's zindex value, or -1 if the window isn't open.
		/// </returns>
		public virtual int GetZIndex()
		{
			if (!this.IsOpen) return -1;
			return this.host.ZIndex;
		}

		/// <summary>
		/// Brings the window in front of the others - this is the same as IsTopmost, but only temporarily - the
		/// window will be behind other topmost windows.
		/// </summary>
		public void BringToFront()
		{
			if (this.IsOpen)
			{
				this.host.BringToFront();
			}
		}

		/// <summary>
		/// Gets the rectangle that defines the window's normal size and position - if the user presses the
		/// restore button, the window will be resized to these dimensions. If this window is currently in
		/// its normal state, the window's actual position and size are returned.
		/// </summary>
		/// <returns>A Rect defining the window's normal size and position.</returns>
		public Rect GetNormalSizeAndPosition()
		{
			if (WindowState == WindowState.Normal || this.host == null)
			{
				return new Rect(this.Left, this.Top, this.Width, this.Height);
			}
			else
			{
				return this.host.GetNormalSizeAndPosition();
			}
		}

		bool IClickAware.ShouldSystemMenuOnRightClick()
		{
			return ShouldSystemMenuOnRightClick();
		}

		void IDragAware.OnDragStart(Point globalMousePosition, bool isResize)
		{
			OnDragStart(globalMousePosition, isResize);
		}

		void IDragAware.OnDragEnd(Point globalMousePosition, bool isCancel, bool isResize)
		{
			OnDragEnd(globalMousePosition, isCancel, isResize);
		}

		void IWindowDragAware.RootVisualSizeChanged()
		{
			OnRootVisualSizeChanged();
		}

		int IWindowDragAware.GetZIndex()
		{
			return this.host.ZIndex;
		}

		bool IWindowDragAware.TryClose(bool shouldCloseHost)
		{
			return TryClose(shouldCloseHost);
		}

		void IClickAware.OnRightMouseButtonUp()
		{
			this.OnRightMouseButtonUp();
		}

		Rect IDragAware.OnDragDelta(Point globalMousePosition, Rect initialRect, Rect destinationRect, bool isResize)
		{
			return this.OnDragDelta(globalMousePosition, initialRect, destinationRect, isResize);
		}

		DependencyObject IWindowDragAware.GetOwner()
		{
			return this.GetWindowOwner();
		}

		IntPtr IWindowDragAware.GetOwnerHandle()
		{
			return this.GetWindowOwnerHandle();
		}
		#endregion

		#region Internal Methods
		internal static bool HasFocus(UIElement target)
		{
			return FocusManagerHelper.IsKeyboardFocused(target) || FocusManagerHelper.IsKeyboardFocusWithin(target);
		}

		internal virtual Window GetOutOfBrowserOwner()
		{
			return null;
		}

		internal void NotifyActivated()
		{
			this.IsActiveWindow = true;
			this.OnActivated(EventArgs.Empty);
		}

		internal void NotifyDeactivated()
		{
			this.IsActiveWindow = false;
			this.OnDeactivated(EventArgs.Empty);
		}

		internal bool TryClose()
		{
			return this.TryClose(true);
		}

		internal bool TryClose(bool shouldCloseHost)
		{
			bool isAnimationEnabled = AnimationManager.IsGlobalAnimationEnabled &&
				AnimationManager.GetIsAnimationEnabled(this) &&
				AnimationManager.GetAnimationSelector(this) != null;
			bool returnValue = false;

			if (!this.isClosing.IsActive && this.IsOpen && this.CheckCanClose() && this.OnClosing())
			{
				this.isClosing.BeginScope();
				this.OnLayoutChangeStarted();

				if (isAnimationEnabled)
				{
					this.PlayCloseAnimation();
				}
				else
				{
					this.Dispatcher.BeginInvoke(new Action(() =>
					{
						// A show called meanwhile has cancelled the close and ended its layout change
						if (this.isClosing.IsActive)
						{
							this.CloseHostImidiately();
							this.OnLayoutChangeEnded();
						}
					}));
					returnValue = !shouldCloseHost;
				}
			}

			return returnValue;
		}

		internal void OnHostOpened()
		{
			this.CheckRestrictedArea();

			RadWindowManager.Current.AddWindow(this);
			this.PlayShowAnimation();
		}

		internal void CheckRestrictedArea()
		{
			// The window is not maximized.
			if (WindowState != WindowState.Maximized)
			{
				this.UpdatePositionHelper(this.positionHelper);
				// ... positioning was successful:
				// the restricted area has been set.
				if (this.positionHelper.RestrictedArea.Width > 0)
				{
					if (this.positionHelper.RestrictedArea.Height > 0 &&
					   (this.positionHelper.IsRestricted))
					{
						double width = double.IsNaN(Width) ? this.ActualWidth : Width;
						double height = double.IsNaN(Height) ? this.ActualHeight : Height;

						Rect windowBoundingBox = new Rect(Left, Top, width, height);
						windowBoundingBox = this.positionHelper.CoerceBoundingBox(windowBoundingBox, windowBoundingBox, false);

						Left = windowBoundingBox.Left;
						Top = windowBoundingBox.Top;
						if (!double.IsNaN(this.Width))
						{
							this.Width = windowBoundingBox.Width;
						}
						if (!double.IsNaN(this.Height))
						{
							this.Height = windowBoundingBox.Height;
						}
					}
				}
			}
		}

		internal virtual void UpdatePositionHelper(PositionHelper helper)
		{
			Size applicationSize = this.GetApplicationSize();

			helper.UpdatePropertiesDependantOnWindow(
				appLocation: ApplicationHelper.ApplicationLocation,
				appSize: applicationSize,
				isRestricted: false,
				restrictedAreaMargin: new Thickness(0),
				isRestrictedWhenMaximized: false);
		}
		#endregion

		protected internal virtual bool ShouldFocusOnActivate()
		{
			return false;
		}

		/// <summary>
		/// Determines whether this window should be opened as an active window when the Show methods are called.
		/// </summary>
		/// <returns>Whether this window should be activated when one of the Show methods is called.</returns>
		protected internal virtual bool ShouldActivateOnShow()
		{
			return true;
		}

		/// <summary>
		/// Changes the visual state of the window - moves it to the new location and adapts it to the new size.
		/// </summary>
		/// <param name="useTransitions">Whether this visual state transition should play transition animations.</param>
		protected internal virtual void ChangeVisualState(bool useTransitions)
		{
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Changes the visual state of the window - moves it to the new location and adapts it to the new size.
		/// </summary>
		protected internal void ChangeVisualState()
		{
			ChangeVisualState(true);
		}

		protected virtual void ShowWindow(bool isModal)
		{
			if (!this.IsOpen || this.isClosing.IsActive)
			{
				OnLayoutChangeStarted();

				IsModal = isModal;

				IsOpen = true;

				if (this.isClosing.IsActive)
				{
					this.isClosing.Cancel();

					// Stop mid-way animations
					this.StopAllAnimations();

					// End the layout changes begun by the cancelled close and by this show
					this.OnLayoutChangeEnded();
					this.OnLayoutChangeEnded();
					return;
				}
				else
				{
					if (host == null)
					{
						this.host = WindowHostFactory.GetWindowHost(this);
					}

					host.Open(isModal);
				}
			}
		}

		protected virtual bool CheckCanClose()
		{
			return true;
		}

		#region Event methods
		protected virtual void OnLayoutChangeEnded(EventArgs args)
		{
			if (LayoutChangeEnded != null)
			{
				LayoutChangeEnded(this, args);
			}
		}

		protected virtual void OnLocationChanged(EventArgs args)
		{
			if (this.LocationChanged != null)
			{
				this.LocationChanged(this, args);
			}
		}

		protected virtual void OnLayoutChangeStarted(EventArgs args)
		{
			if (this.LayoutChangeStarted != null)
			{
				this.LayoutChangeStarted(this, args);
			}
		}

		protected virtual void OnWindowStateChanged(EventArgs args)
		{
			if (this.WindowStateChanged != null)
			{
				this.WindowStateChanged(this, args);
			}
		}
		#endregion

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			if (this.host.ShouldActivateOnFocus)
				BringToFront();
		}

		protected Size GetApplicationSize()
		{
			return ApplicationHelper.ApplicationSize;
		}

		protected void OnLayoutChangeEnded()
		{
			this.layoutChangingScope.End();
		}

		protected void OnLayoutChangeStarted()
		{
			var isOpen = this.layoutChangingScope.IsActive;
			this.layoutChangingScope.BeginScope();
			if (!isOpen)
			{
				this.OnLayoutChangeStarted(EventArgs.Empty);
			}
		}

		protected void CloseWithoutEventsAndAnimations()
		{
			if (this.IsOpen)
			{
				this.IsOpen = false;

				RadWindowManager.Current.RemoveWindow(this);

				this.host.Close();
			}
		}

		protected virtual void OnClosed()
		{
			this.IsOpen = false;
			RadWindowManager.Current.RemoveWindow(this);

			EventHandler<WindowClosedEventArgs> closed = ((IWindowDragAware)this).Closed;
			if (closed != null)
			{
				closed(this, new WindowClosedEventArgs());
			}
		}

		protected virtual void OnCloseAnimationFinished()
		{
			if (this.isClosing.IsActive)
			{
				this.CloseHostImidiately();
				this.OnLayoutChangeEnded();
			}
		}

		protected virtual void OnShowAnimationFinished()
		{
			this.OnLayoutChangeEnded();
		}

		protected virtual bool OnClosing()
		{
			return true;
		}

		protected virtual void OnRightMouseButtonUp()
		{
		}

		protected virtual void OnRootVisualSizeChanged()
		{
			this.CheckRestrictedArea();
		}

		protected virtual void OnDragStart(Point globalMousePosition, bool isResize)
		{
			this.IsResizing = isResize;
			this.IsDragging = !isResize;
			this.OnLayoutChangeStarted();
		}

		protected virtual void OnDragEnd(Point globalMousePosition, bool isCancel, bool isResize)
		{
			this.IsResizing = false;
			this.IsDragging = false;
			this.OnLayoutChangeEnded();
		}

		protected virtual Rect OnDragDelta(Point globalMousePosition, Rect initialRect, Rect destinationRect, bool isResize)
		{
			if (!this.CanMove && !isResize)
				return initialRect;

			this.UpdatePositionHelper(this.positionHelper);
			// set the new width and height

			double newWidth = double.IsNaN(destinationRect.Width) ? this.ActualWidth : destinationRect.Width;

			double newHeight = double.IsNaN(destinationRect.Height) ? this.ActualHeight : destinationRect.Height;
			destinationRect = new Rect(destinationRect.Left, destinationRect.Top, newWidth, newHeight);

			// check to see if the new width and height (they will be applied after this method call) 
			// do not place the window outside the restricted area
			return this.positionHelper.CoerceBoundingBox(initialRect, destinationRect, isResize);
		}

		protected virtual WindowStartupLocation GetWindowStartupLocation()
		{
			return WindowStartupLocation.Manual;
		}

		protected virtual ContentControl GetWindowOwner()
		{
			return null;
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new WindowBaseAutomationPeer(this);
		}

		protected virtual IntPtr GetWindowOwnerHandle()
		{
			return IntPtr.Zero;
		}

		protected virtual void OnActivated(EventArgs e)
		{
			if (Activated != null)
			{
				this.Activated(this, e);
			}
		}

		protected virtual void OnDeactivated(EventArgs e)
		{
			if (this.Deactivated != null)
			{
				this.Deactivated(this, e);
			}
		}

		protected virtual bool ShouldSystemMenuOnRightClick()
		{
			return false;
		}

		#region Static methods
		/// <summary>Called when [properties change that require repaint].</summary>
		/// <param name="d">The d.</param>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void OnPropertyChangedThatRequiresRepaint(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WindowBase radWindowBase = d as WindowBase;
			if (radWindowBase != null)
			{
				radWindowBase.ChangeVisualState();
			}
		}

		private static object CoerceNonNegativeDouble(DependencyObject d, object value)
		{
			if ((double)value < 0)
			{
				return 0d;
			}
			return value;
		}
		#endregion

		private static void OnTopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WindowBase wb = d as WindowBase;

			if (wb != null) wb.OnLocationChanged();
		}

		private static void OnLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WindowBase wb = d as WindowBase;

			if (wb != null) wb.OnLocationChanged();
		}

		private static void OnIsTopmostPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WindowBase wb = d as WindowBase;

			if (wb != null && wb.host != null && wb.IsOpen == true)
			{
				wb.host.BringToFront();
			}
		}

		private static void OnWindowStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!Enum.IsDefined(typeof(WindowState), (WindowState)e.NewValue))
				throw new InvalidCastException("Invalid value for WindowState");
			(d as WindowBase).OnWindowStateChanged(new RoutedEventArgs());

			WindowBase wb = d as WindowBase;
			wb.ChangeVisualState();

			var peer = UIElementAutomationPeer.FromElement(wb) as WindowBaseAutomationPeer;
			if (peer != null)
				peer.RaiseAutomationWindowStateChanged(e.OldValue, e.NewValue);
		}

		private void StopAllAnimations()
		{
			AnimationManager.StopIfRunning(this, ShowAnimationName);
			AnimationManager.StopIfRunning(this, HideAnimationName);
		}

		private void PlayShowAnimation()
		{
			this.StopAllAnimations();
			AnimationManager.Play(this, ShowAnimationName, new Action(this.OnShowAnimationFinished));
		}

		private void PlayCloseAnimation()
		{
			this.StopAllAnimations();
			AnimationManager.Play(this, HideAnimationName, new Action(this.OnCloseAnimationFinished));
		}

		private void OnLocationChanged()
		{
			this.OnLocationChanged(new RoutedEventArgs());
		}

		private void CloseHostImidiately()
		{
			if (this.IsOpen || this.isClosing.IsActive)
			{
				if (!RadControl.IsInDesignMode)
				{
					this.host.Close();
				}

				this.isClosing.End();
				this.OnClosed();
			}
		}
	}
}
