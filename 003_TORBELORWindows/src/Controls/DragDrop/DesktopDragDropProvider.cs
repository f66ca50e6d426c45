/*
 * The native drag: the system's drag-and-drop loop, through DragDropManager as DragDropProvider
 * runs it, so a drag can leave the window. Its cue is not drawn in the window's adorner layer but
 * in an UndetectableWindow, a transparent topmost window that the system's drop targeting looks
 * through; it follows the cursor on each GiveFeedback and closes when the drag completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls.DragDrop.NativeWrappers;
using TORBELOR.Windows.DragDrop;
using GiveFeedbackEventArgs = TORBELOR.Windows.DragDrop.GiveFeedbackEventArgs;
using GiveFeedbackEventHandler = TORBELOR.Windows.DragDrop.GiveFeedbackEventHandler;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Runs a drag as a native drag with the cue in a window of its own.
    /// </summary>
    internal class DesktopDragDropProvider : DragDropProvider
    {
        private UndetectableWindow cueWindow;

        /// <summary>
        /// Where the source was grabbed, kept under the cursor.
        /// </summary>
        private Point grabPoint;

        private FrameworkElement dragSource;

        public override void SetAllowDrag(DependencyObject obj, bool value)
        {
            base.SetAllowDrag(obj, value);

            // Hooked after the base handler, so the drag is approved and its cue set by then; it
            // runs even where a DragQuery handler marked the drag handled.
            obj.RemoveHandler(DragDropManager.DragInitializeEvent, new DragInitializeEventHandler(this.OnDragInitializedInWindow));
            if (value)
            {
                obj.AddHandler(DragDropManager.DragInitializeEvent, new DragInitializeEventHandler(this.OnDragInitializedInWindow), true);
            }
        }

        public override void Dispose()
        {
            this.CloseCueWindow();
            base.Dispose();
        }

        private void OnDragInitializedInWindow(object sender, DragInitializeEventArgs e)
        {
            if (e.Cancel || e.DragVisual == null || this.Options.Source == null)
            {
                return;
            }

            this.CloseCueWindow();
            FrameworkElement cue = e.DragVisual as FrameworkElement ?? new ContentControl { Content = e.DragVisual };
            e.DragVisual = null;
            this.grabPoint = e.RelativeStartPoint;
            this.dragSource = this.Options.Source;
            this.cueWindow = new UndetectableWindow(this.dragSource) { FitToChildDimensions = true, Child = cue };
            this.dragSource.AddHandler(DragDropManager.GiveFeedbackEvent, new GiveFeedbackEventHandler(this.OnMoveCueWindow), true);
            DragDropManager.AddDragDropCompletedHandler(this.dragSource, this.OnCloseCueWindow);
        }

        private void OnMoveCueWindow(object sender, GiveFeedbackEventArgs e)
        {
            if (this.cueWindow == null)
            {
                return;
            }

            Point cursor = WindowPositionWrapper.GetCursorPosition();
            this.cueWindow.HorizontalOffset = cursor.X - this.grabPoint.X;
            this.cueWindow.VerticalOffset = cursor.Y - this.grabPoint.Y;
            this.cueWindow.IsOpen = true;
            this.cueWindow.UpdatePosition(false);
        }

        private void OnCloseCueWindow(object sender, DragDropCompletedEventArgs e)
        {
            this.CloseCueWindow();
        }

        private void CloseCueWindow()
        {
            if (this.dragSource != null)
            {
                this.dragSource.RemoveHandler(DragDropManager.GiveFeedbackEvent, new GiveFeedbackEventHandler(this.OnMoveCueWindow));
                DragDropManager.RemoveDragDropCompletedHandler(this.dragSource, this.OnCloseCueWindow);
                this.dragSource = null;
            }

            if (this.cueWindow != null)
            {
                if (!this.cueWindow.Disposed)
                {
                    this.cueWindow.Dispose();
                }

                this.cueWindow = null;
            }
        }
    }
}
