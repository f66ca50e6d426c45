using System.Collections;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines a contract for multiple selection functionality.
    /// </summary>
    public interface IMultiSelector : ISelector
    {
        /// <summary>
        /// Gets currently selected items.
        /// </summary>
        IList SelectedItems { get; }
    }
}
