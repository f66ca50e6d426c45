/*
 * RadToolTip shows its own content inside a WPF Popup that it creates the first time it is needed.
 * Setting IsOpen to true runs OnIsOpenChanged, which builds the popup if there is none, with this
 * control as its child. The popup's placement target, offsets, placement rectangle and IsOpen are
 * bound back to this control, so later property changes flow to the popup. Each preparation pass
 * picks the placement target (PlacementTarget, else Owner), copies the placement mode and copies
 * the Owner's DataContext onto the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    /// <summary>Displays a pop-up window that contains text inside of a ToolTip control.</summary>
    public class RadToolTip : System.Windows.Controls.ContentControl
    {
        /// <summary>Identifies the HorizontalOffset dependency property.</summary>
        public static readonly DependencyProperty HorizontalOffsetProperty;

        /// <summary>Identifies the IsOpen dependency property.</summary>
        public static readonly DependencyProperty IsOpenProperty;

        /// <summary>Identifies the Placement dependency property.</summary>
        public static readonly DependencyProperty PlacementProperty;

        /// <summary>Identifies the PlacementRectangle dependency property.</summary>
        public static readonly DependencyProperty PlacementRectangleProperty;

        /// <summary>Identifies the PlacementTarget dependency property.</summary>
        public static readonly DependencyProperty PlacementTargetProperty;

        /// <summary>Identifies the VerticalOffset dependency property.</summary>
        public static readonly DependencyProperty VerticalOffsetProperty;

        /// <summary>
        /// Registers every dependency property, including the private PlacementTargetInternal one
        /// declared further down. PlacementRectangle is registered as attached, Placement defaults
        /// to Mouse, and IsOpen gets no explicit default, so it starts as false. The style key
        /// override makes the theme style keyed by RadToolTip apply.
        /// </summary>
        static RadToolTip()
        {
            HorizontalOffsetProperty =
                DependencyProperty.Register("HorizontalOffset", typeof (double), typeof (RadToolTip),
                    new FrameworkPropertyMetadata(0.0));
            IsOpenProperty = DependencyProperty.Register("IsOpen", typeof (bool), typeof (RadToolTip),
                new PropertyMetadata(OnIsOpenChanged));
            PlacementProperty =
                DependencyProperty.Register("Placement", typeof (PlacementMode), typeof (RadToolTip),
                    new PropertyMetadata(PlacementMode.Mouse));
            PlacementRectangleProperty =
                DependencyProperty.RegisterAttached("PlacementRectangle", typeof (Rect), typeof (RadToolTip),
                    new PropertyMetadata(Rect.Empty));
            PlacementTargetProperty = DependencyProperty.Register("PlacementTarget", typeof (UIElement),
                typeof (RadToolTip), new PropertyMetadata(null));
            VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof (double), typeof (RadToolTip),
                new PropertyMetadata(0.0));
            // Private property that holds the resolved placement target, so the popup has a single
            // binding source whether the value came from PlacementTarget or from Owner.
            PlacementTargetInternalProperty =
                DependencyProperty.Register("PlacementTargetInternal", typeof (UIElement), typeof (RadToolTip));
            DefaultStyleKeyProperty.OverrideMetadata(typeof (RadToolTip),
                new FrameworkPropertyMetadata(typeof (RadToolTip)));
        }

        /// <summary>Gets or sets a double specifying the horizontal position of the pop-up when it opens.</summary>
        public double HorizontalOffset
        {
            get { return (double) GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>Gets or sets a value indicating whether the ToolTip is currently open.</summary>
        public bool IsOpen
        {
            get { return (bool) GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>Indicates whether the ToolTip should be positioned at the cursor location, or according to the placement of the PlacementTarget.</summary>
        public PlacementMode Placement
        {
            get { return (PlacementMode) GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }

        /// <summary>Gets or sets the rectangle that defines where the pop-up is placed.</summary>
        public Rect PlacementRectangle
        {
            get { return (Rect) GetValue(PlacementRectangleProperty); }
            set { SetValue(PlacementRectangleProperty, value); }
        }

        /// <summary>Gets or sets a value indicating where the pop-up should be positioned.</summary>
        public UIElement PlacementTarget
        {
            get { return (UIElement) GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        /// <summary>Gets or sets a double specifying the vertical position of the pop-up when it opens.</summary>
        public double VerticalOffset
        {
            get { return (double) GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        internal Popup RootPopup
        {
            get { return rootPopup; }
            // Assigning a popup here only stores the reference and installs no bindings; bindings
            // are added only when HookupRootPopup creates the popup.
            set
            {
                if (rootPopup != value)
                {
                    rootPopup = value;
                }
            }
        }

        /// <summary>
        /// Owner is the fallback placement target and the source of the DataContext copied onto the
        /// popup.
        /// </summary>
        internal FrameworkElement Owner { get; set; }
        internal Point MousePosition { get; set; }

        internal bool IsTemplateApplied { get; private set; }

        /// <summary>Provides a reference to the Popup control that generates the root window for this 
        /// ToolTip if it already exists.</summary>
        protected Popup ParentPopup
        {
            // Reading this property has side effects: it can create the popup, and it always
            // refreshes the placement target, placement mode and DataContext before returning.
            get
            {
                CreateRootPopupIfNeeded();
                return rootPopup;
            }
        }

        private UIElement PlacementTargetInternal
        {
            get { return (UIElement) GetValue(PlacementTargetInternalProperty); }
            set { SetValue(PlacementTargetInternalProperty, value); }
        }

        private Popup rootPopup;

        private static readonly DependencyProperty PlacementTargetInternalProperty;

        /// <summary>Raises the Initialized event and sets the default style key of the tooltip.</summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The default style key is set through StyleManager after base initialization has run.
            StyleManager.SetDefaultStyleKey(this, typeof (RadToolTip));
        }

        private static void OnIsOpenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because this callback is registered only on RadToolTip's IsOpen
            // property.
            var toolTip = (RadToolTip) sender;
            if ((bool) e.NewValue)
            {
                toolTip.OpenPopup();
            }
            else
            {
                toolTip.ClosePopup();
            }
        }

        /// <summary>
        /// An element can sit in only one tree, so the child must have neither a logical nor a
        /// visual parent before it becomes the popup's content; otherwise an
        /// InvalidOperationException is thrown.
        /// </summary>
        private static void CreateRootPopup(Popup popup, FrameworkElement child)
        {
            if (popup == null)
            {
                throw new ArgumentNullException("popup");
            }
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }
            DependencyObject parent = null;
            if ((child != null) && (child.Parent != null))
            {
                throw new InvalidOperationException(SR.GetString("CreateRootPopup_ChildHasLogicalParent",
                    new object[] {child, parent}));
            }
            parent = VisualTreeHelper.GetParent(child);
            if (parent != null)
            {
                throw new InvalidOperationException(SR.GetString("CreateRootPopup_ChildHasVisualParent",
                    new object[] {child, parent}));
            }
            popup.Child = child;
            // Lets transparent areas of the tooltip's template show what lies beneath instead of a
            // filled background.
            popup.AllowsTransparency = true;

            // The bindings run OneWay from the tooltip to the popup, so later changes to offsets,
            // rectangle or target on the tooltip move the popup.
            Binding placementTargetBinding = new Binding {Path = new PropertyPath(PlacementTargetInternalProperty),
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding(Popup.PlacementTargetProperty, placementTargetBinding);
            placementTargetBinding = new Binding("VerticalOffset") {Mode = BindingMode.OneWay, Source = child};
            popup.SetBinding(Popup.VerticalOffsetProperty, placementTargetBinding);
            placementTargetBinding = new Binding("HorizontalOffset") {Mode = BindingMode.OneWay, Source = child};
            popup.SetBinding(Popup.HorizontalOffsetProperty, placementTargetBinding);
            placementTargetBinding = new Binding("PlacementRectangle") {Mode = BindingMode.OneWay, Source = child};
            popup.SetBinding(Popup.PlacementRectangleProperty, placementTargetBinding);
            // The IsOpen binding is TwoWay, so when the popup changes its own IsOpen, the
            // tooltip's IsOpen follows. Because this binding is made while the tooltip's IsOpen is
            // already true (creation happens inside OnIsOpenChanged), the popup opens as soon as
            // it is bound.
            placementTargetBinding = new Binding("IsOpen") {Mode = BindingMode.TwoWay, Source = child};
            popup.SetBinding(Popup.IsOpenProperty, placementTargetBinding);
        }

        private void OpenPopup()
        {
            CreateRootPopupIfNeeded();
        }

        private void ClosePopup()
        {
        }

        private void CreateRootPopupIfNeeded()
        {
            // Resolved again on every call, so a changed PlacementTarget or Owner takes effect on
            // the next open. For example, with PlacementTarget null and Owner set to a Button, the
            // popup is placed relative to that Button.
            PlacementTargetInternal = PlacementTarget ?? Owner;
            if (rootPopup == null)
            {
                HookupRootPopup();
            }
            // An enum cast maps values by their underlying number, so the placement mode is copied
            // on each pass, not bound.
            rootPopup.Placement = (System.Windows.Controls.Primitives.PlacementMode)Placement;
            if (Owner != null)
            {
                // The DataContext is copied, not bound, so a later change to the Owner's
                // DataContext is not seen until this method runs again. When Owner is null, the
                // popup keeps its current DataContext.
                rootPopup.DataContext = Owner.DataContext;
            }
        }

        private void HookupRootPopup()
        {
            // Clearing the old popup's child removes this control's logical parent, which
            // CreateRootPopup would otherwise reject.
            if (rootPopup != null)
            {
                rootPopup.Child = null;
            }
            rootPopup = new Popup();
            // The new popup gets this control as its child, along with all the bindings back to
            // its properties.
            CreateRootPopup(rootPopup, this);
        }
    }
}
