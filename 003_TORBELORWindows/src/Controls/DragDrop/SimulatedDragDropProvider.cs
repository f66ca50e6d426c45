/*
 * The drag loop of a drag that WPF input alone drives, with no system drag. A press on a drag
 * source records where it was grabbed (the derived provider hooks the presses and finds the root
 * the drag runs in); the root's handlers, hooked while it is the root, feed the pointer moves and
 * the button release. Once the pointer has moved far enough, the source's DragQuery decides whether
 * the drag starts. While it runs, every move places the cue and the arrow from the start point,
 * scrolls the viewers under the pointer, and asks the topmost drop target under it (an element
 * with RadDragAndDropManager.AllowDrop set) through DropQuery and then the source through
 * DragQuery (Status DropSourceQuery); both true make the drop possible, told by DropInfo and
 * DragInfo. Releasing the button over a possible drop completes it (DragComplete to the source,
 * DropComplete to the destination); anywhere else it cancels the drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Controls.Common;
using TORBELOR.Windows.Controls.Scrolling;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// The base of the providers that run a drag themselves from the mouse events of the root.
    /// </summary>
    internal abstract class SimulatedDragDropProvider : DragDropProviderBase
    {
        private WeakReference rootVisual = new WeakReference(null);

        /// <summary>
        /// Where the source was grabbed, relative to the source.
        /// </summary>
        private Point relativeClickPoint;

        private ContentControl arrowCue;

        /// <summary>
        /// Gets or sets the transparent panel over the root that holds the drag cue (its first
        /// child) and the arrow, and takes the pointer moves and the release while dragging.
        /// </summary>
        internal Panel CoverRectangle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the handlers are hooked on the root.
        /// </summary>
        internal bool IsInitialized { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the button went down on a drag source and has
        /// not come up yet.
        /// </summary>
        internal virtual bool IsMouseDown { get; set; }

        /// <summary>
        /// Gets or sets the root the drag runs in, held weakly; setting it moves the handlers
        /// from the old root to the new one.
        /// </summary>
        internal FrameworkElement RootVisual
        {
            get
            {
                return this.rootVisual.Target as FrameworkElement;
            }

            set
            {
                FrameworkElement oldRoot = this.RootVisual;
                if (oldRoot == value)
                {
                    return;
                }

                if (oldRoot != null && this.IsInitialized)
                {
                    this.RemoveRootVisualHandlers(oldRoot);
                }

                this.rootVisual = new WeakReference(value);
                this.IsInitialized = false;
                if (value != null)
                {
                    this.AddRootVisualHandlers(value);
                    this.IsInitialized = true;
                }
            }
        }

        /// <summary>
        /// The press handlers are the derived provider's; here there is nothing to keep.
        /// </summary>
        public override void SetAllowDrag(DependencyObject obj, bool value)
        {
        }

        /// <summary>
        /// Drop targets are found by hit testing and their AllowDrop value, so none is registered.
        /// </summary>
        public override void SetAllowDrop(DependencyObject obj, bool value)
        {
        }

        public override void StartDrag(FrameworkElement dragSource, object payload, object dragCue)
        {
            if (!this.CanStartDrag())
            {
                return;
            }

            this.Options = this.GetDefaultOptions();
            this.Options.Source = dragSource;
            this.Options.Payload = payload;
            this.Options.DragCue = dragCue;
            this.relativeClickPoint = Mouse.GetPosition(dragSource);
            this.IsMouseDown = true;
            this.FindRootVisual();
            this.Options.CurrentDragPoint = Mouse.GetPosition(this.RootVisual);
            this.StartDragging();
            this.PositionPopup();
        }

        public override void CancelDrag()
        {
            if (this.IsDragging)
            {
                this.CancelDragging();
            }
            else
            {
                this.Reset();
            }
        }

        internal virtual void FindRootVisual()
        {
        }

        internal abstract bool CanStartDrag();

        internal abstract void StartDraggingInternal();

        internal abstract FrameworkElement GetDragCueHost();

        internal abstract void OnTrackedPartMouseLeftButtonDownInternal(object sender, IMouseButtonEventArgs e);

        /// <summary>
        /// Called on a move with the button down before the drag runs: the point is taken and the
        /// source is about to be asked.
        /// </summary>
        internal virtual void TryStartDrag(IMouseEventArgs e)
        {
            this.Options.CurrentDragPoint = e.GetPosition(this.RootVisual);
            this.Options.Status = DragStatus.DragQuery;
        }

        internal bool ArePointsNear(Point relativePoint)
        {
            return this.ArePointsNear(relativePoint, this.relativeClickPoint);
        }

        /// <summary>
        /// Remembers where the source was grabbed; the button is down from now on.
        /// </summary>
        internal void UpdateMousePointInformation(IMouseEventArgs e, FrameworkElement source)
        {
            this.relativeClickPoint = source != null ? e.GetPosition(source) : new Point();
            this.IsMouseDown = true;
        }

        internal void StartDragging()
        {
            this.IsDragging = true;
            if (this.RootVisual != null && this.Options.Source != null && this.RootVisual.IsAncestorOf(this.Options.Source))
            {
                this.Options.MouseClickPoint = this.Options.Source.TranslatePoint(this.relativeClickPoint, this.RootVisual);
            }

            this.Options.Status = DragStatus.DragInProgress;
            this.RaiseDragInfo();
            this.StartDraggingInternal();
            this.SetCursor();
        }

        /// <summary>
        /// Moves the cover panel so that the cue's grab point (its centre where the grab point
        /// lies outside the cue) is under the pointer, and lays the arrow from the start point.
        /// </summary>
        internal void PositionPopup()
        {
            TranslateTransform offset = this.CoverRectangle != null ? this.CoverRectangle.RenderTransform as TranslateTransform : null;
            if (offset == null || this.RootVisual == null)
            {
                return;
            }

            Adorner adorner = VisualTreeHelper.GetParent(this.CoverRectangle) as Adorner;
            UIElement frame = adorner != null ? adorner.AdornedElement : this.RootVisual;
            Point pointer = this.RootVisual.TranslatePoint(this.Options.CurrentDragPoint, frame);
            Point grab = this.GetRelativeDragCuePosition(this.relativeClickPoint, this.relativeClickPoint, this.GetDragCueHost());
            offset.X = pointer.X - grab.X;
            offset.Y = pointer.Y - grab.Y;

            Point start = this.RootVisual.TranslatePoint(this.Options.MouseClickPoint, frame);
            this.PositionArrow(new Point(start.X - offset.X, start.Y - offset.Y), pointer.X - start.X, pointer.Y - start.Y);
        }

        internal void OnCoverRectangleMouseMoveInternal(IMouseEventArgs e)
        {
            if (!this.IsDragging)
            {
                if (this.IsMouseDown && this.Options.Source != null && this.CanStartDrag())
                {
                    this.TryStartDrag(e);
                }

                return;
            }

            // A move on the cover panel bubbles to the root's handler too; it is taken once.
            Point point = e.GetPosition(this.RootVisual);
            if (point == this.Options.CurrentDragPoint)
            {
                return;
            }

            this.Options.CurrentDragPoint = point;
            this.PositionPopup();

            List<UIElement> elements = this.GetElementsUnderMouse();
            this.ScrollViewersUnderMouse(elements);

            FrameworkElement destination = elements.OfType<FrameworkElement>().FirstOrDefault(RadDragAndDropManager.GetAllowDrop);
            if (destination == null)
            {
                // Leaving a target tells it (and the source) that the drop is no longer possible.
                if (this.Options.Destination != null)
                {
                    this.Options.Destination = null;
                    this.OnDropImpossible();
                }
            }
            else
            {
                this.QueryDestination(destination, e.GetPosition(destination));
            }

            this.SetCursor();
        }

        internal void OnCoverRectangleMouseLeftButtonUpInternal()
        {
            this.IsMouseDown = false;
            if (!this.IsDragging)
            {
                // A press that never became a drag leaves no source for a later press elsewhere.
                this.Options.Source = null;
                return;
            }

            if (this.Options.Destination != null && this.Options.Status == DragStatus.DropPossible)
            {
                this.IsDragging = false;
                this.Options.Status = DragStatus.DragComplete;
                this.RaiseDragInfo();
                this.Options.Status = DragStatus.DropComplete;
                this.RaiseDropInfo();
                this.Reset();
            }
            else
            {
                this.CancelDragging();
            }
        }

        internal override void Reset()
        {
            base.Reset();
            this.IsMouseDown = false;
            if (this.ScrollViewerScrollTimer != null)
            {
                this.ScrollViewerScrollTimer.Stop();
            }

            VisualCueHelper.RemovePreviousArrowCue();
            this.arrowCue = null;
        }

        protected abstract List<UIElement> GetElementsUnderMouse();

        protected abstract void CancelDragging();

        /// <summary>
        /// Hooks the release of the button on the root, even where an element inside handled it.
        /// </summary>
        protected virtual void AddRootVisualHandlers(FrameworkElement root)
        {
            if (root != null)
            {
                root.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnRootMouseLeftButtonUp), true);
            }
        }

        protected virtual void RemoveRootVisualHandlers(FrameworkElement root)
        {
            if (root != null)
            {
                root.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnRootMouseLeftButtonUp));
            }
        }

        /// <summary>
        /// Scrolls the viewer when the point is within its edge band.
        /// </summary>
        protected override void AdjustScrollViewer(IScrollViewerAdapter viewer, Point currentPoint)
        {
            FrameworkElement root = this.RootVisual;
            if (root != null && root.IsAncestorOf(viewer.OriginalUIElement))
            {
                this.AdjustScrollViewer(viewer, viewer.OriginalUIElement.TranslatePoint(new Point(), root), currentPoint);
            }
        }

        /// <summary>
        /// Asks the target under the pointer, then the source, and tells both the answer.
        /// </summary>
        private void QueryDestination(FrameworkElement destination, Point relativePoint)
        {
            this.Options.Destination = destination;
            this.Options.RelativeDragPoint = relativePoint;
            this.Options.Status = DragStatus.DropDestinationQuery;
            bool? destinationResult = this.RaiseDropQuery().QueryResult;
            bool? sourceResult = null;
            if (destinationResult == true)
            {
                this.Options.Status = DragStatus.DropSourceQuery;
                sourceResult = this.RaiseDragQuery().QueryResult;
            }

            if (destinationResult == true && sourceResult == true)
            {
                this.Options.Status = DragStatus.DropPossible;
                this.RaiseDropInfo();
                this.RaiseDragInfo();
                this.OnDropPossible();
            }
            else
            {
                this.Options.Status = DragStatus.DropImpossible;
                this.OnDropImpossible();
            }
        }

        /// <summary>
        /// With AutoBringIntoView the viewers under the pointer scroll, on the timer, for as long
        /// as the pointer rests near this point.
        /// </summary>
        private void ScrollViewersUnderMouse(List<UIElement> elements)
        {
            if (!this.AutoBringIntoView)
            {
                return;
            }

            this.ScrollViewersToAdjust = elements.OfType<ScrollViewer>().Select(viewer => (IScrollViewerAdapter)new ScrollViewerAdapter(viewer)).ToList();
            this.PreviousScrollAdjustPosition = this.Options.CurrentDragPoint;
            if (this.ScrollViewersToAdjust.Count > 0)
            {
                this.ScrollViewerScrollTimer.Start();
            }
        }

        /// <summary>
        /// Shows the arrow, in the cover panel, from the start point once the pointer is farther
        /// than ArrowVisibilityMinimumThreshold from it; handlers of DragArrowAdjusting may change
        /// its transforms.
        /// </summary>
        private void PositionArrow(Point start, double x, double y)
        {
            double length = Math.Sqrt(x * x + y * y);
            if (length < this.ArrowVisibilityMinimumThreshold)
            {
                VisualCueHelper.RemovePreviousArrowCue();
                this.arrowCue = null;
                return;
            }

            if (this.arrowCue == null)
            {
                this.arrowCue = VisualCueHelper.GenerateArrowCue();
                this.CoverRectangle.Children.Add(this.arrowCue);
            }

            // The arrow turns about its left middle (RenderTransformOrigin), which the translation
            // puts on the start point.
            TransformGroup transforms = (TransformGroup)this.arrowCue.RenderTransform;
            this.arrowCue.Width = length;
            ((RotateTransform)transforms.Children[1]).Angle = Math.Atan2(y, x) * 180 / Math.PI;
            TranslateTransform translation = (TranslateTransform)transforms.Children[2];
            translation.X = start.X;
            translation.Y = start.Y - this.arrowCue.Height / 2;
            this.RaiseDragArrowAdjusting(transforms);
        }

        private void OnRootMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.OnCoverRectangleMouseLeftButtonUpInternal();
        }
    }
}
