/*
 * How an UndetectableWindow that shows a drag cue behaves while it is shown.
 */
namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// The display behaviours of a drag cue window.
    /// </summary>
    public enum VisualCueBehavior
    {
        /// <summary>
        /// The window stays where it was put and is never activated: activation goes back to its
        /// owner.
        /// </summary>
        KeepCurrentPosition,
    }
}
