namespace TORBELOR.Windows.Controls.TreeView
{
    /// <summary>
    /// Describes the possible visualization modes of a TreeView control.
    /// </summary>
    public enum VirtualizationMode
    {
        /// <summary>
        /// A visual element is created per item.
        /// </summary>
        Standard,

        /// <summary>
        /// On each scroll the items move to the other end of the tree. Visuals are not created and destroyed.
        /// </summary>
        Recycling,

        /// <summary>
        /// Items in level 0 occupy scope (Y axe) 0 and their height is defined by the heigh of their visuals. Items with level 0 are passed before the items with level 1, etc. 
        /// </summary>
        Hierarchical
    }
}
