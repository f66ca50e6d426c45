namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Defines the keys of the TouchHandlers which should be added by default for every <see cref="TouchManager"/>.
    /// </summary>
    internal static class DefaultTouchHandlers
    {
        /// <summary>
        /// The key of the default touch handler.
        /// </summary>
        public static readonly string DefaultTouchHandler = "DefaultTouchHandler";

        /// <summary>
        /// The key of the tap touch handler.
        /// </summary>
        public static readonly string TapTouchHandler = "TapTouchHandler";

        /// <summary>
        /// The key of the touch drag handler.
        /// </summary>
        public static readonly string TouchDragHandler = "TouchDragHandler";
    }
}
