namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the position of ContexMenu related to the Placement Target.
    /// </summary>
    public enum MenuPlacementMode
    {
        /// <summary>
        /// Places the ContextMenu in a default position.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// Places the ContextMenu on the left side of the PlacementTarget.
        /// </summary>
        Left = 1,

        /// <summary>
        /// Places the ContextMenu on the top of the PlacementTarget.
        /// </summary>
        Top = 2,

        /// <summary>
        /// Places the ContextMenu on the right side of the PlacementTarget.
        /// </summary>
        Right = 3,

        /// <summary>
        /// Places the ContextMenu on the bottom of the PlacementTarget.
        /// </summary>
        Bottom = 4,
    }
}
