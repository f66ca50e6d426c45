/*
 * A touch drag. The platform drag loop follows the mouse only, so a finger drag is driven by the
 * touch handlers instead: DragDropManager.DoDragDrop creates the operation, each DragSourceTapMove
 * hit-tests the root under the finger and raises DragEnter, DragOver and DragLeave on the element
 * there (when it allows drops) and GiveFeedback and QueryContinueDrag on the source, and
 * DragSourceTapUp raises Drop and ends the drag. Touch positions are relative to the drag source,
 * as the touchable elements report them.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.DragDrop
{
    internal class DragOperation
    {
        private readonly DependencyObject dragSource;
        private readonly object data;
        private readonly DragDropEffects allowedEffects;
        private readonly DragDropKeyStates keyStates;
        private readonly DragHelper dragHelper;
        private readonly UIElement root;

        /// <summary>
        /// The element under the finger that allows drops, and the effect its last DragOver gave.
        /// </summary>
        private DependencyObject currentTarget;

        private DragDropEffects effects;

        internal DragOperation(DependencyObject dragSource, object data, DragDropEffects allowedEffects, DragDropKeyStates keyStates, DragHelper dragHelper)
        {
            this.dragSource = dragSource;
            this.data = data;
            this.allowedEffects = allowedEffects;
            this.keyStates = keyStates;
            this.dragHelper = dragHelper;
            this.root = GetRootVisual(dragSource) as UIElement;
        }

        /// <summary>
        /// Gets the topmost visual ancestor of the element that still has an adorner layer above
        /// it (the content of its window or popup), so the drag visual can be shown over all of
        /// it; without any adorner layer, the root visual of the element.
        /// </summary>
        internal static DependencyObject GetRootVisual(DependencyObject element)
        {
            DependencyObject root = null;
            for (DependencyObject current = element; current is Visual; current = VisualTreeHelper.GetParent(current))
            {
                if (AdornerLayer.GetAdornerLayer((Visual)current) != null)
                {
                    root = current;
                }
            }

            return root ?? ApplicationHelper.GetRootVisual(element);
        }

        internal void DragSourceTapMove(Point position, UIElement element)
        {
            Point point = this.ToRoot(position, element);
            if (this.QueryContinueDrag(DragAction.Continue) == DragAction.Cancel)
            {
                this.Leave(point);
                DragDropManager.CompleteDrag(this.dragSource, this.data, DragDropEffects.None, this.dragHelper);
                return;
            }

            this.DragOver(point);

            GiveFeedbackEventArgs feedback = new GiveFeedbackEventArgs(this.effects, true) { RoutedEvent = DragDropManager.GiveFeedbackEvent };
            this.dragSource.RaiseEvent(feedback);
            if (this.dragHelper != null)
            {
                this.dragHelper.UpdateCursorAndEffects(this.effects, feedback.Cursor, feedback.UseDefaultCursors);
                this.dragHelper.Move(point.X, point.Y);
            }
        }

        /// <summary>
        /// Drops on the element under the finger when its last DragOver accepted an effect;
        /// otherwise the drag ends with None.
        /// </summary>
        internal void DragSourceTapUp(Point position, UIElement element)
        {
            Point point = this.ToRoot(position, element);
            DragDropEffects result = DragDropEffects.None;
            if (this.QueryContinueDrag(DragAction.Drop) == DragAction.Drop)
            {
                this.DragOver(point);
                if (this.currentTarget != null && this.effects != DragDropEffects.None)
                {
                    result = this.RaiseDragEvent(DragDropManager.DropEvent, this.currentTarget, point) & this.allowedEffects;
                    this.currentTarget = null;
                }
            }

            this.Leave(point);
            DragDropManager.CompleteDrag(this.dragSource, this.data, result, this.dragHelper);
        }

        private DragAction QueryContinueDrag(DragAction action)
        {
            QueryContinueDragEventArgs args = new QueryContinueDragEventArgs(action, false, this.keyStates) { RoutedEvent = DragDropManager.QueryContinueDragEvent };
            this.dragSource.RaiseEvent(args);
            return args.Action;
        }

        /// <summary>
        /// Raises DragLeave and DragEnter when the finger has moved to another drop target, then
        /// DragOver on the target under it.
        /// </summary>
        private void DragOver(Point point)
        {
            DependencyObject target = this.HitTest(point);
            if (target != this.currentTarget)
            {
                this.Leave(point);
                this.currentTarget = target;
                if (target != null)
                {
                    this.RaiseDragEvent(DragDropManager.DragEnterEvent, target, point);
                }
            }

            this.effects = target != null
                ? this.RaiseDragEvent(DragDropManager.DragOverEvent, target, point) & this.allowedEffects
                : DragDropEffects.None;
        }

        private void Leave(Point point)
        {
            if (this.currentTarget != null)
            {
                this.RaiseDragEvent(DragDropManager.DragLeaveEvent, this.currentTarget, point);
                this.currentTarget = null;
            }

            this.effects = DragDropEffects.None;
        }

        private DragDropEffects RaiseDragEvent(RoutedEvent routedEvent, DependencyObject target, Point point)
        {
            DragDropEffects initialEffects = routedEvent == DragDropManager.DropEvent ? this.effects : this.allowedEffects;
            DragEventArgs args = new DragEventArgs(routedEvent, target, this.data, this.allowedEffects, initialEffects, this.keyStates, relativeTo => this.FromRoot(point, relativeTo));
            target.RaiseEvent(args);
            return args.Effects;
        }

        /// <summary>
        /// The element under the point when it allows drops (AllowDrop is inherited), as the
        /// platform drag chooses its target.
        /// </summary>
        private DependencyObject HitTest(Point point)
        {
            DependencyObject hit = this.root != null ? this.root.InputHitTest(point) as DependencyObject : null;
            return hit != null && (bool)hit.GetValue(UIElement.AllowDropProperty) ? hit : null;
        }

        private Point ToRoot(Point position, UIElement element)
        {
            UIElement relativeTo = this.dragSource as UIElement ?? element;
            return this.root != null && relativeTo != null ? relativeTo.TranslatePoint(position, this.root) : position;
        }

        private Point FromRoot(Point point, IInputElement relativeTo)
        {
            UIElement element = relativeTo as UIElement;
            return this.root != null && element != null ? this.root.TranslatePoint(point, element) : point;
        }
    }
}
