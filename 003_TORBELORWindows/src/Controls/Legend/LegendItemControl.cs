using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;


namespace TORBELOR.Windows.Controls.Legend
{
    /// <summary>
    /// Represents an item that is defined for a legend. 
    /// </summary>
    /// <QualityBand>Experimental</QualityBand>
    [TORBELORToolboxCategory("Visualization")]
    public class LegendItemControl : System.Windows.Controls.ContentControl
    {
        #region public bool IsHovered

        /// <summary>
        /// Identifies the IsHovered dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHoveredProperty = DependencyProperty.Register(
            "IsHovered",
            typeof(bool),
            typeof(LegendItemControl),
            new PropertyMetadata());

        /// <summary>
        /// Gets or sets a value indicating whether this item is hovered.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is hovered; otherwise, <c>false</c>.
        /// </value>
        [Description("Gets or sets a value indicating whether this item is hovered.")]
        public bool IsHovered
        {
            get
            {
                return (bool)this.GetValue(IsHoveredProperty);
            }

            set
            {
                this.SetValue(IsHoveredProperty, value);
            }
        }
        #endregion

        #region public string VisualState
       
        /// <summary>
        /// Identifies the VisualState dependency property.
        /// </summary>
        public static readonly DependencyProperty VisualStateProperty = DependencyProperty.Register(
            "VisualState",
            typeof(string),
            typeof(LegendItemControl),
            new PropertyMetadata(VisualStateChanged));

        internal const string NormalVisualStateName = "Normal";

        internal const string HighlightedVisualStateName = "Highlighted";

        internal const string FadedVisualStateName = "Faded";

        /// <summary>
        /// Gets or sets the name of the visual state.
        /// </summary>
        [Description("Gets or sets the name of the visual state.")]
        public string VisualState
        {
            get
            {
                return (string)this.GetValue(VisualStateProperty);
            }

            set
            {
                this.SetValue(VisualStateProperty, value);
            }
        }
        #endregion

        #region public Geometry DefaultMarkerGeometry

        /// <summary>
        /// Identifies the DefaultMarkerGeometry dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultMarkerGeometryProperty = DependencyProperty.Register(
            "DefaultMarkerGeometry",
            typeof(Geometry),
            typeof(LegendItemControl),
            new PropertyMetadata(DefaultMarkerGeometryChanged));

        /// <summary>
        /// Gets or sets the default Geometry of the marker.
        /// </summary>
        [Description("Gets or sets the default Geometry of the marker.")]
        public Geometry DefaultMarkerGeometry
        {
            get { return (Geometry)this.GetValue(LegendItemControl.DefaultMarkerGeometryProperty); }
            set { this.SetValue(LegendItemControl.DefaultMarkerGeometryProperty, value); }
        }

        #endregion

        #region public Geometry MarkerGeometry
       
        /// <summary>
        /// Identifies the MarkerGeometry dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerGeometryProperty = DependencyProperty.Register(
            "MarkerGeometry",
            typeof(Geometry),
            typeof(LegendItemControl),
            new PropertyMetadata(MarkerGeometryChanged));

        /// <summary>
        /// Gets or sets the Geometry of the marker.
        /// </summary>
        [Description("Gets or sets the Geometry of the marker.")]
        public Geometry MarkerGeometry
        {
            get { return (Geometry)this.GetValue(LegendItemControl.MarkerGeometryProperty); }
            set { this.SetValue(LegendItemControl.MarkerGeometryProperty, value); }
        }

        #endregion

        #region public Geometry ActualMarkerGeometry

        /// <summary>
        /// Identifies the ActualMarkerGeometry dependency property.
        /// </summary>
        public static readonly DependencyProperty ActualMarkerGeometryProperty;

        private static readonly
            DependencyPropertyKey ActualMarkerGeometryPropertyKey =
                DependencyPropertyExtensions.RegisterReadOnly("ActualMarkerGeometry", typeof(Geometry),typeof(LegendItemControl), new PropertyMetadata());

        /// <summary>
        /// Gets the actual Geometry of the marker.
        /// </summary>
        /// <remarks>
        /// If the MarkerGeometry property is not null, the value of this property
        /// is the same as the MarkerGeometry property. Otherwise the value of this property is the same 
        /// as the value of the DefaultMarkerGeometry property.
        /// </remarks>
        [Description(
            "Gets the actual Geometry of the marker. If the MarkerGeometry property is not null, the value of this property is the same as the MarkerGeometry property. Otherwise the value of this property is the same as the value of the DefaultMarkerGeometry property."
            )]
        public Geometry ActualMarkerGeometry
        {
            get { return (Geometry)this.GetValue(LegendItemControl.ActualMarkerGeometryPropertyKey.DependencyProperty); }
        }

        #endregion

        static LegendItemControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LegendItemControl), new FrameworkPropertyMetadata(typeof(LegendItemControl)));

            LegendItemControl.ActualMarkerGeometryProperty = LegendItemControl.ActualMarkerGeometryPropertyKey.DependencyProperty;
        }


        /// <summary>
        /// Called when the Control.MouseEnter event occurs.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.IsHovered = true;
        }

        /// <summary>
        /// Called when the Control.MouseLeave event occurs.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.IsHovered = false;
        }

        /// <summary>
        ///  Returns class-specific System.Windows.Automation.Peers.AutomationPeer implementations for the automation infrastructure.
        /// Returns:
        ///     The class-specific System.Windows.Automation.Peers.AutomationPeer subclass to return.
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new LegendItemControlAutomationPeer(this);
        }

        private static void VisualStateChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            LegendItemControl control = (LegendItemControl)target;

            string visualState = args.NewValue as string ?? NormalVisualStateName;

            VisualStateManager.GoToState(control, visualState, true);
        }

        private static void DefaultMarkerGeometryChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            LegendItemControl control = (LegendItemControl)target;

            control.UpdateActualMarkerGeometry();
        }

        private static void MarkerGeometryChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            LegendItemControl control = (LegendItemControl)target;

            control.UpdateActualMarkerGeometry();
        }

        private void UpdateActualMarkerGeometry()
        {
            if (this.MarkerGeometry != null)
            {
                this.SetValue(LegendItemControl.ActualMarkerGeometryPropertyKey, this.MarkerGeometry);
            }
            else
            {
                this.SetValue(LegendItemControl.ActualMarkerGeometryPropertyKey, this.DefaultMarkerGeometry);
            }
        }
    }
}
