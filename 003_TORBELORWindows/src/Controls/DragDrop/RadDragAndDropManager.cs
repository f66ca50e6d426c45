/*
 * The public start of the older drag-and-drop service. AutoDrag turns an element into a drag
 * source, AllowDrop into a drop target; both hand the element to one provider, which
 * DragDropProviderBase.Create makes on first use from ExecutionMode and EnableNativeDrag. The
 * provider runs the drag and reports each step through its events, with DragDropOptions.Status
 * naming the step; they are raised here as routed events: DragQuery, DragInfo and DragArrowAdjusting
 * on the source, DropQuery and DropInfo on the destination. A drag starts when DragQuery is answered
 * true (AutoDrag answers it when no handler refuses), a drop is possible where DropQuery and then
 * the source's DragQuery (Status DropSourceQuery) are answered true, and a drop there ends with
 * DragInfo (DragComplete) on the source and DropInfo (DropComplete) on the destination.
 */
using System;
using System.Windows;
using TORBELOR.Windows.DragDrop;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Provides the attached properties that make elements drag sources and drop targets, and the
    /// events that ask and tell them about a drag.
    /// </summary>
    public static class RadDragAndDropManager
    {
        /// <summary>
        /// Makes an element a drag source whose drag starts unless a DragQuery handler refuses it;
        /// a picture of the element is the cue and its DataContext (or Content) the payload, unless
        /// the handlers set them.
        /// </summary>
        public static readonly DependencyProperty AutoDragProperty = DependencyProperty.RegisterAttached("AutoDrag", typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false, OnAutoDragChanged));

        /// <summary>
        /// Makes an element a drop target, asked through DropQuery when a drag passes over it.
        /// </summary>
        public static readonly DependencyProperty AllowDropProperty = DependencyProperty.RegisterAttached("AllowDrop", typeof(bool), typeof(RadDragAndDropManager), new PropertyMetadata(false, OnAllowDropChanged));

        public static readonly RoutedEvent DragQueryEvent = EventManager.RegisterRoutedEvent("DragQuery", RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DropQueryEvent = EventManager.RegisterRoutedEvent("DropQuery", RoutingStrategy.Bubble, typeof(EventHandler<DragDropQueryEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DragInfoEvent = EventManager.RegisterRoutedEvent("DragInfo", RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DropInfoEvent = EventManager.RegisterRoutedEvent("DropInfo", RoutingStrategy.Bubble, typeof(EventHandler<DragDropEventArgs>), typeof(RadDragAndDropManager));

        public static readonly RoutedEvent DragArrowAdjustingEvent = EventManager.RegisterRoutedEvent("DragArrowAdjusting", RoutingStrategy.Bubble, typeof(EventHandler<DragArrowAdjustingEventArgs>), typeof(RadDragAndDropManager));

        private static DragDropProviderBase provider;

        /// <summary>
        /// Gets or sets a value indicating whether a Legacy drag runs as a native drag, which can
        /// leave the window, where the permissions allow it. It is read when the provider is made,
        /// on the first use of the manager.
        /// </summary>
        public static bool EnableNativeDrag { get; set; }

        /// <summary>
        /// Gets or sets the way drags run. It is read when the provider is made, on the first use
        /// of the manager.
        /// </summary>
        public static DragExecutionMode ExecutionMode { get; set; }

        /// <summary>
        /// Gets the provider that runs the drags, made on first use.
        /// </summary>
        internal static DragDropProviderBase Provider
        {
            get
            {
                if (provider == null)
                {
                    provider = DragDropProviderBase.Create(EnableNativeDrag, ExecutionMode);
                    provider.DragQuery += OnProviderDragQuery;
                    provider.DropQuery += OnProviderDropQuery;
                    provider.DragInfo += OnProviderDragInfo;
                    provider.DropInfo += OnProviderDropInfo;
                    provider.DragArrowAdjusting += OnProviderDragArrowAdjusting;
                }

                return provider;
            }
        }

        public static bool GetAutoDrag(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoDragProperty);
        }

        public static void SetAutoDrag(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoDragProperty, value);
        }

        public static bool GetAllowDrop(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowDropProperty);
        }

        public static void SetAllowDrop(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowDropProperty, value);
        }

        /// <summary>
        /// Starts dragging the payload from the source, with the cue under the pointer, without
        /// asking the source first.
        /// </summary>
        public static void StartDrag(FrameworkElement dragSource, object payload, object dragCue)
        {
            Provider.StartDrag(dragSource, payload, dragCue);
        }

        /// <summary>
        /// Cancels the running drag; the source is told with DragInfo (DragCancel).
        /// </summary>
        public static void CancelDrag()
        {
            Provider.CancelDrag();
        }

        public static void AddDragQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            target.AddHandler(DragQueryEvent, handler, false);
        }

        public static void RemoveDragQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            target.RemoveHandler(DragQueryEvent, handler);
        }

        public static void AddDropQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            target.AddHandler(DropQueryEvent, handler, false);
        }

        public static void RemoveDropQueryHandler(DependencyObject target, EventHandler<DragDropQueryEventArgs> handler)
        {
            target.RemoveHandler(DropQueryEvent, handler);
        }

        public static void AddDragInfoHandler(DependencyObject target, EventHandler<DragDropEventArgs> handler)
        {
            target.AddHandler(DragInfoEvent, handler, false);
        }

        public static void RemoveDragInfoHandler(DependencyObject target, EventHandler<DragDropEventArgs> handler)
        {
            target.RemoveHandler(DragInfoEvent, handler);
        }

        public static void AddDropInfoHandler(DependencyObject target, EventHandler<DragDropEventArgs> handler)
        {
            target.AddHandler(DropInfoEvent, handler, false);
        }

        public static void RemoveDropInfoHandler(DependencyObject target, EventHandler<DragDropEventArgs> handler)
        {
            target.RemoveHandler(DropInfoEvent, handler);
        }

        public static void AddDragArrowAdjustingHandler(DependencyObject target, EventHandler<DragArrowAdjustingEventArgs> handler)
        {
            target.AddHandler(DragArrowAdjustingEvent, handler, false);
        }

        public static void RemoveDragArrowAdjustingHandler(DependencyObject target, EventHandler<DragArrowAdjustingEventArgs> handler)
        {
            target.RemoveHandler(DragArrowAdjustingEvent, handler);
        }

        private static void OnAutoDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Provider.SetAllowDrag(d, (bool)e.NewValue);
        }

        private static void OnAllowDropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Provider.SetAllowDrop(d, (bool)e.NewValue);
        }

        private static void OnProviderDragQuery(object sender, DragDropQueryEventArgs e)
        {
            Raise(e.Options.Source, e);
        }

        private static void OnProviderDropQuery(object sender, DragDropQueryEventArgs e)
        {
            Raise(e.Options.Destination, e);
        }

        private static void OnProviderDragInfo(object sender, DragDropEventArgs e)
        {
            Raise(e.Options.Source, e);
        }

        private static void OnProviderDropInfo(object sender, DragDropEventArgs e)
        {
            Raise(e.Options.Destination, e);
        }

        private static void OnProviderDragArrowAdjusting(object sender, DragArrowAdjustingEventArgs e)
        {
            Raise(((DragDropProviderBase)sender).Options.Source, e);
        }

        private static void Raise(UIElement target, RoutedEventArgs e)
        {
            if (target != null)
            {
                target.RaiseEvent(e);
            }
        }
    }
}
