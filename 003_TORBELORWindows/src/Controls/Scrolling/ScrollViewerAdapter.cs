/*
 * Presents a WPF ScrollViewer as an IScrollViewerAdapter, the form in which the older drag-and-drop
 * service scrolls the viewers under the pointer during a drag.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Scrolling
{
    /// <summary>
    /// An <see cref="IScrollViewerAdapter"/> over a <see cref="ScrollViewer"/>.
    /// </summary>
    internal class ScrollViewerAdapter : IScrollViewerAdapter
    {
        private readonly ScrollViewer viewer;
        private EventHandler scrollChanged;

        public ScrollViewerAdapter(ScrollViewer viewer)
        {
            this.viewer = viewer;
        }

        /// <summary>
        /// The viewer's own event is subscribed only while this one has handlers, so an adapter
        /// that nobody listens to is not kept alive by the viewer.
        /// </summary>
        public event EventHandler ScrollChanged
        {
            add
            {
                if (this.scrollChanged == null)
                {
                    this.viewer.ScrollChanged += this.OnViewerScrollChanged;
                }

                this.scrollChanged += value;
            }

            remove
            {
                this.scrollChanged -= value;
                if (this.scrollChanged == null)
                {
                    this.viewer.ScrollChanged -= this.OnViewerScrollChanged;
                }
            }
        }

        public double ActualHeight
        {
            get { return this.viewer.ActualHeight; }
        }

        public double ActualWidth
        {
            get { return this.viewer.ActualWidth; }
        }

        public double VerticalOffset
        {
            get { return this.viewer.VerticalOffset; }
        }

        public double HorizontalOffset
        {
            get { return this.viewer.HorizontalOffset; }
        }

        public UIElement OriginalUIElement
        {
            get { return this.viewer; }
        }

        public double ScrollableHeight
        {
            get { return this.viewer.ScrollableHeight; }
        }

        public double ScrollableWidth
        {
            get { return this.viewer.ScrollableWidth; }
        }

        public void ScrollToVerticalOffset(double offset)
        {
            this.viewer.ScrollToVerticalOffset(offset);
        }

        public void ScrollToHorizontalOffset(double offset)
        {
            this.viewer.ScrollToHorizontalOffset(offset);
        }

        public void LineDown()
        {
            this.viewer.LineDown();
        }

        public void LineUp()
        {
            this.viewer.LineUp();
        }

        private void OnViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this.scrollChanged(this, EventArgs.Empty);
        }
    }
}
