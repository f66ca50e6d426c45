/*
 * Represents a menu separator that adapts its look to the orientation of the menu it sits in.
 * GetOrientation is used both to coerce the icon column width and to choose the visual state. When
 * the separator sits directly in a horizontal RadMenu, the icon column collapses to zero and the
 * "HorizontalState" visual state is requested. Otherwise the base width is kept and
 * "VerticalState" is requested.
 */
namespace TORBELOR.Windows.Controls
{
	using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;

	[TORBELORToolboxCategory("Navigation")]
	public class RadMenuSeparatorItem : RadMenuItem
	{
		static RadMenuSeparatorItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RadMenuSeparatorItem), new FrameworkPropertyMetadata(typeof(RadMenuSeparatorItem)));
		}

		public RadMenuSeparatorItem()
		{
        	IsSeparator = true;
		}

		internal override void SetDefaultStyleKeyOverride()
		{
			this.SetDefaultStyleKey<RadMenuSeparatorItem>();
		}

		internal override object CoerceIconColumnWidth(double baseValue)
		{
			if (this.GetOrientation() == Orientation.Horizontal)
			{
				// Returns a boxed double zero, so the coerced value keeps the same type as a
				// double base value.
				return 0d;
			}
			return base.CoerceIconColumnWidth(baseValue);
		}

        /// <summary>
        /// Changes the visual state of the RadMenuSeparatorItem
        /// </summary>
        /// <param name="useTransitions">Specify whether to use transition animation or to immediately change state</param>
        protected internal override void ChangeVisualState(bool useTransitions)
        {
			base.ChangeVisualState(useTransitions);

			Orientation newOrientation = this.GetOrientation();
			// Runs after the base states, so the orientation state is applied last; for example,
			// in a horizontal top-level bar this requests "HorizontalState".
			GoToState(useTransitions, (newOrientation.ToString() + "State"));
        }

        /// <summary>
        /// Creates AutomationPeer (<see cref="UIElement.OnCreateAutomationPeer"/>)
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadMenuSeparatorItemAutomationPeer(this);
        }

		private Orientation GetOrientation()
		{
			// Only items placed directly in the menu follow the menu's orientation. Nested items,
			// and items whose Menu is not a RadMenu, are treated as vertical.
			if (this.ParentItem == null)
			{
				RadMenu parentMenu = this.Menu as RadMenu;
				if (parentMenu != null)
				{
					return parentMenu.Orientation;
				}
			}
			return Orientation.Vertical;
		}
	}
}
