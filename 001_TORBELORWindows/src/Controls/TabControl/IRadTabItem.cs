namespace TORBELOR.Windows.Controls.TabControl
{
    using System.Windows.Controls;

    /// <summary>
    /// Defines an interface which is implemented by an item that can be an item of TabControl.Items.
    /// </summary>
    public interface IRadTabItem
    {
        /// <summary>
        /// Gets or sets whether the item is selected.
        /// </summary>
        bool IsSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Retrieves the UI element of the tab item.
        /// </summary>
        Control Control
        {
            get;
        }

        /// <summary>
        /// Gets the tab strip placement according to which the tab control is updating tab item visuals.
        /// </summary>
        Dock TabStripPlacement
        {
            get;
        }

        /// <summary>
        /// Updates the tab strip placment.
        /// </summary>
        /// <param name="placement">The new tab strip placement.</param>
        void UpdateTabStripPlacement(Dock placement);

        /// <summary>
        /// Updates the orientation of the tab item.
        /// </summary>
        void SetTabOrientation(Orientation orientation);

        /// <summary>
        /// Forces the Header presenter of TabItem to reevalutate itself.
        /// </summary>
        void UpdateHeaderPresenterContent();
    }
}
