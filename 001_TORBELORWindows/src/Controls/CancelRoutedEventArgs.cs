namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Event data for a routed event that its handlers can cancel.
    /// </summary>
    public class CancelRoutedEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the action that raised the event is canceled.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
