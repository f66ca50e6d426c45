/*
 * A row container of a data control.
 */
namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a row of a data control.
    /// </summary>
    public interface IRowItem
    {
        /// <summary>
        /// Gets or sets the data context of the row.
        /// </summary>
        object DataContext { get; set; }
    }
}
