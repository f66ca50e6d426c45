namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines the size states of the FluidContentControl depending on its width.
    /// </summary>
    public enum FluidContentControlState
    {
        /// <summary>
        /// Indicates that the FluidContentControl is in a small size state.
        /// </summary>
        Small,

        /// <summary>
        /// Indicates that the FluidContentControl is in a normal size state.
        /// </summary>
        Normal,

        /// <summary>
        /// Indicates that the FluidContentControl is in a large size state.
        /// </summary>
        Large
    }
}
