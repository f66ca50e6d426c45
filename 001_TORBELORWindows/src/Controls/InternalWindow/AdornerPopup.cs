/*
 * Shows a panel in the adorner layer of the window that hosts an element, so its content is drawn
 * over that window. Open finds the host window, adopting it as owner and reporting it through the
 * callback the first time, and builds the adorner once the window is loaded; if no host window is
 * found yet, it waits on the application's main window and retries there. Later calls to Open only
 * make the existing panel visible again. The nested adorner hosts the panel as its only visual
 * child and lays it out at its own desired size.
 */
namespace TORBELOR.Windows.Controls.InternalWindow
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    internal class AdornerPopup
    {
        private readonly Action<FrameworkElement> updateManagerCallback;
        private FrameworkElement owner;
        private Window ownerWindow;

        public AdornerPopup(FrameworkElement owner, Action<FrameworkElement> updateManagerCallback)
        {
            this.owner = owner;
            this.updateManagerCallback = updateManagerCallback;
            // The panel exists from construction, so callers can fill Content before Open has
            // created the adorner.
            this.Content = new Canvas();
        }

        public Panel Content { get; private set; }

        public Adorner Adorner { get; private set; }

        public void Open()
        {
            if (this.Adorner == null)
            {
                // Once the owner element has a Window as its root, the adorner is built now if
                // that window is loaded, otherwise on its Loaded event.
                if (ApplicationHelper.GetRootVisual(this.owner) is Window rootVisual)
                {
                    UpdateOwnerWindow(rootVisual);

                    if (!rootVisual.IsLoaded)
                    {
                        rootVisual.Loaded += this.OnRootVisualLoaded;
                    }
                    else
                    {
                        InitializeAdorner();
                    }
                }
                else
                {
                    // No host window yet: a loaded main window is watched through Activated, an
                    // unloaded one through Loaded, and either handler retries the lookup.
                    if (Application.Current.MainWindow.IsLoaded)
                    {
                        Application.Current.MainWindow.Activated += this.OnMainWindowActivated;
                    }
                    else
                    {
                        Application.Current.MainWindow.Loaded += this.OnMainWindowLoaded;
                    }
                }
            }
            else
            {
                // The adorner is built only once; later opens just make the existing panel
                // visible.
                this.Content.Visibility = Visibility.Visible;
            }
        }

        private void UpdateOwnerWindow(Window rootVisual)
        {
            // Only the first window found is adopted; it replaces the original owner element and
            // is reported once through updateManagerCallback.
            if (this.ownerWindow == null)
            {
                this.owner = rootVisual;
                this.ownerWindow = rootVisual;
                this.updateManagerCallback(rootVisual);
            }
        }

        private void OnRootVisualLoaded(object sender, RoutedEventArgs e)
        {
            // ownerWindow is the same window that Open subscribed to, so this removes that
            // subscription.
            this.ownerWindow.Loaded -= this.OnRootVisualLoaded;
            this.InitializeAdorner();
        }

        private void OnMainWindowActivated(object sender, EventArgs e)
        {
            if (ApplicationHelper.GetRootVisual(this.owner) is Window rootVisual)
            {
                UpdateOwnerWindow(rootVisual);
                this.InitializeAdorner();
                // The handler is removed only after a Window is found, so until then every
                // activation tries the lookup again.
                Application.Current.MainWindow.Activated -= this.OnMainWindowActivated;
            }
        }

        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (ApplicationHelper.GetRootVisual(this.owner) is Window rootVisual)
            {
                UpdateOwnerWindow(rootVisual);
                this.InitializeAdorner();
                Application.Current.MainWindow.Loaded -= this.OnMainWindowLoaded;
            }
        }

        private void InitializeAdorner()
        {
            // The adorner is built only once, however many pending handlers reach this point.
            if (this.Adorner != null)
            {
                return;
            }

            // Adorns the window's content when it is a UIElement, otherwise the window itself.
            UIElement adornedElement = this.ownerWindow.Content as UIElement ?? this.ownerWindow;
            var adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);

            if (adornerLayer == null)
            {
                // When no adorner layer is found above the element, the first AdornerLayer that
                // ChildrenOfType returns for the window is used, and that layer is adorned itself.
                adornedElement = adornerLayer = this.ownerWindow.ChildrenOfType<AdornerLayer>().FirstOrDefault();

                if (adornerLayer == null)
                {
                    throw new InvalidOperationException(@"RadWindow cannot be opened with a Window which doesn't contain an AdornerLayer.");
                }
            }

            this.Adorner = new WindowPopupAdorner(adornedElement, this.Content);
            adornerLayer.Add(this.Adorner);
            this.AttachEvents();
        }

        private void AttachEvents()
        {
            // Any change in the window's size invalidates the panel's arrangement so it is laid
            // out again.
            this.ownerWindow.SizeChanged += (s, e) => this.Content.InvalidateArrange();
        }

        private class WindowPopupAdorner : Adorner
        {
            private readonly VisualCollection visualChildren;
            private Panel contentPanel;

            public WindowPopupAdorner(UIElement adornedElement, Panel contentPanel) 
                : base(adornedElement)
            {
                // The panel is added as this adorner's visual child; VisualChildrenCount and
                // GetVisualChild expose it so the panel is rendered and hit-tested.
                this.visualChildren = new VisualCollection(this);
                this.contentPanel = contentPanel;
                this.visualChildren.Add(contentPanel);
            }

            protected override int VisualChildrenCount
            {
                get
                {
                    return this.visualChildren.Count;
                }
            }

            protected override Visual GetVisualChild(int index)
            {
                return this.visualChildren[index];
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                double desiredWidth = this.DesiredSize.Width;
                double desiredHeight = this.DesiredSize.Height;

                // The panel is placed at the adorner's origin and sized to the adorner's
                // DesiredSize rather than finalSize, while finalSize is still returned as the
                // adorner's own size.
                this.contentPanel.Arrange(new Rect(0d, 0d, desiredWidth, desiredHeight));

                return finalSize;
            }
        }
    }
}
