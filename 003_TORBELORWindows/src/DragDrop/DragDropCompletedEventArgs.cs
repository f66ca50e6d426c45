/*
 * Event data raised when a drag-and-drop finishes: the effect the drop ended with, which only this
 * assembly can set, and the dragged data, which any handler may read or replace.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.DragDrop
{
    public sealed class DragDropCompletedEventArgs : RadRoutedEventArgs
    {
        #region ctors

        internal DragDropCompletedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        #endregion

        #region fields

        private object draggedData;

        #endregion

        #region public properties

        public DragDropEffects Effects { get; internal set; }

        public object Data
        {
            get { return draggedData;  }
            set { draggedData = value; }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Handlers must be DragDropCompletedEventHandler, or the cast throws.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((DragDropCompletedEventHandler)genericHandler)(genericTarget, this);
        }

        #endregion
    }
}
