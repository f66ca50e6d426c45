/*
 * Event data for a routed event that reports the drag cue's offset; handlers read DragCueOffset,
 * which only code in this assembly can set.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.DragDrop
{
    internal class DragCuePositionEventArgs : RadRoutedEventArgs
    {
        #region ctors

        internal DragCuePositionEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        #endregion

        #region Internal properties

        public Point DragCueOffset { get; internal set; }

        #endregion

        #region Protected methods

        /// <summary>
        /// Handlers must be EventHandler&lt;DragCuePositionEventArgs&gt;, or the cast throws.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((EventHandler<DragCuePositionEventArgs>)genericHandler)(genericTarget, this);
        }

        #endregion
    }
}
