using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base of RadMenu and RadContextMenu: an ItemsControl of RadMenuItems that keeps the current item, holds the
    /// mouse while its submenus are open and closes them all on a click outside or on Escape.
    /// </summary>
    public abstract class MenuBase : ItemsControl
    {
        /// <summary>Identifies the ClickToOpen dependency property.</summary>
        public static readonly DependencyProperty ClickToOpenProperty =
            DependencyProperty.Register("ClickToOpen", typeof(bool), typeof(MenuBase), new PropertyMetadata(false));

        /// <summary>Identifies the IconColumnWidth dependency property; the items of the menu inherit it.</summary>
        public static readonly DependencyProperty IconColumnWidthProperty =
            DependencyProperty.Register("IconColumnWidth", typeof(double), typeof(MenuBase),
                                        new FrameworkPropertyMetadata(24d, FrameworkPropertyMetadataOptions.Inherits));

        private RadMenuItem currentSelection;
        private IInputElement previousFocus;
        private bool hasCapture;

        static MenuBase()
        {
            // Commands of the items that nothing in the menu handles go on to the element focused outside the menu.
            FocusManager.IsFocusScopeProperty.OverrideMetadata(typeof(MenuBase), new FrameworkPropertyMetadata(true));
            EventManager.RegisterClassHandler(typeof(MenuBase), Mouse.PreviewMouseDownOutsideCapturedElementEvent,
                                              new MouseButtonEventHandler(OnMouseDownOutsideCapturedElement));
        }

        /// <summary>
        /// Gets or sets whether the top-level items open their submenus only when clicked (otherwise the mouse opens them).
        /// </summary>
        public bool ClickToOpen
        {
            get { return (bool)GetValue(ClickToOpenProperty); }
            set { SetValue(ClickToOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the column that holds the icons and check marks of the items.
        /// </summary>
        public double IconColumnWidth
        {
            get { return (double)GetValue(IconColumnWidthProperty); }
            set { SetValue(IconColumnWidthProperty, value); }
        }

        /// <summary>
        /// The item of this menu that is highlighted and takes the keys; only it may have its submenu open.
        /// </summary>
        internal RadMenuItem CurrentSelection
        {
            get { return currentSelection; }
            set
            {
                if (currentSelection == value)
                {
                    return;
                }

                RadMenuItem oldSelection = currentSelection;
                currentSelection = value;
                if (oldSelection != null)
                {
                    oldSelection.SetIsCurrent(false);
                }

                if (value != null)
                {
                    value.SetIsCurrent(true);
                }
            }
        }

        internal virtual ScrollViewer ScrollViewer
        {
            get { return null; }
        }

        internal virtual bool ModifierKeyPressedOnOpen
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the item that a container stands for in its ItemsControl, or the container itself.
        /// </summary>
        internal static object GetItemOrContainerFromContainer(DependencyObject container)
        {
            ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(container);
            if (owner == null)
            {
                return container;
            }

            object item = owner.ItemContainerGenerator.ItemFromContainer(container);
            return item == DependencyProperty.UnsetValue ? container : item;
        }

        /// <summary>
        /// Whether <paramref name="node"/> lies inside <paramref name="reference"/>, popups of the subtree included.
        /// </summary>
        internal static bool IsDescendant(DependencyObject reference, DependencyObject node)
        {
            while (node != null)
            {
                if (node == reference)
                {
                    return true;
                }

                DependencyObject logicalParent = LogicalTreeHelper.GetParent(node);
                DependencyObject visualParent = node is Visual ? VisualTreeHelper.GetParent(node) : null;
                node = logicalParent is Popup ? logicalParent : visualParent ?? logicalParent;
            }
            return false;
        }

        /// <summary>
        /// Closes the submenus, clears the current item and gives the mouse and the focus back.
        /// </summary>
        internal virtual void CloseAll()
        {
            foreach (object item in Items)
            {
                RadMenuItem container = ItemContainerGenerator.ContainerFromItem(item) as RadMenuItem;
                if (container != null)
                {
                    container.CloseMenu();
                }
            }

            CurrentSelection = null;
            ReleaseCaptureAndRestoreFocus();
        }

        internal virtual void ForceCloseAll()
        {
            CloseAll();
        }

        /// <summary>
        /// Takes the mouse for the menu while a submenu is open, so that a click outside closes it.
        /// </summary>
        internal void EnterMenuMode()
        {
            if (Mouse.Captured != this)
            {
                Mouse.Capture(this, CaptureMode.SubTree);
            }
        }

        internal void ReleaseCaptureAndRestoreFocus()
        {
            hasCapture = false;
            if (Mouse.Captured == this)
            {
                Mouse.Capture(null);
            }

            IInputElement focus = previousFocus;
            previousFocus = null;
            if (focus != null && IsKeyboardFocusWithin)
            {
                Keyboard.Focus(focus);
            }
        }

        /// <summary>
        /// Moves the current item from <paramref name="index"/> in steps of <paramref name="direction"/> (wrapping round)
        /// to the first item that can take it; the new item opens its submenu if asked or if the old one had it open.
        /// </summary>
        internal bool MenuNavigate(int index, int direction, bool openSubmenu)
        {
            int count = Items.Count;
            for (int i = 0; i < count; i++, index += direction)
            {
                RadMenuItem item = ItemContainerGenerator.ContainerFromIndex(((index % count) + count) % count) as RadMenuItem;
                if (item == null || !item.IsSelectable)
                {
                    continue;
                }

                bool wasOpen = currentSelection != null && currentSelection.IsSubmenuOpen;
                CurrentSelection = item;
                RadMenuItem.FocusElement(item);
                if (ScrollViewer != null)
                {
                    item.BringIntoView();
                }

                if (openSubmenu || wasOpen)
                {
                    item.OpenSubmenu(true);
                }
                return true;
            }
            return false;
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadMenuItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadMenuItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadMenuItem menuItem = element as RadMenuItem;
            if (menuItem != null)
            {
                menuItem.UpdateRole();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.Key == Key.Escape && (currentSelection != null || IsKeyboardFocusWithin))
            {
                ForceCloseAll();
                e.Handled = true;
            }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
            if (!IsKeyboardFocusWithin)
            {
                DependencyObject oldFocus = e.OldFocus as DependencyObject;
                previousFocus = oldFocus != null && IsDescendant(this, oldFocus) ? null : e.OldFocus;
            }
        }

        protected override void OnGotMouseCapture(MouseEventArgs e)
        {
            base.OnGotMouseCapture(e);
            if (e.OriginalSource == this)
            {
                hasCapture = true;
            }
        }

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            if (!hasCapture)
            {
                return;
            }

            DependencyObject captured = Mouse.Captured as DependencyObject;
            if (e.OriginalSource == this)
            {
                // An element of the menu may hold the mouse for a while; anything else ends the menu.
                if (captured == null || !IsDescendant(this, captured))
                {
                    hasCapture = false;
                    CloseAll();
                }
            }
            else if (captured == null)
            {
                Mouse.Capture(this, CaptureMode.SubTree);
            }
        }

        private static void OnMouseDownOutsideCapturedElement(object sender, MouseButtonEventArgs e)
        {
            MenuBase menu = (MenuBase)sender;
            if (Mouse.Captured == menu)
            {
                menu.CloseAll();
            }
        }
    }
}
