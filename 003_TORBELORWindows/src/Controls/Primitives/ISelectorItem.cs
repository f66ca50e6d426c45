using System.Windows;
namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Represents an abstraction for a ui element which is a selector item.
    /// </summary>
    public interface ISelectorItem
    {
        /// <summary>
        /// Gets or sets a value indicating whether a selectorItem is currently selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the current selection helper.
        /// </summary>
        SelectionHelper SelectionHelper { get; set; }
    }
}
