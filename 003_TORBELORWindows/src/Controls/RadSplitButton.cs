using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A button in two parts: the action part (template part "ActionButton") raises Click and executes the
    /// Command, the arrow part (a toggle bound to <see cref="IsOpen"/>) opens the drop-down (Popup "DropDownPopup")
    /// with <see cref="DropDownContent"/>.
    /// </summary>
    [TemplatePart(Name = ActionButtonName, Type = typeof(ButtonBase))]
    [TemplatePart(Name = RadDropDownButton.DropDownPopupName, Type = typeof(Popup))]
    public class RadSplitButton : ContentControl, ICommandSource
    {
        private const string ActionButtonName = "ActionButton";

        /// <summary>
        /// Identifies the <see cref="Click"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadSplitButton));

        /// <summary>
        /// Identifies the <see cref="DropDownClosed"/> routed event.
        /// </summary>
        public static readonly RoutedEvent DropDownClosedEvent =
            EventManager.RegisterRoutedEvent("DropDownClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadSplitButton));

        /// <summary>
        /// Identifies the <see cref="Command"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(RadSplitButton), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="CommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(RadSplitButton), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="CommandTarget"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty =
            DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(RadSplitButton), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="IsBackgroundVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBackgroundVisibleProperty =
            DependencyProperty.Register("IsBackgroundVisible", typeof(bool), typeof(RadSplitButton), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="DropDownContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(RadSplitButton), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="IsOpen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadSplitButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        /// <summary>
        /// Identifies the <see cref="DropDownWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownWidthProperty =
            DependencyProperty.Register("DropDownWidth", typeof(double), typeof(RadSplitButton), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the <see cref="DropDownHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty =
            DependencyProperty.Register("DropDownHeight", typeof(double), typeof(RadSplitButton), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the <see cref="DropDownPlacement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownPlacementProperty =
            DependencyProperty.Register("DropDownPlacement", typeof(PlacementMode), typeof(RadSplitButton),
                new PropertyMetadata(PlacementMode.Bottom, OnDropDownPlacementChanged));

        /// <summary>
        /// Identifies the <see cref="DropDownButtonPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownButtonPositionProperty =
            DependencyProperty.Register("DropDownButtonPosition", typeof(DropDownButtonPosition), typeof(RadSplitButton),
                new PropertyMetadata(DropDownButtonPosition.Right));

        static RadSplitButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadSplitButton), new FrameworkPropertyMetadata(typeof(RadSplitButton)));
        }

        /// <summary>
        /// Occurs when the action part is clicked.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Occurs when the drop-down closes.
        /// </summary>
        public event RoutedEventHandler DropDownClosed
        {
            add { this.AddHandler(DropDownClosedEvent, value); }
            remove { this.RemoveHandler(DropDownClosedEvent, value); }
        }

        /// <summary>
        /// Gets the action part of the template.
        /// </summary>
        public ButtonBase ActionButton { get; private set; }

        /// <summary>
        /// Gets the popup of the template that shows the drop-down content.
        /// </summary>
        public Popup DropDownPopup { get; private set; }

        /// <summary>
        /// Gets or sets the command that a click on the action part executes.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parameter of the command.
        /// </summary>
        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the element a routed command is executed on; by default the button itself.
        /// </summary>
        public IInputElement CommandTarget
        {
            get { return (IInputElement)this.GetValue(CommandTargetProperty); }
            set { this.SetValue(CommandTargetProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the background is shown while the pointer is not over the button.
        /// </summary>
        public bool IsBackgroundVisible
        {
            get { return (bool)this.GetValue(IsBackgroundVisibleProperty); }
            set { this.SetValue(IsBackgroundVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content of the drop-down.
        /// </summary>
        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the drop-down; NaN sizes it to its content.
        /// </summary>
        public double DropDownWidth
        {
            get { return (double)this.GetValue(DropDownWidthProperty); }
            set { this.SetValue(DropDownWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the drop-down; NaN sizes it to its content.
        /// </summary>
        public double DropDownHeight
        {
            get { return (double)this.GetValue(DropDownHeightProperty); }
            set { this.SetValue(DropDownHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets where the drop-down opens relative to the button.
        /// </summary>
        public PlacementMode DropDownPlacement
        {
            get { return (PlacementMode)this.GetValue(DropDownPlacementProperty); }
            set { this.SetValue(DropDownPlacementProperty, value); }
        }

        /// <summary>
        /// Gets or sets on which side of the action part the arrow part is shown.
        /// </summary>
        public DropDownButtonPosition DropDownButtonPosition
        {
            get { return (DropDownButtonPosition)this.GetValue(DropDownButtonPositionProperty); }
            set { this.SetValue(DropDownButtonPositionProperty, value); }
        }

        /// <summary>
        /// Looks up the action part and the popup of the new template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (this.ActionButton != null)
            {
                this.ActionButton.Click -= this.OnActionButtonClick;
            }

            base.OnApplyTemplate();
            this.ActionButton = this.GetTemplateChild(ActionButtonName) as ButtonBase;
            this.DropDownPopup = this.GetTemplateChild(RadDropDownButton.DropDownPopupName) as Popup;
            if (this.ActionButton != null)
            {
                this.ActionButton.Click += this.OnActionButtonClick;
            }

            RadDropDownButton.ApplyPlacement(this.DropDownPopup, this.DropDownPlacement);
        }

        /// <summary>
        /// Clicks the action part: raises Click and executes the Command.
        /// </summary>
        internal void OnClickInternal()
        {
            this.OnClick();
        }

        /// <summary>
        /// Raises Click, then executes the Command on CommandTarget when it can execute.
        /// </summary>
        protected virtual void OnClick()
        {
            this.RaiseEvent(new RoutedEventArgs(ClickEvent, this));

            ICommand command = this.Command;
            RoutedCommand routedCommand = command as RoutedCommand;
            if (routedCommand != null)
            {
                IInputElement target = this.CommandTarget ?? this;
                if (routedCommand.CanExecute(this.CommandParameter, target))
                {
                    routedCommand.Execute(this.CommandParameter, target);
                }
            }
            else if (command != null && command.CanExecute(this.CommandParameter))
            {
                command.Execute(this.CommandParameter);
            }
        }

        /// <summary>
        /// Returns the automation peer of the button.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadSplitButtonAutomationPeer(this);
        }

        /// <summary>
        /// Gives the button the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadSplitButton));
        }

        private void OnActionButtonClick(object sender, RoutedEventArgs e)
        {
            this.OnClick();
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                ((RadSplitButton)d).RaiseEvent(new RoutedEventArgs(DropDownClosedEvent, d));
            }
        }

        private static void OnDropDownPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDropDownButton.ApplyPlacement(((RadSplitButton)d).DropDownPopup, (PlacementMode)e.NewValue);
        }
    }
}
