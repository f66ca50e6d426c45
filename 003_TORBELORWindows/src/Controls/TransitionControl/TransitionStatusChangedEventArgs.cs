/*
 * Event data that carries a TransitionStatus. Three ready-made static instances, one per status,
 * let raisers reuse them instead of allocating each time.
 */
namespace TORBELOR.Windows.Controls.TransitionControl
{
    using System;

    public class TransitionStatusChangedEventArgs : EventArgs
    {
        public TransitionStatusChangedEventArgs(TransitionStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// The private setter fixes the status at construction, so handlers cannot change the
        /// shared instances.
        /// </summary>
        public TransitionStatus Status { get; private set; }

        public static readonly TransitionStatusChangedEventArgs Started =
            new TransitionStatusChangedEventArgs(TransitionStatus.Started);

        public static readonly TransitionStatusChangedEventArgs Interrupted =
            new TransitionStatusChangedEventArgs(TransitionStatus.Interrupted);

        public static readonly TransitionStatusChangedEventArgs Completed =
            new TransitionStatusChangedEventArgs(TransitionStatus.Completed);
    }
}
