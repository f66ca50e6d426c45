using System.Windows;

namespace TORBELOR.Windows.Touch.Behaviors {
    public class TouchInteraction {

        private TouchInteraction() {
        }

        public static readonly DependencyProperty BehaviorProperty = DependencyProperty.RegisterAttached("Behavior", typeof(TouchInputBehavior), typeof(TouchInteraction), new PropertyMetadata(OnBehaviorPropertyChanged));

        public static void SetBehavior(DependencyObject obj, TouchInputBehavior value) {
            obj.SetValue(BehaviorProperty, value);
        }

        public static TouchInputBehavior GetBehavior(DependencyObject obj) {
            return (TouchInputBehavior)obj.GetValue(BehaviorProperty);
        }

        private static void OnBehaviorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var behavior = e.NewValue as TouchInputBehavior;
            if (behavior != null) {
                behavior.Owner = d as UIElement;
            }
        }
    }
}
