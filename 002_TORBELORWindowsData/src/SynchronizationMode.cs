/*
 * How a data control's descriptors follow those of its source view. TwoWay, the default, copies
 * changes both ways; OneWay copies the control's changes to the source only; None copies nothing.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes how descriptor collections are kept in step.
    /// </summary>
    public enum SynchronizationMode
    {
        /// <summary>
        /// Changes on either side are copied to the other.
        /// </summary>
        TwoWay,

        /// <summary>
        /// Changes of the control are copied to the source only.
        /// </summary>
        OneWay,

        /// <summary>
        /// Nothing is copied.
        /// </summary>
        None
    }
}
