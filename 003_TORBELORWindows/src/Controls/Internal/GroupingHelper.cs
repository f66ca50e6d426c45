/*
 * Maps an index in the data item list to an index among the items panel's children, reading the
 * grouping flag and the panel through the supplied delegates on every call. While grouping, the
 * children are GroupItem containers, so the result is the position of the first group containing
 * the data item; otherwise, or when no group matches, the index passes through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls.Primitives;
using TORBELOR.Windows.Input.Touch;

namespace TORBELOR.Windows.Controls.Internal
{
	internal class GroupingHelper
	{
		private Func<bool> getIsGrouping;
		private Func<Panel> getItemsPanel;

		public GroupingHelper(IList dataItems, Func<bool> getIsGrouping, Func<Panel> getItemsPanel)
		{
			this.getItemsPanel = getItemsPanel;
			this.getIsGrouping = getIsGrouping;
			this.DataItems = dataItems;
		}

		public IList DataItems { get; private set; }

		public IEnumerable Children
		{
			get
			{
				Panel panel = this.getItemsPanel();

				if (panel == null)
				{
					return new object[] { };
				}

				return panel.Children;
			}
		}

		public bool IsGrouping
		{
			get
			{
				return this.getIsGrouping();
			}
		}

		public int CalculateChildrenIndex(int itemIndex)
		{
			if (this.IsGrouping)
			{
				List<GroupItem> children = this.Children.OfType<GroupItem>().ToList();
				var item = this.DataItems[itemIndex];

				for (int i = 0; i < children.Count; i++)
				{
					// Example: with groups A holding items 0 to 2 and B holding items 3 and 4,
					// itemIndex 3 returns 1.
					if (children[i].Content is System.Windows.Data.CollectionViewGroup group && group.Items.Contains(item))
					{
						return i;
					}
				}

				// default value
				return itemIndex;
			}

			return itemIndex;
		}
	}
}
