namespace TORBELOR.Windows.Controls.TransitionEffects
{
    /// <summary>
    /// A value indicating what is the direction of the rotation that would be applied by the transition.
    /// </summary>
    public enum RotationDirection
    {
        /// <summary>
        /// The rotation will occur around the left border of the element.
        /// </summary>
        Left, 

        /// <summary>
        /// The rotation will occur around the top border of the element.
        /// </summary>
        Top, 

        /// <summary>
        /// The rotation will occur around the right border of the element.
        /// </summary>
        Right, 

        /// <summary>
        /// The rotation will occur around the bottom border of the element.
        /// </summary>
        Bottom,
    }
}
