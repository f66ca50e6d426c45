/*
 * Lets XAML attach a TouchInputBehavior to an element through the Behavior attached property. Each
 * change unregisters the touch handlers kept for the previous value, then, for a new behavior on a
 * UIElement, makes that element the behavior's owner and registers a BehaviorTouchableElement with
 * TouchManager, storing the returned controller in a private attached property for the next
 * change. The nested class allows taps and tap-and-move and forwards each tap to the behavior.
 */
using System;
using System.Windows;
using TORBELOR.Windows.Input.Touch;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Touch.Behaviors {
    public class TouchInteraction {

        /// <summary>
        /// Only static members are used, so no instance is created.
        /// </summary>
        private TouchInteraction() {
        }

        public static readonly DependencyProperty BehaviorProperty = DependencyProperty.RegisterAttached("Behavior", typeof(TouchInputBehavior), typeof(TouchInteraction), new PropertyMetadata(OnBehaviorPropertyChanged));

        /// <summary>
        /// The touch handlers that feed the owner's taps to its behavior.
        /// </summary>
        private static readonly DependencyProperty TouchHandlersControllerProperty = DependencyProperty.RegisterAttached("TouchHandlersController", typeof(TouchHandlersController), typeof(TouchInteraction), new PropertyMetadata(null));

        public static void SetBehavior(DependencyObject obj, TouchInputBehavior value) {
            obj.SetValue(BehaviorProperty, value);
        }

        public static TouchInputBehavior GetBehavior(DependencyObject obj) {
            return (TouchInputBehavior)obj.GetValue(BehaviorProperty);
        }

        private static void OnBehaviorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Unregistering first means replacing or clearing the behavior never leaves two sets
            // of handlers on one element.
            var controller = d.GetValue(TouchHandlersControllerProperty) as TouchHandlersController;
            if (controller != null) {
                controller.UnregisterTouchableElement();
                d.ClearValue(TouchHandlersControllerProperty);
            }

            var behavior = e.NewValue as TouchInputBehavior;
            if (behavior != null) {
                // Owner holds a single element, so a behavior instance set on a second element is
                // re-pointed to that element.
                behavior.Owner = d as UIElement;
                // Elements that are not UIElement, such as a ContentElement, get no touch
                // handling.
                if (behavior.Owner != null) {
                    d.SetValue(TouchHandlersControllerProperty, TouchManager.RegisterTouchableElement(new BehaviorTouchableElement(behavior.Owner, behavior)));
                }
            }
        }

        /// <summary>
        /// Hands the taps the touch handlers recognise on the owner to the behavior.
        /// </summary>
        private class BehaviorTouchableElement : TapTouchableElementBase {
            private readonly TouchInputBehavior behavior;

            public BehaviorTouchableElement(UIElement owner, TouchInputBehavior behavior)
                : base(new WeakReference(owner)) {
                this.behavior = behavior;
            }

            public override bool CanTap {
                get { return true; }
            }

            public override bool CanTapAndMove {
                get { return true; }
            }

            /// <summary>
            /// Taps counts the earlier taps of a multiple tap, so the first tap is count 1.
            /// </summary>
            public override void TapDown(TapDownArguments args) {
                this.behavior.TapDown(args.Position, args.Taps + 1);
            }

            public override void TapMove(TapMoveArguments args) {
                this.behavior.TapMove(args.Position);
            }

            public override void TapUp(TapUpArguments args) {
                this.behavior.TapUp(args.Position);
            }
        }
    }
}
