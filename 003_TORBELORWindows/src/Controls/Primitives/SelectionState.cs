namespace TORBELOR.Windows.Controls.Primitives
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Current state of <see cref="SelectionHelper"/>
    /// </summary>
    public class SelectionState
    {
        private Func<IEnumerable> getItems;

        public SelectionState(Func<IEnumerable> getAllItems)
        {
            getItems = getAllItems;
            this.ItemsForSelection = new List<object>();
            this.PreviousSelectedItems = new List<object>();
        }

        public IEnumerable Items
        {
            get
            {
                return getItems();
            }
        }

        /// <summary>
        /// Determines which mouse button was used to generate the action                
        /// </summary>
        public SelectionMouseState MouseState { get; set; }

        /// <summary>
        /// Gets or sets the anchor of selection.
        /// </summary>
        public object Anchor { get; set; }

        /// <summary>
        /// Gets or sets value that determines whether items should be on/off selected
        /// </summary>
        public bool? CurrentItemsState { get; set; }

        /// <summary>
        /// Gets the new selected items
        /// </summary>
        public IList<object> ItemsForSelection { get; private set; }

        /// <summary>
        /// Gets the previous collection of selected items
        /// </summary>
        public IList<object> PreviousSelectedItems { get; private set; }

        public bool ClearPreviousSelectedItems { get; set; }
    }
}
