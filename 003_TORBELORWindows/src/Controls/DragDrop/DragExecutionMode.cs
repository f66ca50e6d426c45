/*
 * Which provider RadDragAndDropManager has DragDropProviderBase.Create make.
 */
namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// The ways the older drag-and-drop service can run a drag.
    /// </summary>
    public enum DragExecutionMode
    {
        /// <summary>
        /// Its own providers: the simulated drag in the adorner layer, or the native drag when
        /// RadDragAndDropManager.EnableNativeDrag is set and allowed.
        /// </summary>
        Legacy,

        /// <summary>
        /// On top of DragDropManager, the newer drag-and-drop service.
        /// </summary>
        Silverlight,
    }
}
