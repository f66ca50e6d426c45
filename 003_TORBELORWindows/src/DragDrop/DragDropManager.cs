/*
 * Drag and drop between any elements through the layer's own routed events. An element whose
 * AllowDrag (or AllowCapturedDrag) is set gets a DragInitializer, which raises DragInitialize once
 * the pointer has moved far enough and then calls DoDragDrop. A mouse drag runs the platform's
 * System.Windows.DragDrop loop: class handlers turn each platform DragEnter, DragOver, DragLeave,
 * Drop, GiveFeedback and QueryContinueDrag into this layer's event, raised from the same original
 * source, and copy the handlers' answers back. A touch drag has no platform loop, so DoDragDrop
 * starts a DragOperation that the touch handlers move and end. Either way the drag visual follows
 * the pointer in the adorner layer and DragDropCompleted is raised on the source at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.DragDrop.NativeWrappers;

namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// Provides the drag and drop events, the attached properties that allow dragging, and the
    /// method that starts a drag.
    /// </summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent = EventManager.RegisterRoutedEvent("DragInitialize", RoutingStrategy.Bubble, typeof(DragInitializeEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent GiveFeedbackEvent = EventManager.RegisterRoutedEvent("GiveFeedback", RoutingStrategy.Bubble, typeof(GiveFeedbackEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent PreviewGiveFeedbackEvent = EventManager.RegisterRoutedEvent("PreviewGiveFeedback", RoutingStrategy.Tunnel, typeof(GiveFeedbackEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent QueryContinueDragEvent = EventManager.RegisterRoutedEvent("QueryContinueDrag", RoutingStrategy.Bubble, typeof(QueryContinueDragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent PreviewQueryContinueDragEvent = EventManager.RegisterRoutedEvent("PreviewQueryContinueDrag", RoutingStrategy.Tunnel, typeof(QueryContinueDragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragEnterEvent = EventManager.RegisterRoutedEvent("DragEnter", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragOverEvent = EventManager.RegisterRoutedEvent("DragOver", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragLeaveEvent = EventManager.RegisterRoutedEvent("DragLeave", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DropEvent = EventManager.RegisterRoutedEvent("Drop", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragDropCompletedEvent = EventManager.RegisterRoutedEvent("DragDropCompleted", RoutingStrategy.Bubble, typeof(DragDropCompletedEventHandler), typeof(DragDropManager));

        /// <summary>
        /// Raised on the dragged element once the drag visual is laid out, so handlers can move
        /// the cue.
        /// </summary>
        internal static readonly RoutedEvent DragCuePositionEvent = EventManager.RegisterRoutedEvent("DragCuePosition", RoutingStrategy.Bubble, typeof(EventHandler<DragCuePositionEventArgs>), typeof(DragDropManager));

        public static readonly DependencyProperty AllowDragProperty = DependencyProperty.RegisterAttached("AllowDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false, OnAllowDragChanged));

        /// <summary>
        /// Like AllowDrag, and also starts a drag while an element inside holds the mouse capture.
        /// </summary>
        public static readonly DependencyProperty AllowCapturedDragProperty = DependencyProperty.RegisterAttached("AllowCapturedDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false, OnAllowDragChanged));

        internal static readonly DependencyProperty DragInitializerProperty = DependencyProperty.RegisterAttached("DragInitializer", typeof(DragInitializer), typeof(DragDropManager), new PropertyMetadata(null));

        /// <summary>
        /// The platform drag events and the events of this layer they are raised as.
        /// </summary>
        private static readonly Dictionary<RoutedEvent, RoutedEvent> platformEvents = new Dictionary<RoutedEvent, RoutedEvent>
        {
            { System.Windows.DragDrop.DragEnterEvent, DragEnterEvent },
            { System.Windows.DragDrop.DragOverEvent, DragOverEvent },
            { System.Windows.DragDrop.DragLeaveEvent, DragLeaveEvent },
            { System.Windows.DragDrop.DropEvent, DropEvent },
        };

        private static bool? isFullTrust;

        /// <summary>
        /// The platform event last turned into this layer's, so the class handlers, which run on
        /// every element of the route, raise it only once.
        /// </summary>
        private static RoutedEventArgs lastPlatformArgs;

        private static RoutedEvent lastPlatformEvent;

        /// <summary>
        /// The drag visual of the running mouse drag and the root it moves over.
        /// </summary>
        private static DragHelper mouseDragHelper;

        private static UIElement mouseDragRoot;

        static DragDropManager()
        {
            foreach (RoutedEvent platformEvent in platformEvents.Keys)
            {
                EventManager.RegisterClassHandler(typeof(UIElement), platformEvent, new System.Windows.DragEventHandler(OnPlatformDragEvent), true);
            }

            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.DragDrop.PreviewGiveFeedbackEvent, new System.Windows.GiveFeedbackEventHandler(OnPlatformGiveFeedback), true);
            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.DragDrop.GiveFeedbackEvent, new System.Windows.GiveFeedbackEventHandler(OnPlatformGiveFeedback), true);
            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.DragDrop.PreviewQueryContinueDragEvent, new System.Windows.QueryContinueDragEventHandler(OnPlatformQueryContinueDrag), true);
            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.DragDrop.QueryContinueDragEvent, new System.Windows.QueryContinueDragEventHandler(OnPlatformQueryContinueDrag), true);
        }

        /// <summary>
        /// Gets a value indicating whether a mouse or touch drag is running.
        /// </summary>
        public static bool IsDragInProgress { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the next or running drag is driven by touch.
        /// </summary>
        public static bool IsInTouchDrag { get; internal set; }

        /// <summary>
        /// Gets the running touch drag, or null.
        /// </summary>
        internal static DragOperation DragOperation { get; private set; }

        internal static bool IsFullTrust
        {
            get
            {
                if (!isFullTrust.HasValue)
                {
                    isFullTrust = RadControl.HasPermissions();
                }

                return isFullTrust.Value;
            }
        }

        #region Attached properties

        public static bool GetAllowDrag(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowDragProperty);
        }

        public static void SetAllowDrag(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowDragProperty, value);
        }

        public static bool GetAllowCapturedDrag(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowCapturedDragProperty);
        }

        public static void SetAllowCapturedDrag(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowCapturedDragProperty, value);
        }

        internal static DragInitializer GetDragInitializer(DependencyObject obj)
        {
            return (DragInitializer)obj.GetValue(DragInitializerProperty);
        }

        internal static void SetDragInitializer(DependencyObject obj, DragInitializer value)
        {
            obj.SetValue(DragInitializerProperty, value);
        }

        /// <summary>
        /// The first time dragging is allowed on an element, it gets a DragInitializer that
        /// listens to its mouse and, through a TouchDraggableElement, to its touch. The
        /// initializer checks the two properties itself, so turning them off needs no step here.
        /// </summary>
        private static void OnAllowDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element != null && (bool)e.NewValue && GetDragInitializer(element) == null)
            {
                DragInitializer initializer = new DragInitializer();
                SetDragInitializer(element, initializer);
                initializer.Initialize(element);
                TouchDraggableElement.RegisterTouch(element, initializer);
            }
        }

        #endregion

        #region Handlers

        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler)
        {
            element.AddHandler(DragInitializeEvent, handler, false);
        }

        public static void RemoveDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler)
        {
            element.RemoveHandler(DragInitializeEvent, handler);
        }

        public static void AddGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler)
        {
            element.AddHandler(GiveFeedbackEvent, handler, false);
        }

        public static void RemoveGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler)
        {
            element.RemoveHandler(GiveFeedbackEvent, handler);
        }

        public static void AddQueryContinueDragHandler(DependencyObject element, QueryContinueDragEventHandler handler)
        {
            element.AddHandler(QueryContinueDragEvent, handler, false);
        }

        public static void RemoveQueryContinueDragHandler(DependencyObject element, QueryContinueDragEventHandler handler)
        {
            element.RemoveHandler(QueryContinueDragEvent, handler);
        }

        public static void AddDragEnterHandler(DependencyObject element, DragEventHandler handler)
        {
            element.AddHandler(DragEnterEvent, handler, false);
        }

        public static void RemoveDragEnterHandler(DependencyObject element, DragEventHandler handler)
        {
            element.RemoveHandler(DragEnterEvent, handler);
        }

        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler)
        {
            AddDragOverHandler(element, handler, false);
        }

        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo)
        {
            element.AddHandler(DragOverEvent, handler, handledEventsToo);
        }

        public static void RemoveDragOverHandler(DependencyObject element, DragEventHandler handler)
        {
            element.RemoveHandler(DragOverEvent, handler);
        }

        public static void AddDragLeaveHandler(DependencyObject element, DragEventHandler handler)
        {
            AddDragLeaveHandler(element, handler, false);
        }

        public static void AddDragLeaveHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo)
        {
            element.AddHandler(DragLeaveEvent, handler, handledEventsToo);
        }

        public static void RemoveDragLeaveHandler(DependencyObject element, DragEventHandler handler)
        {
            element.RemoveHandler(DragLeaveEvent, handler);
        }

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler)
        {
            AddDropHandler(element, handler, false);
        }

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo)
        {
            element.AddHandler(DropEvent, handler, handledEventsToo);
        }

        public static void RemoveDropHandler(DependencyObject element, DragEventHandler handler)
        {
            element.RemoveHandler(DropEvent, handler);
        }

        public static void AddDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler)
        {
            element.AddHandler(DragDropCompletedEvent, handler, false);
        }

        public static void RemoveDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler)
        {
            element.RemoveHandler(DragDropCompletedEvent, handler);
        }

        internal static void AddDragCuePositionEventHandler(DependencyObject element, EventHandler<DragCuePositionEventArgs> handler)
        {
            element.AddHandler(DragCuePositionEvent, handler, false);
        }

        internal static void RemoveDragCuePositionEventHandler(DependencyObject element, EventHandler<DragCuePositionEventArgs> handler)
        {
            element.RemoveHandler(DragCuePositionEvent, handler);
        }

        #endregion

        internal static bool IsValidDragAction(DragAction action)
        {
            return action == DragAction.Continue || action == DragAction.Drop || action == DragAction.Cancel;
        }

        /// <summary>
        /// Starts a drag of the data from the source, with the drag visual under the pointer at
        /// relativeStartPoint (the grab point in the source) shifted by dragVisualOffset. A mouse
        /// drag returns when the drop is done; a touch drag (IsInTouchDrag) returns at once and
        /// runs through DragOperation. A drag started while another runs is ignored.
        /// </summary>
        public static void DoDragDrop(DependencyObject dragSource, object data, DragDropEffects allowedEffects, DragDropKeyStates initialKeyState, object dragVisual, Point relativeStartPoint, Point dragVisualOffset)
        {
            dragSource.TestNotNull("dragSource");
            if (IsDragInProgress)
            {
                return;
            }

            DragHelper helper = ShowDragVisual(dragSource, dragVisual, relativeStartPoint, dragVisualOffset);
            IsDragInProgress = true;

            if (IsInTouchDrag)
            {
                DragOperation = new DragOperation(dragSource, data, allowedEffects, initialKeyState, helper);
                return;
            }

            DragDropEffects effects = DragDropEffects.None;
            mouseDragHelper = helper;
            mouseDragRoot = DragOperation.GetRootVisual(dragSource) as UIElement;
            try
            {
                effects = System.Windows.DragDrop.DoDragDrop(dragSource, ToDataObject(data), allowedEffects);
            }
            finally
            {
                mouseDragHelper = null;
                mouseDragRoot = null;
                CompleteDrag(dragSource, data, effects, helper);
            }
        }

        /// <summary>
        /// Ends the running drag: removes the drag visual and raises DragDropCompleted on the
        /// source with the effect of the drop (None when it was cancelled).
        /// </summary>
        internal static void CompleteDrag(DependencyObject dragSource, object data, DragDropEffects effects, DragHelper helper)
        {
            if (helper != null)
            {
                // The helper is dropped here, so it is not cleared: a layout pass still due after
                // a quick drag runs its one-time cue handler, which needs the adorner.
                helper.Hide();
                Mouse.OverrideCursor = null;
            }

            DragOperation = null;
            IsDragInProgress = false;
            IsInTouchDrag = false;

            DragDropCompletedEventArgs args = new DragDropCompletedEventArgs(DragDropCompletedEvent) { Effects = effects, Data = data };
            dragSource.RaiseEvent(args);
        }

        /// <summary>
        /// The platform drag needs an IDataObject; other data is wrapped, and no data becomes an
        /// empty data object.
        /// </summary>
        private static IDataObject ToDataObject(object data)
        {
            return data as IDataObject ?? (data != null ? new DataObject(data) : new DataObject());
        }

        /// <summary>
        /// Returns null when there is no visual or the source's root has no adorner layer to show
        /// it in.
        /// </summary>
        private static DragHelper ShowDragVisual(DependencyObject dragSource, object dragVisual, Point relativeStartPoint, Point dragVisualOffset)
        {
            if (dragVisual == null)
            {
                return null;
            }

            DragHelper helper = new DragHelper { RelativeStartPoint = relativeStartPoint, DragVisualOffset = dragVisualOffset, Content = dragVisual };
            helper.Show(dragSource);
            return helper.EventSource != null ? helper : null;
        }

        #region Platform drag events

        private static bool IsTranslated(RoutedEventArgs e)
        {
            if (e == lastPlatformArgs && e.RoutedEvent == lastPlatformEvent)
            {
                return true;
            }

            lastPlatformArgs = e;
            lastPlatformEvent = e.RoutedEvent;
            return false;
        }

        private static void Raise(object sender, RoutedEventArgs platformArgs, RoutedEventArgs args)
        {
            DependencyObject source = platformArgs.OriginalSource as DependencyObject ?? (DependencyObject)sender;
            source.RaiseEvent(args);
        }

        private static void OnPlatformDragEvent(object sender, System.Windows.DragEventArgs e)
        {
            if (IsTranslated(e))
            {
                return;
            }

            DragEventArgs args = new DragEventArgs(platformEvents[e.RoutedEvent], e.OriginalSource, e.Data, e.AllowedEffects, e.Effects, e.KeyStates, e.GetPosition);
            Raise(sender, e, args);
            e.Effects = args.Effects;
            if (args.Handled)
            {
                e.Handled = true;
            }
        }

        private static void OnPlatformGiveFeedback(object sender, System.Windows.GiveFeedbackEventArgs e)
        {
            if (IsTranslated(e))
            {
                return;
            }

            GiveFeedbackEventArgs args = new GiveFeedbackEventArgs(e);
            Raise(sender, e, args);

            if (mouseDragHelper != null)
            {
                mouseDragHelper.UpdateCursorAndEffects(e.Effects, args.Cursor, args.UseDefaultCursors);
                MoveDragVisualToCursor();
            }

            e.UseDefaultCursors = args.UseDefaultCursors;
            if (args.Cursor != null)
            {
                Mouse.SetCursor(args.Cursor);
                e.UseDefaultCursors = false;
                e.Handled = true;
            }
            else if (args.Handled)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// An action a handler changed counts as handled, so the platform's default (drop on
        /// button up, cancel on Escape) does not overwrite it.
        /// </summary>
        private static void OnPlatformQueryContinueDrag(object sender, System.Windows.QueryContinueDragEventArgs e)
        {
            if (IsTranslated(e))
            {
                return;
            }

            QueryContinueDragEventArgs args = new QueryContinueDragEventArgs(e);
            Raise(sender, e, args);
            if (args.Handled || args.Action != e.Action)
            {
                e.Action = args.Action;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The platform loop reports no pointer position to the source, so the cursor is read
        /// from the system.
        /// </summary>
        private static void MoveDragVisualToCursor()
        {
            if (mouseDragRoot != null && PresentationSource.FromVisual(mouseDragRoot) != null)
            {
                Point point = mouseDragRoot.PointFromScreen(WindowPositionWrapper.GetCursorPosition());
                mouseDragHelper.Move(point.X, point.Y);
            }
        }

        #endregion
    }
}
