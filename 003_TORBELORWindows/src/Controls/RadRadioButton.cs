using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    ///<summary>
    /// Represents a circular shape that can be selected or cleared.
    ///</summary>
    [TORBELORToolboxCategory("Navigation")]
    public class RadRadioButton : RadioButton
    {       
        ///<summary>
        /// Identifies the <see cref="CornerRadius"/> dependency property.
        ///</summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RadRadioButton), new PropertyMetadata(OnCornerRadiusChanged));

        /// <summary>
        /// Identifies the <see cref="InnerCornerRadius"/> dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly DependencyProperty InnerCornerRadiusProperty =
            DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(RadRadioButton), new PropertyMetadata());

        /// <summary>
        /// Identifies the <see cref="IsBackgroundVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBackgroundVisibleProperty =
            DependencyProperty.Register("IsBackgroundVisible", typeof(bool), typeof(RadRadioButton), new PropertyMetadata(true, OnIsBackgroundVisiblePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Activate"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ActivateEvent =
            EventManager.RegisterRoutedEvent("Activate", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadRadioButton));
                 
        static RadRadioButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRadioButton), new FrameworkPropertyMetadata(typeof(RadRadioButton)));
        }       

        ///<summary>
        /// Gets or sets the CornerRadius of the RadRadioButton.
        ///</summary>
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)this.GetValue(CornerRadiusProperty);
            }
            set
            {
                this.SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the inner CornerRadius of the RadRadioButton.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public CornerRadius InnerCornerRadius
        {
            get
            {
                return (CornerRadius)this.GetValue(InnerCornerRadiusProperty);
            }
            set
            {
                this.SetValue(InnerCornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="RadRadioButton"/> is toggled.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> Activate
        {
            add
            {
                this.AddHandler(ActivateEvent, value);
            }
            remove
            {
                this.RemoveHandler(ActivateEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the background (Fill) of the <see cref="RadRadioButton"/> is visible.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsBackgroundVisible
        {
            get
            {
                return (bool)this.GetValue(IsBackgroundVisibleProperty);
            }
            set
            {
                this.SetValue(IsBackgroundVisibleProperty, value);
            }
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate().
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.UpdateVisualStates();
            this.UpdateBackgroundVisibility();
        }

        /// <summary>
        /// Updates the visual states of the <see cref="RadRadioButton"/>.
        /// </summary>
        internal void UpdateVisualStates()
        {
            if (!this.IsEnabled)
            {
                if (this.IsChecked == true)
                {
                    VisualStateManager.GoToState(this, "DisabledChecked", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Disabled", true);
                }
            }
            else if (this.IsPressed)
            {
                VisualStateManager.GoToState(this, "Pressed", true);
            }
            else if (this.IsMouseOver)
            {
                if (this.IsChecked == true)
                {
                    VisualStateManager.GoToState(this, "MouseOverChecked", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "MouseOver", true);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }

            if (this.IsChecked == true)
            {
                VisualStateManager.GoToState(this, "Checked", true);
            }
            else if (this.IsChecked == false)
            {
                VisualStateManager.GoToState(this, "Unchecked", true);
            }
            else
            {
                if (!VisualStateManager.GoToState(this, "Indeterminate", true))
                {
                    VisualStateManager.GoToState(this, "Unchecked", true);
                }
            }

            if (this.IsFocused && this.IsEnabled)
            {
                VisualStateManager.GoToState(this, "Focused", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unfocused", true);
            }

            if (this.IsBackgroundVisible || this.IsMouseOver || this.IsPressed)
            {
                VisualStateManager.GoToState(this, "BackgroundVisible", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "BackgroundHidden", true);
            }

            if (this.IsBackgroundVisible)
            {
                VisualStateManager.GoToState(this, "BackgroundIsVisible", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "BackgroundIsHidden", false);
            }
        }

        /// <summary>
        /// Updates the visibility of the visual representation of the <see cref="RadRadioButton"/> background (visual element, represented through the Fill property).
        /// </summary>
        internal void UpdateBackgroundVisibility()
        {
            this.UpdateVisualStates();
        }

        internal void OnToggleInternal()
        {
            this.OnToggle();
        }

        /// <summary>
        /// Raises the <see cref="Activate"/> routed event. Override this method to add class handling for this event.
        /// </summary>
        protected internal virtual void OnActivate()
        {
            this.RaiseEvent(new RadRoutedEventArgs(RadRadioButton.ActivateEvent, this));
        }       

        /// <summary>
        /// Called when a non-pressed button receives a mouse click. This method implements the action that follows a mouse click.
        /// </summary>
        protected override void OnToggle()
        {
            base.OnToggle();
            this.OnActivate();
            if (this.IsChecked == true)
            {
                TraceMonitor.TrackAtomicFeature(this, "Checked");
            }
            else if (this.IsChecked == false)
            {
                TraceMonitor.TrackAtomicFeature(this, "Unchecked");
            }
        }

        /// <summary>
        /// Is called when the mouse enters the area of the <see cref="RadRadioButton"/>.
        /// </summary>
        /// <param name="e">Provides access to mouse event arguments at the time the <see cref="MouseEnter"/> event is raised.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.UpdateVisualStates();
            this.UpdateBackgroundVisibility();
        }

        /// <summary>
        /// Is called when the mouse leaves the area of the <see cref="RadRadioButton"/>.
        /// </summary>
        /// <param name="e">Provides access to mouse event arguments at the time the <see cref="MouseLeave"/> event is raised.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.UpdateVisualStates();
            this.UpdateBackgroundVisibility();
        }

        /// <summary>
        /// Is called when left mouse button is released over the <see cref="RadRadioButton"/>.
        /// </summary>
        /// <param name="e">Provides access to mouse event arguments at the time the <see cref="MouseLeftButtonUp"/> event is raised.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            this.UpdateVisualStates();
            this.UpdateBackgroundVisibility();
        }

        /// <summary>
        /// Called before the <see cref="LostFocus"/> event occurs.
        /// </summary>
        /// <param name="e">Provides access to event arguments at the time the <see cref="LostFocus"/> event is raised.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            this.UpdateBackgroundVisibility();
        }

        /// <summary>
        /// Called before the <see cref="GotFocus"/> event occurs.
        /// </summary>
        /// <param name="e">Provides access to event arguments at the time the <see cref="GotFocus"/> event is raised.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.UpdateBackgroundVisibility();
        }

        /// <summary>
        /// Returns class-specific implementations of the automation infrastructure for RadRadioButton.
        /// </summary>
        /// <returns>The class-specific TORBELOR.Windows.Automation.Peers.RadRadioButtonAutomationPeer to return.</returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new RadRadioButtonAutomationPeer(this);
        }

        /// <summary>
        /// Raises the System.Windows.FrameworkElement.Initialized attached event and
        /// calls System.Windows.FrameworkElement.OnInitialized(System.EventArgs).
        /// </summary>
        /// <param name="e">Arguments of the event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadRadioButton));
        }

        private static void OnCornerRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadioButton radRadioButton = d as RadRadioButton;
            CornerRadius value = (CornerRadius)e.NewValue;
            if (radRadioButton != null)
            {
                radRadioButton.InnerCornerRadius = new CornerRadius(Math.Max(0, value.TopLeft - 1), Math.Max(0, value.TopRight - 1), Math.Max(0, value.BottomRight - 1), Math.Max(0, value.BottomLeft - 1));
            }
        }       

        private static void OnIsBackgroundVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {           
        }
    }
}
