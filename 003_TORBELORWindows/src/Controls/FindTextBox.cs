/*
 * A TextBox subclass for lookup fields. It stores string and flag settings for a search window,
 * keeps a CurrentText property in step with Text, and hides or shows a placeholder display through
 * visual states. Presses on a templated button become a bubbling Click event followed by the
 * ExecuteCommand hook. Text edits, focus changes, loading and template application all run through
 * UpdateCurrentText and UpdateDisplayVisibility, and each change of IsDisplayVisible moves the
 * template to a new visual state. A shared isTextPropertiesChanging flag stops Text and
 * CurrentText from updating each other in a loop, and values set before initialization are held
 * until EndInit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    [TemplatePart(Name = WATERMARKVISUALELEMENT, Type = typeof(ContentPresenter))]
	[TORBELORToolboxCategory("Input")]
    public class FindTextBox : TextBox, IThemable, ICommandSource
    {
        #region ValueMember

        /// <summary>
        /// Defaults to an empty string, as do DisplayMember, WinSetvar, PrgKey and WinTitle.
        /// </summary>
        public static readonly DependencyProperty ValueMemberProperty =
       DependencyProperty.Register(
       "ValueMember",
       typeof(string),
       typeof(FindTextBox),
       new PropertyMetadata(""));

        public string ValueMember
        {
            get
            {
                return (string)GetValue(ValueMemberProperty);
            }
            set
            {
                SetValue(ValueMemberProperty, value);
            }
        }
        #endregion

        #region DisplayMember

        public static readonly DependencyProperty DisplayMemberProperty =
       DependencyProperty.Register(
       "DisplayMember",
       typeof(string),
       typeof(FindTextBox),
       new PropertyMetadata(""));

        public string DisplayMember
        {
            get
            {
                return (string)GetValue(DisplayMemberProperty);
            }
            set
            {
                SetValue(DisplayMemberProperty, value);
            }
        }
        #endregion

        #region WinKey

        /// <summary>
        /// WinKey, SqlFrom, SqlWhere and SqlOrderBy are registered without metadata, so they
        /// default to null, not an empty string. Code that reads them must handle null.
        /// </summary>
        public static readonly DependencyProperty WinKeyProperty =
       DependencyProperty.Register(
       "WinKey",
       typeof(string),
       typeof(FindTextBox),
       null);

        public string WinKey
        {
            get
            {
                return (string)GetValue(WinKeyProperty);
            }
            set
            {
                SetValue(WinKeyProperty, value);
            }
        }
        #endregion

        #region SqlFrom

        public static readonly DependencyProperty SqlFromProperty =
       DependencyProperty.Register(
       "SqlFrom",
       typeof(string),
       typeof(FindTextBox),
       null);

        public string SqlFrom
        {
            get
            {
                return (string)GetValue(SqlFromProperty);
            }
            set
            {
                SetValue(SqlFromProperty, value);
            }
        }
        #endregion

        #region SqlWhere

        public static readonly DependencyProperty SqlWhereProperty =
       DependencyProperty.Register(
       "SqlWhere",
       typeof(string),
       typeof(FindTextBox),
       null);

        public string SqlWhere
        {
            get
            {
                return (string)GetValue(SqlWhereProperty);
            }
            set
            {
                SetValue(SqlWhereProperty, value);
            }
        }
        #endregion

        #region SqlOrderBy

        public static readonly DependencyProperty SqlOrderByProperty =
       DependencyProperty.Register(
       "SqlOrderBy",
       typeof(string),
       typeof(FindTextBox),
       null);

        public string SqlOrderBy
        {
            get
            {
                return (string)GetValue(SqlOrderByProperty);
            }
            set
            {
                SetValue(SqlOrderByProperty, value);
            }
        }
        #endregion

        #region WinSetvar

        public static readonly DependencyProperty WinSetvarProperty =
       DependencyProperty.Register(
       "WinSetvar",
       typeof(string),
       typeof(FindTextBox),
       new PropertyMetadata(""));

        public string WinSetvar
        {
            get
            {
                return (string)GetValue(WinSetvarProperty);
            }
            set
            {
                SetValue(WinSetvarProperty, value);
            }
        }
        #endregion

        #region WinMultiple

        /// <summary>
        /// Off by default.
        /// </summary>
        public static readonly DependencyProperty WinMultipleProperty =
       DependencyProperty.Register(
       "WinMultiple",
       typeof(bool),
       typeof(FindTextBox),
       new PropertyMetadata(false));

        public bool WinMultiple
        {
            get
            {
                return (bool)GetValue(WinMultipleProperty);
            }
            set
            {
                SetValue(WinMultipleProperty, value);
            }
        }
        #endregion

        #region WinType

        /// <summary>
        /// The default is the string "1", not a number, so comparisons must be made against the
        /// text.
        /// </summary>
        public static readonly DependencyProperty WinTypeProperty =
       DependencyProperty.Register(
       "WinType",
       typeof(string),
       typeof(FindTextBox),
       new PropertyMetadata("1"));

        public string WinType
        {
            get
            {
                return (string)GetValue(WinTypeProperty);
            }
            set
            {
                SetValue(WinTypeProperty, value);
            }
        }
        #endregion

        #region PrgKey

        public static readonly DependencyProperty PrgKeyProperty =
       DependencyProperty.Register(
       "PrgKey",
       typeof(string),
       typeof(FindTextBox),
       new PropertyMetadata(""));

        public string PrgKey
        {
            get
            {
                return (string)GetValue(PrgKeyProperty);
            }
            set
            {
                SetValue(PrgKeyProperty, value);
            }
        }
        #endregion

        #region WinTitle

        public static readonly DependencyProperty WinTitleProperty =
       DependencyProperty.Register(
       "WinTitle",
       typeof(string),
       typeof(FindTextBox),
       new PropertyMetadata(""));

        public string WinTitle
        {
            get
            {
                return (string)GetValue(WinTitleProperty);
            }
            set
            {
                SetValue(WinTitleProperty, value);
            }
        }
        #endregion

        #region etc ....






        /// <summary>
        /// Set only by InitializeElements. It stays null when the template has no ImageButton named
        /// ButtonFind, and then the find button does nothing.
        /// </summary>
        internal ImageButton ActionButton
        {
            get;
            set;
        }

        /// <summary>
        /// These names must match the visual states in the control template, or GoToState quietly
        /// finds no state to move to.
        /// </summary>
        private const string WATERMARKSTATES = "DisplayStates";
        private const string WATERMARKHIDDENSTATE = "DisplayHidden";
        private const string WATERMARKVISIBLESTATE = "DisplayVisible";
        private const string WATERMARKVISUALELEMENT = "DisplayVisualElement";

        #region DisplayContent

        /// <summary>
        /// DisplayContent and DisplayTemplate both default to null. This class only stores them;
        /// presenting them is left to the template.
        /// </summary>
        public static readonly DependencyProperty DisplayContentProperty =
            DependencyProperty.Register("DisplayContent", typeof(object), typeof(FindTextBox), null);

        public object DisplayContent
        {
            get
            {
                return GetValue(DisplayContentProperty);
            }
            set
            {
                SetValue(DisplayContentProperty, value);
            }
        }
        #endregion

        #region DisplayTemplate

        public static readonly DependencyProperty DisplayTemplateProperty =
            DependencyProperty.Register("DisplayTemplate", typeof(DataTemplate), typeof(FindTextBox), null);

        public DataTemplate DisplayTemplate
        {
            get
            {
                return (DataTemplate)GetValue(DisplayTemplateProperty);
            }
            set
            {
                SetValue(DisplayTemplateProperty, value);
            }
        }
        #endregion

        #region CurrentText

        /// <summary>
        /// Starts as an empty string. Each change runs OnCurrentTextChanged, which pushes the value
        /// into Text and recomputes the display visibility.
        /// </summary>
        public static readonly DependencyProperty CurrentTextProperty =
            DependencyProperty.Register("CurrentText", typeof(string), typeof(FindTextBox),
                new PropertyMetadata(string.Empty, OnCurrentTextChanged));

        public string CurrentText
        {
            get
            {
                return (string)GetValue(CurrentTextProperty);
            }
            set
            {
                // SetCurrentValue changes the value without replacing a binding or a XAML value
                // already set on the property.
                SetCurrentValue(CurrentTextProperty, value);
            }
        }

        /// <summary>
        /// Keeps the last CurrentText, so that EndInit can apply it to Text after initialization,
        /// once Text can safely be written.
        /// </summary>
        private string textPreInitValue = string.Empty;

        private static void OnCurrentTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FindTextBox target = d as FindTextBox;

            if (target != null)
            {
                // Text is written only when CurrentText is not null, the control is initialized
                // and this change did not itself come from Text.
                if (target.CurrentText != null && !target.isTextPropertiesChanging && target.IsInitialized)
                {
                    target.isTextPropertiesChanging = true;
                    try
                    {
                        // If this Text change raises TextChanged while the flag is still set,
                        // UpdateCurrentText skips its write-back, which breaks the loop.
                        target.SetCurrentValue(TextProperty, target.CurrentText);
                    }
                    finally
                    {
                        target.isTextPropertiesChanging = false;
                    }
                }

                // Recorded even when Text was not written, so a value set before initialization is
                // not lost.
                target.textPreInitValue = target.CurrentText;

                target.UpdateDisplayVisibility();
            }
        }

        /// <summary>
        /// True while one of the two text properties is being copied into the other. Both copy
        /// paths check it and set it, and finally blocks clear it even when a setter throws.
        /// </summary>
        private bool isTextPropertiesChanging;

        /// <summary>
        /// Copies Text into CurrentText unless a copy is already under way. It is called after
        /// every text change, on load and on template application.
        /// </summary>
        private void UpdateCurrentText()
        {
            if (!isTextPropertiesChanging)
            {
                isTextPropertiesChanging = true;
                try
                {
                    CurrentText = this.Text;
                }
                finally
                {
                    isTextPropertiesChanging = false;
                }
            }
        }

        #endregion

        #region SelectionOnFocus

        /// <summary>
        /// Registered without metadata, so it starts at the enum's default value. Only SelectAll
        /// has any effect in UpdateSelection.
        /// </summary>
        public static readonly DependencyProperty SelectionOnFocusProperty =
            DependencyProperty.Register("SelectionOnFocus", typeof(SelectionOnFocus), typeof(FindTextBox), null);

        public SelectionOnFocus SelectionOnFocus
        {
            get
            {
                return (SelectionOnFocus)GetValue(SelectionOnFocusProperty);
            }
            set
            {
                SetValue(SelectionOnFocusProperty, value);
            }
        }

        private void UpdateSelection()
        {
            SelectionOnFocus selectionOnFocus = SelectionOnFocus;
            if (selectionOnFocus == SelectionOnFocus.SelectAll)
            {
                this.SelectAll();
            }
        }

        #endregion

        #region DisplayBehavior

        /// <summary>
        /// Defaults to HiddenWhenFocused, where focus alone decides visibility. With any other
        /// value, the display shows only while CurrentText is empty; HideOnClick also hides it on a
        /// mouse press.
        /// </summary>
        public static readonly DependencyProperty DisplayBehaviorProperty =
             DependencyProperty.Register("DisplayBehavior", typeof(DisplayBehavior),
             typeof(FindTextBox), new PropertyMetadata(DisplayBehavior.HiddenWhenFocused));

        public DisplayBehavior DisplayBehavior
        {
            get
            {
                return (DisplayBehavior)GetValue(DisplayBehaviorProperty);
            }
            set
            {
                SetValue(DisplayBehaviorProperty, value);
            }
        }

        #endregion

        #region IsDisplayVisible

        public static readonly DependencyProperty IsDisplayVisibleProperty;
        /// <summary>
        /// The key is private, so only this class can set IsDisplayVisible. The public identifier
        /// is taken from the key in the static constructor.
        /// </summary>
        private static readonly DependencyPropertyKey IsDisplayVisiblePropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("IsDisplayVisible", typeof(bool), typeof(FindTextBox),
                new PropertyMetadata(OnIsDisplayVisibleChanged));

        public bool IsDisplayVisible
        {
            get
            {
                return (bool)GetValue(IsDisplayVisibleProperty);
            }
            private set
            {
                SetValue(IsDisplayVisiblePropertyKey, value);
            }
        }

        /// <summary>
        /// Every change moves the template to the matching visual state with transitions.
        /// OnApplyTemplate sets the first state without them.
        /// </summary>
        private static void OnIsDisplayVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FindTextBox)d).UpdateVisualState(true);
        }

        #endregion

        #region Events

        /// <summary>
        /// Bubbles, so handlers on ancestors also get the click after handlers on the control.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FindTextBox));

        public event RoutedEventHandler Click
        {
            add
            {
                AddHandler(ClickEvent, value);
            }
            remove
            {
                RemoveHandler(ClickEvent, value);
            }
        }

        /// <summary>
        /// Returns the raised args, so a caller could check whether a handler marked it handled.
        /// </summary>
        private RadRoutedEventArgs RaiseClick()
        {
            return RaiseRadRoutedEvent(ClickEvent, this);
        }

        #endregion

        /// <summary>
        /// Raise a routed event through a routing strategy
        /// </summary>
        /// <param name="routedEvent"></param>
        /// <param name="source"></param>
        internal static RadRoutedEventArgs RaiseRadRoutedEvent(RoutedEvent routedEvent, UIElement source)
        {
            // The args are returned after RaiseEvent finishes, so they reflect what the handlers
            // did.
            RadRoutedEventArgs args = new RadRoutedEventArgs(routedEvent, source);
            source.RaiseEvent(args);
            return args;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the theme style for FindTextBox instead of
        /// the one for TextBox.
        /// </summary>
        static FindTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FindTextBox), new FrameworkPropertyMetadata(typeof(FindTextBox)));
            // Static field initializers run before this body, so the key already exists here.
            IsDisplayVisibleProperty = IsDisplayVisiblePropertyKey.DependencyProperty;
        }

        public FindTextBox()
            : base()
        {
            // These handlers keep CurrentText and the placeholder display up to date over the
            // control's lifetime.
            GotFocus += OnGotFocus;
            LostFocus += OnLostFocus;
            Loaded += OnLoaded;
            TextChanged += OnTextChanged;
            // handledEventsToo is true, so the handler still runs when TextBox's own mouse
            // handling has already marked the press handled.
            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown), true);
        }



        /// <summary>
        /// The order matters. CurrentText and visibility are synced first, then the button is
        /// hooked up, and the state is applied without transitions so a new template appears in its
        /// right state at once.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateCurrentText();
            UpdateDisplayVisibility();
            InitializeElements();
            UpdateVisualState(false);
        }

        /// <summary>
        /// Gets references to template elements
        /// </summary>
        private void InitializeElements()
        {
            // The template can be applied more than once. Unhooking the old button stops a
            // discarded template from still raising clicks and from keeping this control
            // referenced.
            if (ActionButton != null)
            {
                ActionButton.Click -= ActionButton_Click;
                ActionButton.TouchDown -= ActionButton_TouchDown;

            }
            // The as cast gives null for a missing part or one of another type, and the null check
            // below then skips wiring.
            ActionButton = GetTemplateChild("ButtonFind") as ImageButton;
            if (ActionButton != null)
            {
                ActionButton.Click += ActionButton_Click;
                ActionButton.TouchDown += ActionButton_TouchDown;
            }
        }

        /// <summary>
        /// Handles Touch for ActionButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActionButton_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // A touch calls OnClick directly, without waiting for the button's Click. Read-only
            // controls ignore both.
            if (!IsReadOnly)
            {
                OnClick();
                // Marking the touch handled stops it from also becoming a mouse press and a Click.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Handles RoutedEvent - Click for ActionButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActionButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!IsReadOnly)
            {
                OnClick();
            }
        }

        /// <summary>
        /// Fires FindTextbox Command Events
        /// </summary>
        protected virtual void OnClick()
        {
            // Click handlers run first, and then the ExecuteCommand hook runs with a null value,
            // false and the current DataContext.
            RaiseClick();

            // Passed by ref, so an override can hand a value back through it.
            object mValue = null;
            // Execute Command
            ExecuteCommand(ref mValue, false, this.DataContext);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FindTextBoxAutomationPeer(this);
        }

        /// <summary>
        /// Only HideOnClick reacts here. Other behaviors rely on focus and text changes.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            if (DisplayBehavior == DisplayBehavior.HideOnClick)
            {
                this.IsDisplayVisible = false;
            }
        }

        /// <summary>
        /// True when the element FocusManagerHelper reports is this control or something inside its
        /// visual tree, such as the templated button.
        /// </summary>
        private bool GetIsFocused()
        {
            var focusedElement = FocusManagerHelper.GetFocusedElement(this) as UIElement;
            return focusedElement != null && (focusedElement == this || this.IsAncestorOf(focusedElement));
        }

        #endregion

        #region Command

        /// <summary>
        /// Lets XAML name a command as text, which CommandConverter turns into an ICommand.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.Windows.Input.CommandConverter))]
        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        /// <summary>
        /// Identifies the command dependency property
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(FindTextBox),
            new PropertyMetadata(OnCommandChanged));

        /// <summary>
        /// Gets or sets the command parameter passed to the execute delegate
        /// </summary>
        public object CommandParameter
        {
            get
            {
                return GetValue(CommandParameterProperty);
            }
            set
            {
                SetValue(CommandParameterProperty, value);
            }
        }

        /// <summary>
        /// Identifies the command parameter dependency property
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter",
            typeof(object),
            typeof(FindTextBox),
            new PropertyMetadata(OnCommandParameterChanged));

        /// <summary>
        /// Gets or sets the target element on which to fire the command.
        /// </summary>
        public IInputElement CommandTarget
        {
            get
            {
                return (IInputElement)GetValue(CommandTargetProperty);
            }
            set
            {
                SetValue(CommandTargetProperty, value);
            }
        }

        /// <summary>
        /// Identifies the command target dependency property
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register(
            "CommandTarget",
            typeof(IInputElement),
            typeof(FindTextBox),
            new PropertyMetadata(OnCommandTargetChanged));

        /// <summary>
        /// Holds the subscribed delegate in a field. Routed commands pass CanExecuteChanged
        /// handlers on to CommandManager, which references them only weakly, so an unstored
        /// delegate could be collected and stop firing.
        /// </summary>
        private EventHandler guardCanExecuteChangedHandler;
        /// <summary>
        /// Starts as true and is replaced by the command's answer each time CanExecuteApply runs.
        /// </summary>
        private bool canExecute = true;

        private void CanExecuteChanged(object sender, EventArgs e)
        {
            CanExecuteApply();
        }

        /// <summary>
        /// The default style key is set on each initialization through StyleManager.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            SetDefaultStyleKey();
        }


        /// <summary>
        /// Runs once after initialization; base.EndInit raises Initialized. It copies the last
        /// CurrentText seen into Text when the two differ, which covers a CurrentText set before
        /// IsInitialized was true.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            if (textPreInitValue != this.Text)
            {
                this.SetCurrentValue(TextProperty, textPreInitValue);
            }
        }

        /// <summary>
        /// Queries the current command and then re-coerces IsEnabled. It runs when the command,
        /// parameter or target changes and whenever the command raises CanExecuteChanged.
        /// </summary>
        private void CanExecuteApply()
        {
            if (this.Command != null)
            {
                var routedCommand = this.Command as RoutedCommand;
                // A RoutedCommand is asked with CommandTarget, or with this control when no target
                // is set. Any other ICommand gets only the parameter.
                var mCanExecute = (routedCommand == null) ? this.Command.CanExecute(this.CommandParameter)
                    : routedCommand.CanExecute(this.CommandParameter, this.CommandTarget ?? this);
                canExecute = mCanExecute;
                this.CoerceValue(IsEnabledProperty);
            }
        }

        /// <summary>
        /// The old command is unsubscribed before the new one is subscribed, so one control never
        /// listens to two commands. The state is then recomputed at once.
        /// </summary>
        private void ChangeCommand(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                // Removing through the method group works because delegates for the same method on
                // the same instance compare equal.
                oldCommand.CanExecuteChanged -= CanExecuteChanged;
            }

            if (newCommand != null)
            {
                this.guardCanExecuteChangedHandler = new EventHandler(this.CanExecuteChanged);
                newCommand.CanExecuteChanged += this.guardCanExecuteChangedHandler;
            }

            CanExecuteApply();
        }

        /// <summary>
        /// Virtual hook called by OnClick; the base body does nothing.
        /// </summary>
        protected virtual void ExecuteCommand(ref object mValue, bool mIsFind, object dataSource)
        {
        }
       
        /// <summary>
        /// Parameter and target changes can change the command's answer, so both recompute it.
        /// </summary>
        private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = d as FindTextBox;
            if (target != null)
            {
                target.CanExecuteApply();
            }
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = d as FindTextBox;
            if (target != null)
            {
                target.ChangeCommand(e.OldValue as ICommand, e.NewValue as ICommand);
            }
        }

        private static void OnCommandTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = d as FindTextBox;
            if (target != null)
            {
                target.CanExecuteApply();
            }
        }

        #endregion

        #region Implement IThemable

        /// <summary>
        /// IsDisplayVisible alone decides the state: true gives DisplayVisible and false gives
        /// DisplayHidden.
        /// </summary>
        private void UpdateVisualState(bool useTransitions)
        {
            if (IsDisplayVisible)
            {
                VisualStateManager.GoToState(this, WATERMARKVISIBLESTATE, useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, WATERMARKHIDDENSTATE, useTransitions);
            }
        }

        /// <summary>
        /// With HiddenWhenFocused the display hides as soon as focus arrives.
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (DisplayBehavior == DisplayBehavior.HiddenWhenFocused)
            {
                this.IsDisplayVisible = false;
            }
            // Select-all is queued on the dispatcher so it runs after the current focus and input
            // handling. Inside the event, that handling could still place the caret and clear the
            // selection.
            this.Dispatcher.BeginInvoke((System.Threading.ThreadStart)(() =>
                {
                    UpdateSelection();
                }));
        }

        /// <summary>
        /// Recomputes on focus loss. With HiddenWhenFocused the display returns even when text is
        /// present.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            UpdateDisplayVisibility();
        }

        /// <summary>
        /// By load time bindings may have filled Text, so CurrentText and the display are synced
        /// again.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateCurrentText();
            UpdateDisplayVisibility();
        }

        /// <summary>
        /// Each edit updates CurrentText first, so the empty check in UpdateDisplayVisibility sees
        /// the new text.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateCurrentText();
            UpdateDisplayVisibility();
        }

        /// <summary>
        /// Example: with HiddenWhenFocused and focus on the inner button, GetIsFocused is true, so
        /// the display hides. With HideOnClick and CurrentText "abc", the display hides, and it
        /// shows again once the text is cleared.
        /// </summary>
        private void UpdateDisplayVisibility()
        {
            if (DisplayBehavior == DisplayBehavior.HiddenWhenFocused)
            {
                IsDisplayVisible = !GetIsFocused();
            }
            else
            {
                IsDisplayVisible = string.IsNullOrEmpty(this.CurrentText);
            }
        }



        /// <summary>
        /// Called from OnInitialized and ResetTheme, so resetting the theme repeats the same
        /// style-key assignment.
        /// </summary>
        private void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(FindTextBox));
        }

        #region IThemable Members

        void IThemable.ResetTheme()
        {
            SetDefaultStyleKey();
        }

        #endregion

        #endregion
    }
}
