namespace TORBELOR.Windows.Controls
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Automation.Provider;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using TORBELOR.Windows.Automation.Peers;
	using TORBELOR.Windows.Controls.Navigation.Positioning;

	/// <summary>
	/// A window that is shown in a chrome-less OS window (or over its owner's root visual), modal or
	/// not, and that can be kept inside a restricted area. Its static Alert, Confirm and Prompt show
	/// the dialogs and report the answer in DialogResult and PromptResult.
	/// </summary>
	public class RadWindow : WindowBase
	{
		#region Static Fields
		/// <summary>
		/// Identifies BorderBackground property
		/// </summary>
		public static readonly DependencyProperty BorderBackgroundProperty =
			DependencyProperty.Register("BorderBackground", typeof(Brush), typeof(RadWindow), null);

		/// <summary>
		/// Identifies Icon property
		/// </summary>
		public static readonly DependencyProperty IconProperty =
			DependencyProperty.Register("Icon", typeof(object), typeof(RadWindow), null);

		/// <summary>
		/// Identifies WindowStartupLocation property
		/// </summary>
		public static readonly DependencyProperty WindowStartupLocationProperty =
			DependencyProperty.Register("WindowStartupLocation", typeof(WindowStartupLocation), typeof(RadWindow),
				new PropertyMetadata(WindowStartupLocation.Manual));

		/// <summary>
		/// Identifies DialogResult property
		/// </summary>
		public static readonly DependencyProperty DialogResultProperty =
			DependencyProperty.Register("DialogResult", typeof(bool?), typeof(RadWindow), null);

		/// <summary>
		/// Identifies PromptResult property
		/// </summary>
		public static readonly DependencyProperty PromptResultProperty =
			DependencyProperty.Register("PromptResult", typeof(string), typeof(RadWindow), null);

		/// <summary>
		/// Identifies RestoreMinimizedLocation property
		/// </summary>
		public static readonly DependencyProperty RestoreMinimizedLocationProperty =
			DependencyProperty.Register("RestoreMinimizedLocation", typeof(bool), typeof(RadWindow), null);

		/// <summary>
		/// Identifies IsRestricted property
		/// </summary>
		public static readonly DependencyProperty IsRestrictedProperty =
			DependencyProperty.Register("IsRestricted", typeof(bool), typeof(RadWindow), null);

		/// <summary>
		/// Identifies RestrictedAreaMargin property
		/// </summary>
		public static readonly DependencyProperty RestrictedAreaMarginProperty =
			DependencyProperty.Register("RestrictedAreaMargin", typeof(Thickness), typeof(RadWindow), null);

		/// <summary>
		/// Identifies IsRestrictedWhenMaximized property
		/// </summary>
		public static readonly DependencyProperty IsRestrictedWhenMaximizedProperty =
			DependencyProperty.Register("IsRestrictedWhenMaximized", typeof(bool), typeof(RadWindow), null);

		/// <summary>
		/// Identifies ModalBackground property
		/// </summary>
		public static readonly DependencyProperty ModalBackgroundProperty =
			DependencyProperty.Register("ModalBackground", typeof(Brush), typeof(RadWindow), null);

		/// <summary>
		/// Identifies the attached ResponseButton property: the button of a window's content that
		/// Enter (Accept) or Escape (Cancel) presses.
		/// </summary>
		public static readonly DependencyProperty ResponseButtonProperty =
			DependencyProperty.RegisterAttached("ResponseButton", typeof(ResponseButton), typeof(RadWindow),
				new PropertyMetadata(ResponseButton.None));
		#endregion

		#region Construction
		static RadWindow()
		{
			DefaultSizeRatio = 0.75;
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RadWindow), new FrameworkPropertyMetadata(typeof(RadWindow)));
		}
		#endregion

		#region Events
		/// <summary>
		/// Gets raised when this window has opened.
		/// </summary>
		public event EventHandler Opened;

		/// <summary>
		/// Gets raised when this window has closed; the arguments hold its DialogResult and PromptResult.
		/// </summary>
		public event EventHandler<WindowClosedEventArgs> Closed;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the part of the available size that a window which is not sized to its content takes.
		/// </summary>
		public static double DefaultSizeRatio { get; set; }

		/// <summary>
		/// Gets or sets the background of the window's border and title bar.
		/// </summary>
		public Brush BorderBackground
		{
			get { return (Brush)this.GetValue(BorderBackgroundProperty); }
			set { this.SetValue(BorderBackgroundProperty, value); }
		}

		/// <summary>
		/// Gets or sets the icon shown in the title bar.
		/// </summary>
		public object Icon
		{
			get { return this.GetValue(IconProperty); }
			set { this.SetValue(IconProperty, value); }
		}

		/// <summary>
		/// Gets or sets where the window is placed when it is first shown.
		/// </summary>
		public WindowStartupLocation WindowStartupLocation
		{
			get { return (WindowStartupLocation)this.GetValue(WindowStartupLocationProperty); }
			set { this.SetValue(WindowStartupLocationProperty, value); }
		}

		/// <summary>
		/// Gets or sets the answer of a dialog: true for OK, false for Cancel, null when it was closed otherwise.
		/// </summary>
		public bool? DialogResult
		{
			get { return (bool?)this.GetValue(DialogResultProperty); }
			set { this.SetValue(DialogResultProperty, value); }
		}

		/// <summary>
		/// Gets or sets the text entered into a prompt dialog.
		/// </summary>
		public string PromptResult
		{
			get { return (string)this.GetValue(PromptResultProperty); }
			set { this.SetValue(PromptResultProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether a window minimized again returns to where it was last minimized.
		/// </summary>
		public bool RestoreMinimizedLocation
		{
			get { return (bool)this.GetValue(RestoreMinimizedLocationProperty); }
			set { this.SetValue(RestoreMinimizedLocationProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the window is kept inside the application's area, less RestrictedAreaMargin.
		/// </summary>
		public bool IsRestricted
		{
			get { return (bool)this.GetValue(IsRestrictedProperty); }
			set { this.SetValue(IsRestrictedProperty, value); }
		}

		/// <summary>
		/// Gets or sets the margin by which the restricted area is smaller than the application's area.
		/// </summary>
		public Thickness RestrictedAreaMargin
		{
			get { return (Thickness)this.GetValue(RestrictedAreaMarginProperty); }
			set { this.SetValue(RestrictedAreaMarginProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether a maximized window fills the restricted area only.
		/// </summary>
		public bool IsRestrictedWhenMaximized
		{
			get { return (bool)this.GetValue(IsRestrictedWhenMaximizedProperty); }
			set { this.SetValue(IsRestrictedWhenMaximizedProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush that covers what lies behind a modal window.
		/// </summary>
		public Brush ModalBackground
		{
			get { return (Brush)this.GetValue(ModalBackgroundProperty); }
			set { this.SetValue(ModalBackgroundProperty, value); }
		}
		#endregion

		#region Methods
		public static ResponseButton GetResponseButton(DependencyObject obj)
		{
			return (ResponseButton)obj.GetValue(ResponseButtonProperty);
		}

		public static void SetResponseButton(DependencyObject obj, ResponseButton value)
		{
			obj.SetValue(ResponseButtonProperty, value);
		}

		/// <summary>
		/// Shows an alert dialog; its OK sets DialogResult true.
		/// </summary>
		public static void Alert(DialogParameters dialogParameters)
		{
			ShowDialog(new RadAlert(), dialogParameters);
		}

		/// <summary>
		/// Shows a confirm dialog; its OK sets DialogResult true, its Cancel false.
		/// </summary>
		public static void Confirm(DialogParameters dialogParameters)
		{
			ShowDialog(new RadConfirm(), dialogParameters);
		}

		/// <summary>
		/// Shows a prompt dialog; its OK sets DialogResult true and PromptResult to the text entered.
		/// </summary>
		public static void Prompt(DialogParameters dialogParameters)
		{
			ShowDialog(new RadPrompt(), dialogParameters);
		}

		/// <summary>
		/// Opens the window.
		/// </summary>
		public void Show()
		{
			this.ShowWindow(false);
		}

		/// <summary>
		/// Opens the window as a modal window.
		/// </summary>
		public void ShowDialog()
		{
			this.ShowWindow(true);
		}

		/// <summary>
		/// A restricted window is kept in the work area; any other is kept within reach of the virtual
		/// screen, so it can go onto every monitor.
		/// </summary>
		internal override void UpdatePositionHelper(PositionHelper helper)
		{
			Rect area = this.IsRestricted ? new Rect(ApplicationHelper.ApplicationLocation, this.GetApplicationSize())
				: new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
			helper.UpdatePropertiesDependantOnWindow(area.Location, area.Size,
				this.IsRestricted, this.RestrictedAreaMargin, this.IsRestrictedWhenMaximized);
		}

		protected override WindowStartupLocation GetWindowStartupLocation()
		{
			return this.WindowStartupLocation;
		}

		protected override ContentControl GetWindowOwner()
		{
			return this.Owner;
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new RadWindowAutomationPeer(this);
		}

		protected override void OnShowAnimationFinished()
		{
			base.OnShowAnimationFinished();
			this.OnOpened(EventArgs.Empty);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			this.OnClosed(new WindowClosedEventArgs { DialogResult = this.DialogResult, PromptResult = this.PromptResult });
		}

		protected virtual void OnOpened(EventArgs args)
		{
			if (this.Opened != null)
			{
				this.Opened(this, args);
			}
		}

		protected virtual void OnClosed(WindowClosedEventArgs args)
		{
			if (this.Closed != null)
			{
				this.Closed(this, args);
			}
		}

		/// <summary>
		/// Enter presses the enabled button marked ResponseButton.Accept, Escape the one marked Cancel.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			ResponseButton response = e.Key == Key.Enter ? ResponseButton.Accept : (e.Key == Key.Escape ? ResponseButton.Cancel : ResponseButton.None);
			if (e.Handled || response == ResponseButton.None)
			{
				return;
			}

			ButtonBase button = this.ChildrenOfType<ButtonBase>().FirstOrDefault(b => GetResponseButton(b) == response && b.IsEnabled && b.IsVisible);
			AutomationPeer peer = button != null ? UIElementAutomationPeer.CreatePeerForElement(button) : null;
			IInvokeProvider invoker = peer != null ? peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider : null;
			if (invoker != null)
			{
				// Focusing the button first, as a click does, lets a focused text box commit its value.
				button.Focus();
				invoker.Invoke();
				e.Handled = true;
			}
		}

		private static void ShowDialog(RadAlert dialog, DialogParameters dialogParameters)
		{
			RadWindow window = new RadWindow
			{
				Header = dialogParameters.Header,
				Icon = dialogParameters.IconContent,
				Owner = dialogParameters.Owner,
				WindowStartupLocation = dialogParameters.DialogStartupLocation,
				Left = dialogParameters.Left,
				Top = dialogParameters.Top
			};

			if (dialogParameters.Theme != null)
			{
				StyleManager.SetTheme(window, dialogParameters.Theme);
				StyleManager.SetThemeFromParent(dialog, window);
			}

			if (dialogParameters.WindowStyle != null)
			{
				window.Style = dialogParameters.WindowStyle;
			}

			if (dialogParameters.ContentStyle != null)
			{
				dialog.Style = dialogParameters.ContentStyle;
			}

			if (dialogParameters.ModalBackground != null)
			{
				window.ModalBackground = dialogParameters.ModalBackground;
			}

			// The offsets move the dialog from where its startup location has placed it.
			if (dialogParameters.LeftOffset != 0 || dialogParameters.TopOffset != 0)
			{
				window.Opened += (s, e) =>
				{
					window.Left += dialogParameters.LeftOffset;
					window.Top += dialogParameters.TopOffset;
				};
			}

			// Focus goes into the dialog once it is open (Next from the dialog is its first tab stop, the
			// prompt's text box or a button), so the dialog's own keys, such as the alert's Escape, work.
			window.Opened += (s, e) => dialog.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

			if (dialogParameters.Opened != null)
			{
				window.Opened += dialogParameters.Opened;
			}

			if (dialogParameters.Closed != null)
			{
				window.Closed += dialogParameters.Closed;
			}

			dialog.Content = dialogParameters.Content;
			dialog.Configure(window, dialogParameters);
			window.Content = dialog;
			window.ShowDialog();
		}
		#endregion
	}
}
