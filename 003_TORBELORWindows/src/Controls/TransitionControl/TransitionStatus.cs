namespace TORBELOR.Windows.Controls.TransitionControl
{
    /// <summary>
    /// Enumerates the possible <see cref="RadTransitionControl"/> statuses.
    /// </summary>
    public enum TransitionStatus
    {
        /// <summary>
        /// Indicates that a new transition was started.
        /// </summary>
        Started,

        /// <summary>
        /// Indicates that the running transition was interrupted and set to complete.
        /// </summary>
        Interrupted,

        /// <summary>
        /// Indicates that the transition has completed.
        /// </summary>
        Completed,
    }
}
