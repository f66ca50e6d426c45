/*
 * Implements checkbox behaviour for tree items. PropagateItemState pushes an item's check state
 * down to its checkbox children, both realized containers and stored values for items without a
 * container, and then recomputes the state of its ancestors. Render maps the three toggle states
 * onto the button's nullable IsChecked.
 */
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls
{
    internal class CheckElement : OptionElement
	{
		public override void PropagateItemState(RadTreeViewItem itemContainer)
		{
			if(itemContainer == null)
			{
				return;
			}
			RadTreeView radTreeView = itemContainer.ParentTreeView;
			if(radTreeView == null)
			{
				return;
			}
			ToggleState checkState = itemContainer.CheckState;
			// Outside tri-state mode an item can't stay Indeterminate, so it is reset to Off.
			if (checkState == ToggleState.Indeterminate && !radTreeView.IsTriStateMode)
			{
				itemContainer.CheckState = ToggleState.Off;
			}
			// Spreading happens only in tri-state mode with option elements enabled; otherwise
			// only the reset above applies.
			if(!radTreeView.IsOptionElementsEnabled || !radTreeView.IsTriStateMode)
			{
				return;
			}
			int count = itemContainer.Items.Count;
			ToggleState state = itemContainer.CheckState;
            for (int i = 0; i < count; i++)
			{
				object dataObject = itemContainer.Items[i];
				// A realized container is preferred; a child that is itself a RadTreeViewItem
				// counts as its own container.
				RadTreeViewItem item = (itemContainer.ItemContainerGenerator.ContainerFromIndex(i) as RadTreeViewItem) ?? dataObject as RadTreeViewItem;
				if(item == null)
				{
					// With no container, the check state is kept in the tree's item storage for
					// the data object, so it can be applied when a container is created later;
					// here Default counts as checkbox.
					OptionListType value = radTreeView.ItemStorage.GetValue<OptionListType>(dataObject, RadTreeViewItem.OptionTypeProperty, OptionListType.Default);
					if(value == OptionListType.CheckList || value == OptionListType.Default)
					{
						radTreeView.StoreCheckState(null, dataObject, checkState);
					}
				}
				else
				{
					OptionListType optionType = item.OptionType;
					if(optionType == OptionListType.Default)
					{
						// A Default type is resolved first, so a child that turns out to use radio
						// buttons is left alone.
						radTreeView.SetItemOptionElementType(item);
						optionType = item.OptionType;
					}
					if(optionType == OptionListType.CheckList)
					{
						// The child's state is set without propagation, so it doesn't spread back
						// up; CheckItem then pushes the state down its own subtree.
						item.SetCheckStateWithNoPropagation(checkState);
						this.CheckItem(item, state);
					}
				}
			}
			// Runs after all children are updated, so the parent's computed state reflects the new
			// values.
			this.PropagateStateOnParentItem(itemContainer.ParentItem);
		}

		public override void Render(ToggleButton toggleElement, ToggleState state)
		{
			this.Show(toggleElement);
			// Off and any other value map to false, On maps to true, and Indeterminate maps to
			// null, which shows the third checkbox state.
			bool? isChecked = new bool?(false);
			if (state == ToggleState.On)
			{
				isChecked = new bool?(true);
			}
			else
			{
				if (state == ToggleState.Indeterminate)
				{
					isChecked = null;
				}
			}
			if (toggleElement == null)
			{
				return;
			}
			toggleElement.IsChecked = isChecked;
		}

		/// <summary>
		/// Stops at the first item that has no checkbox. Each item is recomputed from its children
		/// and set without propagation, then each ancestor is recomputed through a recursive call,
		/// so higher levels end up matching the updated levels below them.
		/// </summary>
		internal void PropagateStateOnParentItem(RadTreeViewItem item)
		{
			if(item == null || !(item.OptionElement is CheckElement))
			{
				return;
			}
			ToggleState state = RadTreeViewItem.CalculateItemCheckState(item);
			item.SetCheckStateWithNoPropagation(state);
			for(item = item.ParentItem;item != null;item = item.ParentItem)
			{
				this.PropagateStateOnParentItem(item);
			}
		}

		/// <summary>
		/// Recursively gives every checkbox descendant the same state. Unlike the top-level pass, a
		/// child with no container is stored only when its type is explicitly CheckList.
		/// </summary>
		private void CheckItem(RadTreeViewItem itemContainer, ToggleState state)
		{
			if(!(itemContainer.OptionElement is CheckElement))
			{
				return;
			}
			itemContainer.CheckState = state;
			RadTreeView ownertree = itemContainer.ParentTreeView ?? itemContainer.SearchForParentTreeView();

			int count = itemContainer.Items.Count;

            for (int i = 0; i < count; i++)
			{
				object dataObject = itemContainer.Items[i];
				RadTreeViewItem item = (itemContainer.ItemContainerGenerator.ContainerFromIndex(i) as RadTreeViewItem) ?? dataObject as RadTreeViewItem;
				if(item == null)
				{
					OptionListType value = ownertree.ItemStorage.GetValue<OptionListType>(dataObject, RadTreeViewItem.OptionTypeProperty, OptionListType.Default);
					if(value == OptionListType.CheckList)
					{
						ownertree.StoreCheckState(null, dataObject, state);
					}
				}
				else
				{
					OptionListType optionType = item.OptionType;
					if(optionType == OptionListType.Default)
					{
						ownertree.SetItemOptionElementType(item);
						optionType = item.OptionType;
					}
					if(optionType == OptionListType.CheckList)
					{
						// The flag is raised while the child's subtree is set and its previous
						// value is restored afterwards, so the child handles the change as part of
						// propagation.
						bool isInCheckBoxPropagateStateMode = item.IsInCheckBoxPropagateStateMode;
						item.IsInCheckBoxPropagateStateMode = true;
						this.CheckItem(item, state);
						item.IsInCheckBoxPropagateStateMode = isInCheckBoxPropagateStateMode;
					}
				}
			}
		}
	}
}
