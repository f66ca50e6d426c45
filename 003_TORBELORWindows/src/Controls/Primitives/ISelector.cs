using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines a contract for single selection functionality.
    /// </summary>
    public interface ISelector
    {
        /// <summary>
        /// Gets selected item path.
        /// </summary>
        int SelectedIndex { get; }

        /// <summary>
        /// Gets selected item path.
        /// </summary>
        object SelectedItem { get; }

        /// <summary>
        /// Gets SelectedValue path.
        /// </summary>
        object SelectedValue { get; }

        /// <summary>
        /// Indicates that the selection has changed.
        /// </summary>
        event SelectionChangedEventHandler SelectionChanged;
    }
}
