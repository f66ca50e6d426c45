/*
 * A window-like control hosted inside a WPF Popup whose placement target is the application's main
 * window. The first time IsOpen becomes true, that Popup is built with this control as its child.
 * Its placement, vertical and horizontal offsets, open state, width and height are bound to this
 * control's Placement, Top, Left, IsOpen, Width and Height. From then on, changing those
 * properties moves, resizes, shows or hides the popup. Show, Activate, Close and Minimize only
 * toggle IsOpen. Maximize moves the control to zero offsets and sizes it to the main window's
 * current rendered size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;


namespace TORBELOR.Windows.Controls
{
    public class PopupWindow: ContentControl, IWindow
    {
        /// <summary>
        /// The readonly static property fields are filled here. The class command bindings route
        /// WindowCommands.Minimize and WindowCommands.Maximize to the Minimize and Maximize methods
        /// of whichever instance receives the command.
        /// </summary>
        static PopupWindow()
        {
            // Left shares its property identity with Canvas.LeftProperty through AddOwner, while
            // Top is registered as a new property. Both default to 0.
            PopupWindow.LeftProperty = Canvas.LeftProperty.AddOwner(typeof(PopupWindow), 
                new FrameworkPropertyMetadata(0.0));

            PopupWindow.TopProperty = DependencyProperty.Register("Top", typeof(double), typeof(PopupWindow),
                new FrameworkPropertyMetadata(0.0));

            // ValidateText rejects null, so assigning a null Title throws ArgumentException, while
            // an empty string is allowed.
            PopupWindow.TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(PopupWindow),
                new FrameworkPropertyMetadata(string.Empty), new ValidateValueCallback(ValidateText));

            PopupWindow.IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(PopupWindow),
                new FrameworkPropertyMetadata(null));

            PopupWindow.PlacementProperty = Popup.PlacementProperty.AddOwner(typeof(PopupWindow),
                new FrameworkPropertyMetadata(System.Windows.Controls.Primitives.PlacementMode.Center));

            // IsOpen reuses Popup.IsOpenProperty with a default of false. Its change callback is
            // what creates the hosting Popup on first use.
            PopupWindow.IsOpenProperty = Popup.IsOpenProperty.AddOwner(typeof(PopupWindow),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsOpenedChanged)));


            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupWindow), new FrameworkPropertyMetadata(typeof(PopupWindow)));
            CommandManager.RegisterClassCommandBinding(typeof(PopupWindow), 
                new CommandBinding(WindowCommands.Minimize, OnMinimizeCommand));
            CommandManager.RegisterClassCommandBinding(typeof(PopupWindow), 
                new CommandBinding(WindowCommands.Maximize, OnMaximizeCommand));
            EventManager.RegisterClassHandler(typeof(PopupWindow), PopupCommands.CloseEvent,
                new EventHandler<RoutedEventCommandEventArgs>(OnCloseEvent));
        }

        public static readonly DependencyProperty LeftProperty;

        public static readonly DependencyProperty TopProperty;

        /// <summary>
        /// Title Dependency Property
        /// </summary>
        public static readonly DependencyProperty TitleProperty;

        /// <summary>
        /// Icon Dependency Property
        /// </summary>
        public static readonly DependencyProperty IconProperty;

        public static readonly DependencyProperty PlacementProperty;

        internal static readonly DependencyProperty IsOpenProperty;

        public double Left
        {
            get
            {
                return (double)GetValue(PopupWindow.LeftProperty);
            }
            set
            {
                SetValue(PopupWindow.LeftProperty, value);
            }
        }

        public double Top
        {
            get
            {
                return (double)GetValue(PopupWindow.TopProperty);
            }
            set
            {
                SetValue(PopupWindow.TopProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Title of the window.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(PopupWindow.TitleProperty);
            }
            set
            {
                SetValue(PopupWindow.TitleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Icon that is displayed before the Title.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                return (ImageSource)GetValue(PopupWindow.IconProperty);
            }
            set
            {
                SetValue(PopupWindow.IconProperty, value);
            }
        }

        public System.Windows.Controls.Primitives.PlacementMode Placement
        {
            get { return (System.Windows.Controls.Primitives.PlacementMode)GetValue(PopupWindow.PlacementProperty); }
            set { SetValue(PopupWindow.PlacementProperty, value); }
        }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        internal bool IsOpen
        {
            get { return (bool)GetValue(PopupWindow.IsOpenProperty); }
            set { SetValue(PopupWindow.IsOpenProperty, value); }
        }

        /// <summary>
        /// Created on the first open and kept afterwards. Closing changes only IsOpen, which
        /// reaches this Popup through the binding.
        /// </summary>
        private Popup parentPopup;

        private static bool ValidateText(object value)
        {
            return value != null;
        }

        private static void OnMaximizeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ((PopupWindow)sender).Maximize();
        }

        private static void OnMinimizeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ((PopupWindow)sender).Minimize();
        }

        /// <summary>
        /// PopupCommands.Close closes this popup and stops there; PopupCommands.CloseAll goes on
        /// bubbling, so the popups that hold this one close too.
        /// </summary>
        private static void OnCloseEvent(object sender, RoutedEventCommandEventArgs e)
        {
            ((PopupWindow)sender).Close();
            e.Handled = !e.AppliesToAll;
        }

        /// <summary>
        /// Acts only on a change to true, and only while no Popup exists yet. After that, the
        /// Popup's IsOpen binding carries every later change.
        /// </summary>
        private static void OnIsOpenedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var popup = (PopupWindow)d;

            if ((bool)e.NewValue)
            {
                if (popup.parentPopup == null)
                {
                    popup.CreateParentPopup();
                }
            }
        }

        /// <summary>
        /// Hides the popup exactly as Close does and keeps its size and position.
        /// </summary>
        public void Minimize()
        {
            this.IsOpen = false;
        }

        public void Activate()
        {
            if (!this.IsOpen)
                this.IsOpen = true;
        }

        /// <summary>
        /// Requires Application.Current.MainWindow, which becomes the placement target. IsOpen is
        /// already true when this runs, so the new Popup's IsOpen binding opens it as soon as the
        /// binding takes effect.
        /// </summary>
        private void CreateParentPopup()
        {
            this.parentPopup = new Popup
            {
                PlacementTarget = Application.Current.MainWindow,
                Child = this,
            };

            parentPopup.SetBinding(Popup.PlacementProperty, new Binding("Placement") { Source = this });
            parentPopup.SetBinding(Popup.VerticalOffsetProperty, new Binding("Top") { Source = this });
            parentPopup.SetBinding(Popup.HorizontalOffsetProperty, new Binding("Left") { Source = this });
            parentPopup.SetBinding(Popup.IsOpenProperty, new Binding { Path = new PropertyPath(PopupWindow.IsOpenProperty), Source = this });
            parentPopup.SetBinding(Popup.WidthProperty, new Binding("Width") { Source = this });
            parentPopup.SetBinding(Popup.HeightProperty, new Binding("Height") { Source = this });
        }

        public void Show()
        {
            this.IsOpen = true;
        }

        public void Close()
        {
            this.IsOpen = false;
        }

        /// <summary>
        /// Left and Top reach the Popup as offsets, so zero means no offset from the position that
        /// Placement chooses. The size is taken from ActualWidth and ActualHeight once, at call
        /// time, and does not follow later resizing of the main window.
        /// </summary>
        private void Maximize()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = Application.Current.MainWindow.ActualWidth;
            this.Height = Application.Current.MainWindow.ActualHeight;
        }
    }
}
