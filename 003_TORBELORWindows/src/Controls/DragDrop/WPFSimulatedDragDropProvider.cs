/*
 * Tracks elements that allow dragging by hooking their left-button press, gives each press a fresh
 * set of options, and resolves a root visual from the main window content, from the source's
 * window, or from the presentation source of a host when no WPF Application exists. When the
 * pointer has moved far enough and the drag query approves, it builds a transparent Grid holding
 * the drag cue and shows it through a DragDropAdorner in an adorner layer under the root. Pointer
 * moves and the button release on that grid, and moves on the root, feed the base drag loop. Drop
 * candidates come from hit testing the root at the current drag point and adding every ancestor of
 * each hit. Cancel and Reset hide and clear the preview, and inside a hosted element they also
 * forget the cached roots so they are found again on the next press.
 */
namespace TORBELOR.Windows.Controls.DragDrop
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    using TORBELOR.Windows.Controls.Common;

    /// <summary>
    /// Represents an object that handles the actual drag-and-drop logic by tracking elements that are marked as draggable.
    /// </summary>
    internal class WPFSimulatedDragDropProvider : SimulatedDragDropProvider
    {
        #region Fields

        /// <summary>
        /// Root of the presentation source that hosts the tracked element when no WPF Application
        /// exists, held weakly so this reference alone does not keep the host alive.
        /// </summary>
        private WeakReference hostRootVisual;

        /// <summary>
        /// Scratch list that AddHitTestToDropZones fills during one hit-test pass;
        /// GetElementsUnderMouse copies and clears it after each pass, so results never carry into
        /// the next query.
        /// </summary>
        private List<UIElement> dropTargetsHelper = new List<UIElement>(40);

        /// <summary>
        /// Starts as a weak reference to null, so the Adorner getter can read Target without a null
        /// check.
        /// </summary>
        private WeakReference adorner = new WeakReference(null);

        #endregion 
         
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WPFSimulatedDragDropProvider" /> class.
        /// </summary>
        public WPFSimulatedDragDropProvider()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the process is being cancelled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the process is being cancelled; otherwise, <c>false</c>.
        /// </value>
        internal bool IsCancelling
        {
            // True only while CancelDragging runs; CanStartDrag refuses a new drag during that
            // time, so a handler reacting to the cancel notification cannot start another drag.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the left mouse button is down.
        /// </summary>
        /// <value>
        /// <c>true</c> if the left mouse button is down; otherwise, <c>false</c>.
        /// </value>
        internal override bool IsMouseDown
        {
            get
            {
                // Reads the live button state as well as the stored flag, so a press counts even
                // if the flag was never set; false is reported only when both are false.
                return Mouse.LeftButton == MouseButtonState.Pressed || base.IsMouseDown;
            }

            set
            {
                // Only the stored flag changes; the getter still reports true while the button is
                // physically held.
                base.IsMouseDown = value;
            }
        }

        private DragDropAdorner Adorner
        {
            get
            {
                // Null both when no adorner was set and when the adorner has been collected.
                return this.adorner.Target as DragDropAdorner;
            }

            set
            {
                this.adorner = new WeakReference(value);
            }
        }

        private FrameworkElement HostRootVisual
        {
            get
            {
                // The reference is null until the first set and Target is null once the host has
                // been collected; both cases give null.
                if (this.hostRootVisual != null && this.hostRootVisual.IsAlive)
                {
                    return this.hostRootVisual.Target as FrameworkElement;
                }

                return null;
            }

            set
            {
                this.hostRootVisual = new WeakReference(value);
            } 
        }

        #endregion
         
        #region Public Methods and Operators 

        /// <summary>
        /// Sets the value of the specified attached property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public override void SetAllowDrag(DependencyObject obj, bool value)
        {
            base.SetAllowDrag(obj, value);

            // In design mode the attached value is still stored, but no press handler is hooked.
            if (RadControl.IsInDesignMode)
            {
                return;
            }

            UIElement uiel = obj as UIElement;
            if (value)
            {
                // Removing first keeps a repeated true from hooking the handler twice; an equal
                // delegate with the same target and method removes the earlier one.
                uiel.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.OnTrackedPartMouseLeftButtonDown));
                // Passing true for handledEventsToo lets presses that child controls already
                // marked handled still begin tracking.
                uiel.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.OnTrackedPartMouseLeftButtonDown), true);
            }
            else
            {
                uiel.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.OnTrackedPartMouseLeftButtonDown));
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary> 
        public override void Dispose()
        {
            // Unlike Reset, this keeps the grid reference and the adorner; it only hides the
            // preview and empties the grid.
            this.ClosePopup();
            if (this.CoverRectangle != null)
            {
                this.CoverRectangle.Children.Clear();
            } 
        }

        internal override void FindRootVisual()
        {
            // A cached root is kept only if it still equals the preferred candidate; otherwise it
            // is cleared and the block below finds a new one.
            base.FindRootVisual();

            if (this.RootVisual != null)
            {
                FrameworkElement root = null;
                // Candidate order: the main window content when no drag source is set, otherwise
                // the window that contains the source, then the host root.
                if (Options.Source == null)
                {
                    // CheckAccess limits reading MainWindow to the application's thread; on other
                    // threads this candidate is skipped.
                    if (Application.Current != null && Application.Current.CheckAccess() && Application.Current.MainWindow != null)
                    {
                        root = Application.Current.MainWindow.Content as FrameworkElement;
                    }
                }
                else
                {
                    // Window.GetWindow gives null when the source is not inside a Window, as in a
                    // hosted element, which leads to the host-root fallback.
                    root = Window.GetWindow(Options.Source);
                }

                if (root == null)
                {
                    root = this.HostRootVisual;
                }

                if (root == this.RootVisual)
                {
                    return;
                }

                this.RootVisual = null;
            }

            if (this.RootVisual == null)
            {
                if (Options.Source == null)
                {
                    if (Application.Current != null && Application.Current.CheckAccess() && Application.Current.MainWindow != null)
                    {
                        this.RootVisual = Application.Current.MainWindow.Content as FrameworkElement;
                    }
                }
                else
                {
                    this.RootVisual = Window.GetWindow(Options.Source);
                }

                if (this.RootVisual == null)
                {
                    this.RootVisual = this.HostRootVisual as FrameworkElement;
                }
            }
        }

        internal override bool CanStartDrag()
        {
            return !this.IsDragging && !this.IsCancelling;
        }

        internal override void TryStartDrag(IMouseEventArgs e)
        {
            base.TryStartDrag(e); 

            // check if the mouse position changed and if the changes were big enough
            if (Options.Source == null || this.ArePointsNear(e.GetPosition(Options.Source)))
            {
                return;
            }
           
            if (!this.IsDragging)
            {
                // Only an explicit true query result starts the drag; null or false leaves it idle
                // until a later move asks again.
                DragStatusInfo status = this.RaiseDragQuery();

                if (status.QueryResult.HasValue && status.QueryResult.Value)
                {
                    if (Mouse.Captured != null)
                    {
                        // When another element holds mouse capture, the capture is released and
                        // this move ends; IsDragging stays false, so the next move retries.
                        Mouse.Captured.ReleaseMouseCapture(); 
                        return;
                    }

                    if (!this.IsDragging)
                    {
                        this.StartDragging();
                        // The preview is positioned right after StartDragging so it does not first
                        // appear at the grid's origin.
                        this.PositionPopup();
                    }
                }
            }
        }

        internal override void StartDraggingInternal()
        {
            // Without a DragCue no preview grid is built and OpenPopup is not called.
            if (Options.DragCue != null)
            {
                if (this.RootVisual == null)
                {
                    // OpenPopup searches under RootVisual, so it must be resolved first.
                    this.FindRootVisual();
                }

                ContentControl preview = new ContentControl()
                {
                    Content = Options.DragCue, 
                };

                // Top-left alignment keeps the preview at its own size in the grid's corner
                // instead of stretching it over the grid.
                preview.HorizontalAlignment = HorizontalAlignment.Left;
                preview.VerticalAlignment = VerticalAlignment.Top;

                Grid grid = null;
                if (this.CoverRectangle == null)
                {
                    // The grid is built once per drag, since Reset nulls it; a transparent
                    // background, unlike a null one, makes the whole grid hit-testable so it
                    // receives moves and the button release.
                    grid = new Grid();
                    this.CoverRectangle = grid;
                    this.CoverRectangle.RenderTransform = new TranslateTransform();
                    this.CoverRectangle.Background = new SolidColorBrush(Colors.Transparent);
                    this.CoverRectangle.MouseMove += new MouseEventHandler(this.OnCoverRectangleMouseMove);
                    this.CoverRectangle.MouseLeftButtonUp += new MouseButtonEventHandler(this.OnCoverRectangleMouseLeftButtonUp);
                }

                // GetDragCueHost returns Children[0], so the first preview added to the grid is
                // the one it reports.
                this.CoverRectangle.Children.Add(preview);
                this.OpenPopup();
            }
        }

        internal override void Reset()
        {
            base.Reset();

            // A null Application.Current combined with an element host means WPF runs hosted;
            // clearing both roots and IsInitialized makes the next press resolve them again.
            if (Application.Current == null && Options != null && Options.Source != null)
            {
                if (RadControl.IsInElementHost(Options.Source))
                {
                    this.RootVisual = null;
                    this.HostRootVisual = null;
                    this.IsInitialized = false;
                }
            }

            this.ClosePopup();

            if (this.CoverRectangle != null)
            {
                this.CoverRectangle.Children.Clear();
                // Nulling the grid makes the next drag build a fresh one with its own handlers.
                this.CoverRectangle = null;
            }

            this.Adorner = null;
        }

        internal override void SetCursor()
        {
            // Mouse.OverrideCursor applies across the whole application whatever element is under
            // the pointer; ResetCursor sets it back to null so element cursors apply again.
            Mouse.OverrideCursor = Options.CurrentCursor;
        }

        internal override void ResetCursor()
        {
            Mouse.OverrideCursor = null;
        }

        internal override FrameworkElement GetDragCueHost()
        {
            // Null when no drag cue was shown or the grid was cleared.
            if (this.CoverRectangle == null || this.CoverRectangle.Children.Count == 0)
            {
                return null;
            }

            return this.CoverRectangle.Children[0] as FrameworkElement;
        } 

        /// <summary>
        /// Defines actions that should be taken when the event is raised.
        /// </summary>
        /// <param name="sender">Element on which the event was raised.</param>
        /// <param name="e">Event arguments.</param>
        internal override void OnTrackedPartMouseLeftButtonDownInternal(object sender, IMouseButtonEventArgs e)
        {
            // A press during a running drag cancels that drag before the new press is tracked.
            if (IsDragging)
            {
                this.CancelDragging();
            }

            FrameworkElement hitTestSource = sender as FrameworkElement;
            // Fresh default options per press, so nothing from an earlier drag carries over.
            this.Options = this.GetDefaultOptions();
            this.Options.Source = hitTestSource;

            this.UpdateMousePointInformation(e, hitTestSource);

            if (hitTestSource != null)
            {
                // The host root must be known before FindRootVisual, which uses it as its last
                // fallback.
                this.InitHostRoot(hitTestSource);
            }

            this.FindRootVisual();
        }

        /// <summary>
        /// Adds specific event handlers to the root element.
        /// </summary>
        /// <param name="root">The root element.</param>
        protected override void AddRootVisualHandlers(FrameworkElement root)
        {
            base.AddRootVisualHandlers(root);
            
            if (root != null)
            {
                // With handledEventsToo set, moves reach this handler even when child controls
                // mark them handled; it shares the handler used by the preview grid.
                root.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(this.OnCoverRectangleMouseMove), true);
            }
        }

        protected override List<UIElement> GetElementsUnderMouse()
        {
            // Combined result: hit elements and their ancestors, without duplicates.
            List<UIElement> ls = new List<UIElement>(100);

            if (this.Options.ParticipatingVisualRoots != null)
            {
                foreach (UIElement participatingRoot in this.Options.ParticipatingVisualRoots)
                {
                    // Each participating root is another visual tree (a popup), so the drag point
                    // reaches it through screen coordinates.
                    VisualTreeHelper.HitTest(
                        participatingRoot, 
                        null,
                        new HitTestResultCallback(delegate(HitTestResult el)
                        {
                            this.AddHitTestToDropZones(el);
                            // Continue makes the pass visit every visual at the point, not just
                            // the topmost.
                            return HitTestResultBehavior.Continue;
                        }),
                        new PointHitTestParameters(participatingRoot.PointFromScreen(this.RootVisual.PointToScreen(this.Options.CurrentDragPoint))));

                    ls.AddRange(this.dropTargetsHelper);
                    this.dropTargetsHelper.Clear(); 
                }
            }

            VisualTreeHelper.HitTest(
                this.RootVisual,
                null,
                new HitTestResultCallback(delegate(HitTestResult el)
                {
                    this.AddHitTestToDropZones(el);
                    return HitTestResultBehavior.Continue;
                }),
                new PointHitTestParameters(this.Options.CurrentDragPoint));

            // Each hit is added along with all its ancestors, so a drop target that contains the
            // hit element is found. Example: hits Button and then its parent Border give Button,
            // Border, then the Border's ancestors; the second hit adds nothing new.
            foreach (UIElement result in this.dropTargetsHelper)
            {
                if (!ls.Contains(result) && result != null)
                {
                    ls.Add(result);
                }

                foreach (UIElement ancestor in result.GetAncestors<UIElement>())
                {
                    if (!ls.Contains(ancestor) && ancestor != null)
                    {
                        ls.Add(ancestor);
                    }
                }
            }

            // Emptied so the next query starts from an empty scratch list.
            this.dropTargetsHelper.Clear();

            return ls;
        }

        /// <summary>
        /// Removes the specific event handlers from the root element.
        /// </summary>
        /// <param name="root">The root element.</param>
        protected override void RemoveRootVisualHandlers(FrameworkElement root)
        {
            base.RemoveRootVisualHandlers(root);
            
            if (root != null)
            {
                root.RemoveHandler(UIElement.MouseMoveEvent, new MouseEventHandler(this.OnCoverRectangleMouseMove));
            }
        }

        protected override void CancelDragging()
        {
            // Set before any notification and cleared in finally, so CanStartDrag stays false
            // throughout, even if a handler throws.
            this.IsCancelling = true;
            try
            {
                // IsDragging goes false first, so code reacting to the cancel sees the drag as
                // ended.
                this.IsDragging = false;

                this.NotifyPreviousApprovedDestination();

                this.ClosePopup();
                // DragCancel is raised once, then the status returns to None before Reset runs.
                this.Options.Status = DragStatus.DragCancel;
                this.RaiseDragInfo();
                this.Options.Status = DragStatus.None;

                this.Reset();
            }
            finally
            {
                this.IsCancelling = false;
            }
        }
        #endregion

        #region Methods
        private void OnTrackedPartMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the first click of a sequence starts tracking; the second press of a double
            // click is ignored.
            if (e.ClickCount == 1)
            {
                this.OnTrackedPartMouseLeftButtonDownInternal(sender, new TestableMouseButtonEventArgs(e));
            }
        }

        private void OnCoverRectangleMouseMove(object sender, MouseEventArgs e)
        {
            this.OnCoverRectangleMouseMoveInternal(new TestableMouseEventArgs(e));
        }

        private void OnCoverRectangleMouseLeftButtonUp(object sender, EventArgs e)
        {
            this.OnCoverRectangleMouseLeftButtonUpInternal();
        }

        private void OpenPopup()
        {
            // Only the first 15 panels returned by ChildrenOfType are considered; the first of
            // them that has an adorner layer hosts the preview.
            FrameworkElement rootElement = this.RootVisual
                .ChildrenOfType<Panel>()
                .Take(15)
                .Where(c => AdornerLayer.GetAdornerLayer(c) != null).FirstOrDefault();

            if (rootElement != null)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(rootElement);
                if (adornerLayer == null)
                {
                    rootElement = rootElement.GetFirstDescendantOfType<ContentPresenter>();

                    if (rootElement != null)
                    {
                        adornerLayer = AdornerLayer.GetAdornerLayer(rootElement);
                    }

                    if (adornerLayer == null)
                    {
                        throw new InvalidOperationException(Strings.DragDropMissingAdornerLayer);
                    }
                }

                // Any earlier adorner is removed from its own layer and disposed, so at most one
                // preview adorner exists.
                if (this.Adorner != null)
                {
                    AdornerLayer currentLayer = AdornerLayer.GetAdornerLayer(this.Adorner.AdornedElement);
                    if (currentLayer != null)
                    {
                        currentLayer.Remove(this.Adorner);
                    }

                    this.Adorner.Dispose();
                    this.Adorner = null;
                }
                
                if (this.Adorner == null)
                {
                    // The new adorner wraps the cover grid, so the preview renders above the
                    // root's content.
                    this.Adorner = new DragDropAdorner(rootElement, this.CoverRectangle);
                    adornerLayer.Add(this.Adorner);
                }                
            }

            // Runs even when no panel was found; StartDraggingInternal always creates the grid
            // before calling this.
            this.CoverRectangle.Visibility = System.Windows.Visibility.Visible;
        }

        private void ClosePopup()
        {
            if (this.CoverRectangle != null)
            {
                // Collapsing only hides the preview; the grid and adorner stay until Reset or the
                // next OpenPopup.
                this.CoverRectangle.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void AddHitTestToDropZones(HitTestResult hitTest)
        {
            var fel = hitTest.VisualHit as FrameworkElement;

            // Only FrameworkElements that are hit-test visible and visible are kept; other visuals
            // are skipped.
            if (fel != null && fel.IsHitTestVisible && fel.IsVisible)
            {
                dropTargetsHelper.Add(fel);
            }
        }

        private void InitHostRoot(DependencyObject target)
        {
            Visual visual = target as Visual;
            // Applies only when no WPF Application exists, where the presentation source's root
            // stands in for a window.
            if (visual != null && Application.Current == null)
            {
                if (RadControl.IsInElementHost(target))
                {
                    PresentationSource presentationSource = PresentationSource.FromVisual(visual);
                    this.HostRootVisual = presentationSource.RootVisual as FrameworkElement;
                }
            }
        }
        #endregion
    }
}
