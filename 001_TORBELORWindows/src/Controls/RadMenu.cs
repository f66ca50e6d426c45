using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A menu bar: a row (or column) of top-level RadMenuItems whose submenus drop down on click or on hover.
    /// </summary>
    [TORBELORToolboxCategory("Navigation")]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(RadMenuItem))]
    public class RadMenu : MenuBase
    {
        /// <summary>Identifies the Orientation dependency property.</summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(RadMenu),
                                        new PropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        /// <summary>Identifies the TopLevelShowDelay dependency property.</summary>
        public static readonly DependencyProperty TopLevelShowDelayProperty =
            DependencyProperty.Register("TopLevelShowDelay", typeof(TimeSpan), typeof(RadMenu),
                                        new PropertyMetadata(TimeSpan.FromMilliseconds(System.Windows.SystemParameters.MenuShowDelay)));

        /// <summary>Identifies the TopLevelHideDelay dependency property.</summary>
        public static readonly DependencyProperty TopLevelHideDelayProperty =
            DependencyProperty.Register("TopLevelHideDelay", typeof(TimeSpan), typeof(RadMenu),
                                        new PropertyMetadata(TimeSpan.FromMilliseconds(System.Windows.SystemParameters.MenuShowDelay)));

        /// <summary>Identifies the WaitForTopLevelHeaderHideDuration dependency property.</summary>
        public static readonly DependencyProperty WaitForTopLevelHeaderHideDurationProperty =
            DependencyProperty.Register("WaitForTopLevelHeaderHideDuration", typeof(bool), typeof(RadMenu), new PropertyMetadata(false));

        static RadMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadMenu), new FrameworkPropertyMetadata(typeof(RadMenu)));
        }

        /// <summary>
        /// Initializes a new instance of the RadMenu class.
        /// </summary>
        public RadMenu()
        {
            TORBELORLicense.Verify(this);
        }

        /// <summary>
        /// Gets or sets whether the top-level items stand in a row or in a column.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets how long the mouse rests on a top-level item before its submenu opens (when ClickToOpen is false).
        /// </summary>
        public TimeSpan TopLevelShowDelay
        {
            get { return (TimeSpan)GetValue(TopLevelShowDelayProperty); }
            set { SetValue(TopLevelShowDelayProperty, value); }
        }

        /// <summary>
        /// Gets or sets how long an open top-level submenu stays after the mouse has left it (when ClickToOpen is false).
        /// </summary>
        public TimeSpan TopLevelHideDelay
        {
            get { return (TimeSpan)GetValue(TopLevelHideDelayProperty); }
            set { SetValue(TopLevelHideDelayProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether a top-level item that the mouse moves to from an open one waits TopLevelHideDelay
        /// before it opens its submenu.
        /// </summary>
        public bool WaitForTopLevelHeaderHideDuration
        {
            get { return (bool)GetValue(WaitForTopLevelHeaderHideDurationProperty); }
            set { SetValue(WaitForTopLevelHeaderHideDurationProperty, value); }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.SetDefaultStyleKey<RadMenu>();
        }

        /// <summary>
        /// Moves between the top-level items with the arrow keys along the menu.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            bool horizontal = Orientation == Orientation.Horizontal;
            Key next = horizontal ? (FlowDirection == FlowDirection.RightToLeft ? Key.Left : Key.Right) : Key.Down;
            Key previous = horizontal ? (next == Key.Left ? Key.Right : Key.Left) : Key.Up;
            if (e.Key != next && e.Key != previous)
            {
                return;
            }

            int direction = e.Key == next ? 1 : -1;
            int index = CurrentSelection == null ? 0 : Items.IndexOf(GetItemOrContainerFromContainer(CurrentSelection)) + direction;
            e.Handled = MenuNavigate(index, direction, false);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadMenuAutomationPeer(this);
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadMenu menu = (RadMenu)d;
            foreach (object item in menu.Items)
            {
                RadMenuItem container = menu.ItemContainerGenerator.ContainerFromItem(item) as RadMenuItem;
                if (container != null)
                {
                    container.UpdateRole();
                }
            }
        }
    }
}
