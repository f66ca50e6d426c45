using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// An interface for forwarding layout update info externally.
    /// </summary>
    public interface INotifyLayoutChange
    {
        /// <summary>
        /// Occurs whenever the RenderInfo collection has became dirty.
        /// </summary>
        event EventHandler LayoutChangeStarted;

        /// <summary>
        /// Occurs after the RenderInfo is updated.
        /// </summary>
        event EventHandler LayoutChangeEnded;

        /// <summary>
        /// Indicates whether the RadGridView is currently going though layout update.
        /// </summary>
        bool IsLayoutChanging { get; }
    }
}
