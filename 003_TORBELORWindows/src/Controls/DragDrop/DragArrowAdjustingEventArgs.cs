/*
 * Event data of the DragArrowAdjusting event: the transforms (scale, rotate, translate) that place
 * the drag arrow from the start of the drag to the pointer, which handlers may change.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Provides the transforms of the drag arrow about to be shown.
    /// </summary>
    public class DragArrowAdjustingEventArgs : RadRoutedEventArgs
    {
        public DragArrowAdjustingEventArgs(RoutedEvent routedEvent, TransformGroup arrowTransformation)
            : base(routedEvent)
        {
            this.ArrowTransformation = arrowTransformation;
        }

        /// <summary>
        /// Gets the arrow's transforms: a ScaleTransform, a RotateTransform and a TranslateTransform.
        /// </summary>
        public TransformGroup ArrowTransformation { get; private set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((EventHandler<DragArrowAdjustingEventArgs>)genericHandler)(genericTarget, this);
        }
    }
}
