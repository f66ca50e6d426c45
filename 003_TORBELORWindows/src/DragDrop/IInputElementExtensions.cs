using System;
using System.Windows;

namespace TORBELOR.Windows.DragDrop {
    internal static class IInputElementExtensions {
        /// <summary>
        /// Adds the handler.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="handledEventsToo">if set to <c>true</c> [handled events too].</param>
        /// <exception cref="System.ArgumentNullException">d</exception>
        /// <exception cref="System.ArgumentException">d should be of type that implements IInputElement</exception>
        internal static void AddHandler(this DependencyObject d, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo) {
            if (d == null)
                throw new ArgumentNullException("d");

            var uielement = d as UIElement;
            if (uielement != null) {
                uielement.AddHandler(routedEvent, handler, handledEventsToo);
                return;
            }

            var contentElement = d as ContentElement;
            if (contentElement != null) {
                contentElement.AddHandler(routedEvent, handler, handledEventsToo);
                return;
            }

            var uielement3d = d as UIElement3D;
            if (!(d is UIElement3D))
                throw new ArgumentException("d should be of type that implements IInputElement");

            uielement3d.AddHandler(routedEvent, handler, handledEventsToo);
        }

        /// <summary>
        /// Removes the handler.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="handler">The handler.</param>
        /// <exception cref="System.ArgumentNullException">d</exception>
        /// <exception cref="System.ArgumentException">d should be of type that implements IInputElement;d</exception>
        internal static void RemoveHandler(this DependencyObject d, RoutedEvent routedEvent, Delegate handler) {
            if (d == null)
                throw new ArgumentNullException("d");

            var uielement = d as UIElement;
            if (uielement != null) {
                uielement.RemoveHandler(routedEvent, handler);
                return;
            }

            var contentElement = d as ContentElement;
            if (contentElement != null) {
                contentElement.RemoveHandler(routedEvent, handler);
                return;
            }

            var uielement3d = d as UIElement3D;
            if (!(d is UIElement3D))
                throw new ArgumentException("d should be of type that implements IInputElement", "d");

            uielement3d.RemoveHandler(routedEvent, handler);
        }

        /// <summary>
        /// Raises the event.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="routedEventArgs">The routed <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">d</exception>
        /// <exception cref="System.ArgumentException">d should be of type that implements IInputElement</exception>
        internal static void RaiseEvent(this DependencyObject d, RoutedEventArgs routedEventArgs) {
            var element = d as IInputElement;
            if (d == null)
                throw new ArgumentNullException("d");

            if (element == null)
                throw new ArgumentException("d should be of type that implements IInputElement");

            element.RaiseEvent(routedEventArgs);
        }
    }
}
