/*
 * An object whose change notifications can be held back and released.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Supports suspending and resuming change notifications.
    /// </summary>
    public interface ISuspendNotifications
    {
        /// <summary>
        /// Gets a value indicating whether notifications are suspended.
        /// </summary>
        bool NotificationsSuspended { get; }

        /// <summary>
        /// Suspends the notifications.
        /// </summary>
        void SuspendNotifications();

        /// <summary>
        /// Resumes the notifications.
        /// </summary>
        void ResumeNotifications();
    }
}
