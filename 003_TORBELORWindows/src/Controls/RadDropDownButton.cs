using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A button that opens a drop-down with <see cref="DropDownContent"/> when clicked. The drop-down is the
    /// template's Popup named "DropDownPopup"; a click outside it closes it unless <see cref="KeepOpen"/> is set.
    /// </summary>
    [TemplatePart(Name = DropDownPopupName, Type = typeof(Popup))]
    public class RadDropDownButton : RadButton
    {
        internal const string DropDownPopupName = "DropDownPopup";

        /// <summary>
        /// Identifies the <see cref="DropDownContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(RadDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="IsOpen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadDropDownButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the <see cref="KeepOpen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty KeepOpenProperty =
            DependencyProperty.Register("KeepOpen", typeof(bool), typeof(RadDropDownButton), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="DropDownWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownWidthProperty =
            DependencyProperty.Register("DropDownWidth", typeof(double), typeof(RadDropDownButton), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the <see cref="DropDownHeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeightProperty =
            DependencyProperty.Register("DropDownHeight", typeof(double), typeof(RadDropDownButton), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the <see cref="DropDownPlacement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownPlacementProperty =
            DependencyProperty.Register("DropDownPlacement", typeof(PlacementMode), typeof(RadDropDownButton),
                new PropertyMetadata(PlacementMode.Bottom, OnDropDownPlacementChanged));

        /// <summary>
        /// Identifies the <see cref="DropDownButtonPosition"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownButtonPositionProperty =
            DependencyProperty.Register("DropDownButtonPosition", typeof(DropDownButtonPosition), typeof(RadDropDownButton),
                new PropertyMetadata(DropDownButtonPosition.Right));

        private Popup dropDownPopup;

        static RadDropDownButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadDropDownButton), new FrameworkPropertyMetadata(typeof(RadDropDownButton)));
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
        /// Gets or sets a value indicating whether the drop-down stays open when the user clicks outside it.
        /// </summary>
        public bool KeepOpen
        {
            get { return (bool)this.GetValue(KeepOpenProperty); }
            set { this.SetValue(KeepOpenProperty, value); }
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
        /// Gets or sets on which side of the content the drop-down arrow is shown.
        /// </summary>
        public DropDownButtonPosition DropDownButtonPosition
        {
            get { return (DropDownButtonPosition)this.GetValue(DropDownButtonPositionProperty); }
            set { this.SetValue(DropDownButtonPositionProperty, value); }
        }

        /// <summary>
        /// Looks up the drop-down popup of the new template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.dropDownPopup = this.GetTemplateChild(DropDownPopupName) as Popup;
            ApplyPlacement(this.dropDownPopup, this.DropDownPlacement);
        }

        /// <summary>
        /// Gives a popup the placement of the drop-down; the two placement enumerations have the same members in the same order.
        /// </summary>
        internal static void ApplyPlacement(Popup popup, PlacementMode placement)
        {
            if (popup != null)
            {
                popup.Placement = (System.Windows.Controls.Primitives.PlacementMode)placement;
            }
        }

        /// <summary>
        /// Raises Click, executes the Command, then opens the drop-down, or closes it when it is open.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();
            this.SetCurrentValue(IsOpenProperty, !this.IsOpen);
        }

        /// <summary>
        /// Returns the automation peer of the button.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadDropDownButtonAutomationPeer(this);
        }

        /// <summary>
        /// Gives the button the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadDropDownButton));
        }

        private static void OnDropDownPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadDropDownButton button = (RadDropDownButton)d;
            ApplyPlacement(button.dropDownPopup, (PlacementMode)e.NewValue);
        }
    }
}
