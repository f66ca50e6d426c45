/*
 * Hosts a supplied panel in the adorner layer over a dragged element so the drag visuals draw on
 * top of it. The panel is the adorner's only visual child and is exposed to WPF through the
 * VisualCollection overrides. It is arranged at the adorner's desired size, and Dispose detaches
 * it by clearing the collection.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Semantic base implementation to adorn the source draggable element during an
    /// inter-<see cref="DataTransferControl"/> drag.
    /// </summary>
    internal class DragDropAdorner : Adorner, IDisposable
    {
        VisualCollection visualChildren;
        System.Windows.Controls.Panel dragPanel;

        public DragDropAdorner(UIElement adornedElement, System.Windows.Controls.Panel dragPanel)
            : base(adornedElement)
        {
            // The collection is created with this adorner as its parent, so adding the panel makes
            // it a visual child; without that step the panel would never render.
            visualChildren = new VisualCollection(this);
            this.dragPanel = dragPanel;
            visualChildren.Add(dragPanel);
        }

        /// <summary>
        /// Count of visual children in the adorner layer (should always be one).
        /// </summary>
        protected override int VisualChildrenCount 
        { 
            get { return visualChildren.Count; } 
        }

        public void Dispose()
        {
            // Clearing removes the panel as a visual child of this adorner, which leaves it free
            // to be added to another visual parent.
            this.visualChildren.Clear();
        }

        /// <summary>
        /// Override to provide access to the visual children collection.
        /// </summary>
        /// <param name="index">Subscript of the target adorner element.</param>
        /// <returns>Reference to the single provided adorner visual child.</returns>
        protected override Visual GetVisualChild(int index)
        {
            // Indexes straight into the collection; with a single child only index 0 is valid, and
            // the collection throws for any other index.
            return visualChildren[index];
        }

        /// <summary>
        /// Override to arrange the single adorner visual child to be equal to the size of the
        /// provided arrange size.
        /// </summary>
        /// <param name="finalSize">Final arrangement size provided by the adorner layout
        /// system.</param>
        /// <returns>Adorner visual child arrangement result.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Uses DesiredSize rather than finalSize, so the panel follows the last measure pass;
            // for example, a desired size of 120 by 40 gives Rect(0, 0, 120, 40) even when the
            // layer offers more room.
            double width = this.DesiredSize.Width;
            double height = this.DesiredSize.Height;
            this.dragPanel.Arrange(new Rect(0, 0, width, height));

            return finalSize;
        }
    }
}
