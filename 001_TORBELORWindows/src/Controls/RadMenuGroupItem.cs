/*
 * Represents a menu entry that hosts arbitrary UI elements and routes keyboard input among them.
 * OnKeyDown hands unhandled keys to KeyPressed, which mirrors Left and Right under right-to-left
 * flow and first lets WPF move focus among the hosted elements. Only if that fails does it fall
 * back to menu logic: Tab, Up and Down step by item index, Left and Escape are forwarded to the
 * nearest open ancestor, Right jumps to the next top-level item, and anything left over goes to a
 * parent RadContextMenu. NavigateTo follows the same focus-first order for navigation requests.
 * Index steps rely on GetIndexOfFocusedItem to map the focused element back to its container
 * index.
 */
using System;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Markup;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a item that can contain other menu items.
    /// </summary>
	[TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollViewer))]
	[TORBELORToolboxCategory("Navigation")]
	public class RadMenuGroupItem : RadMenuItem
	{
		static RadMenuGroupItem()
		{
			Type ownerType = typeof(RadMenuGroupItem);
			DefaultStyleKeyProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(ownerType));
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(RadMenuGroupItem), new FrameworkPropertyMetadata(KeyboardNavigationMode.Local));
			// The group itself never takes focus, so focus lands on the hosted elements rather
			// than on the group.
			UIElement.FocusableProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(false));
		}

		internal override void SetDefaultStyleKeyOverride()
		{
			this.SetDefaultStyleKey<RadMenuGroupItem>();
		}

		/// <summary>
		/// Sets the current selection.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns></returns>
		internal override bool SetCurrentSelection(DependencyObject element)
		{
			base.SetCurrentSelection(element);

			if (element is Control)
			{
				(element as Control).Focus();
			}

			// Always reports success. An element that is not a Control is still passed to the base
			// selection but receives no focus.
			return true;
		}

		/// <summary>
		/// Navigates to the given direction
		/// </summary>
		/// <param name="direction">The keyboard key that was pressed</param>
		/// <param name="menuItem">The <see cref="RadMenuItem"/> that raised the message</param>
		internal override void NavigateTo(FocusNavigationDirection direction, RadMenuItem menuItem)
		{
			//First try to move the focus to an element that resides within this.
			UIElement focusedElement = Keyboard.FocusedElement as UIElement;
			if (focusedElement != null)
			{
				// If WPF can move focus from the focused element, that move wins and no menu-level
				// navigation happens.
				if (focusedElement.MoveFocus(new TraversalRequest(direction)))
				{
					return;
				}
			}

			if (direction == FocusNavigationDirection.Up)
			{
				this.HandleUpKey();
			}
			else if (direction == FocusNavigationDirection.Down)
			{
				this.HandleDownKey();
			}
			else if (direction == FocusNavigationDirection.Left)
			{
				// Left first tries the nearest open ancestor; only when there is none does the
				// base navigation run. Right and any other direction go straight to the base.
				if (this.HandleLeftKey())
				{
					return;
				}

				base.NavigateTo(direction, menuItem);
			}
			else
			{
				base.NavigateTo(direction, menuItem);
			}
		}

		/// <summary>
		/// Handles a key press for the group item.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			bool handled = false;
			// Keys already handled elsewhere are not reprocessed; handled stays false, so they
			// still reach the base handler.
			if (!e.Handled)
			{
				handled = this.KeyPressed(e.Key);
			}

			if (handled)
			{
				e.Handled = true;
			}
			else
			{
				base.OnKeyDown(e);
			}
		}

		/// <summary>
		/// Determines if the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns>True if the item is (or is eligible to be) its own container; otherwise, false.</returns>
		protected override bool IsItemItsOwnContainerProtected(object item)
		{
			return item is UIElement;
		}

        /// <summary>
        /// Creates AutomationPeer (<see cref="UIElement.OnCreateAutomationPeer"/>)
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadMenuGroupItemAutomationPeer(this);
        }

		private bool KeyPressed(Key key)
		{
			// Under right-to-left flow Left and Right swap, so pressing Right runs the Left logic
			// (forwarding to the open parent) and vice versa.
			if (this.FlowDirection == FlowDirection.RightToLeft)
			{
				switch (key)
				{
					case Key.Left:
						key = Key.Right;
						break;
					case Key.Right:
						key = Key.Left;
						break;
				}
			}

			switch (key)
			{
				case Key.Left:
				case Key.Right:
				case Key.Up:
				case Key.Down:
				case Key.Tab:
					// Uses the focused element as the origin, or the group when nothing has
					// keyboard focus; a successful WPF move ends processing. Escape is not listed
					// here, so it always goes to HandleLeftKey.
					if ((Keyboard.FocusedElement as UIElement ?? this).MoveFocus(new TraversalRequest(RadMenuItem.KeyToTraversalDirection(key))))
					{
						return true;
					}
					break;
			}

			bool handled = false;
			switch (key)
			{
				case Key.Tab:
					handled = this.HandleTabKey();
					break;
				// Escape shares the Left path and is forwarded as Key.Left, not as Escape.
				case Key.Escape:
				case Key.Left:
					handled = this.HandleLeftKey();
					break;
				case Key.Up:
					handled = this.HandleUpKey();
					break;
				case Key.Right:
					handled = this.HandleRightKey();
					break;
				case Key.Down:
					handled = this.HandleDownKey();
					break;
			}

			if (!handled)
			{
				// Unhandled keys get a last chance only when the owning Menu is a RadContextMenu.
				RadContextMenu parentMenu = this.Menu as RadContextMenu;
				if (parentMenu != null)
				{
					handled = parentMenu.ProcessKey(key);
				}
			}

			if (handled)
			{
				// Visual states are refreshed, with transitions, only after a key was consumed.
				this.ChangeVisualState(true);
			}

			return handled;
		}

		private bool HandleTabKey()
		{
			int currentSelectionIndex = this.GetIndexOfFocusedItem();
			// Shift makes Tab step backwards. For example, with focus on index 2, Tab requests
			// index 3 with delta 1 and Shift+Tab requests index 1 with delta -1; with nothing
			// focused (index -1) they request 0 and -2.
			int delta = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift ? -1 : 1;
			return this.NavigateToIndex(currentSelectionIndex + delta, delta);
		}

		private bool HandleDownKey()
		{
			// The delta passed as the second argument tells NavigateToIndex which way to continue
			// searching.
			return this.NavigateToIndex(this.GetIndexOfFocusedItem() + 1, 1);
		}

		private bool HandleUpKey()
		{
			return this.NavigateToIndex(this.GetIndexOfFocusedItem() - 1, -1);
		}

		private bool HandleLeftKey()
		{
			RadMenuItem openedParent = this.GetOpenedParent();
			if (openedParent != null)
			{
				return openedParent.ProcessKey(Key.Left);
			}
			return false;
		}

		private bool HandleRightKey()
		{
			RadMenuItem topLevelParentItem = RadMenuItem.GetTopLevelItem(this);
			if (topLevelParentItem != null)
			{
				RadMenu parentMenu = topLevelParentItem.Menu as RadMenu;
				// Only navigate to the next toplevel item if the user has selected an item.
				if (parentMenu != null && parentMenu.CurrentSelection != null)
				{
					// Locates the top-level item among the menu's Items through its
					// item-or-container form, then steps one forward; for example, from index 1 it
					// requests index 2 with delta 1.
					int indexOfHasSubmenuParent = parentMenu.Items.IndexOf(MenuBase.GetItemOrContainerFromContainer(topLevelParentItem));
					parentMenu.MenuNavigate(indexOfHasSubmenuParent + 1, 1, true);
				}
			}
			// Returns true even when nothing moved, so Right is always consumed here and never
			// reaches the context menu fallback.
			return true;
		}

		private RadMenuItem GetOpenedParent()
		{
			RadMenuItem parentItem = this.ParentItem;
			// Skips ancestors whose submenu is closed; the result is null when no ancestor has an
			// open submenu.
			while (parentItem != null && !parentItem.IsSubmenuOpen)
			{
				parentItem = parentItem.ParentItem;
			}
			return parentItem;
		}

		private int GetIndexOfFocusedItem()
		{
			int indexOfCurrentItem = -1;

			DependencyObject focusedContainer = FocusManagerHelper.GetFocusedElement(this) as DependencyObject;
			// Climbs from the focused element until an ancestor is one of this group's item
			// containers; IndexFromContainer gives -1 for anything else.
			while (focusedContainer != null && indexOfCurrentItem == -1)
			{
				indexOfCurrentItem = this.ItemContainerGenerator.IndexFromContainer(focusedContainer);
				DependencyObject parent = (focusedContainer is Visual || focusedContainer is System.Windows.Media.Media3D.Visual3D) ? VisualTreeHelper.GetParent(focusedContainer) : null;
				if (parent == null)
				{
					// Without a visual parent, the climb falls back to the logical Parent, which
					// covers elements that are not in the visual tree.
					FrameworkElement elem = focusedContainer as FrameworkElement;

					if (elem != null)
					{
						focusedContainer = elem.Parent;
					}
					else
					{
						focusedContainer = LogicalTreeHelper.GetParent(focusedContainer);
					}
				}
				else
				{
					focusedContainer = parent;
				}
			}

			// A result of -1 means the focused element lies outside all of this group's
			// containers, or nothing in this scope has focus.
			return indexOfCurrentItem;
		}
	}
}
