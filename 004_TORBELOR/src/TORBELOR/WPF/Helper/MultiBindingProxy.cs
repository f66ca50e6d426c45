/*
 * A Freezable holding one object in the MultiBindingTarget dependency property, so it can be
 * declared as a resource and take part in bindings. ToString reports the target's element name, or
 * its type name when the target is not a FrameworkElement.
 */
using System.Windows;

namespace TORBELOR.WPF.Helper
{
    public class MultiBindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this override to create fresh instances when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new MultiBindingProxy();
        }
        public static readonly DependencyProperty MultiBindingTargetProperty =
            DependencyProperty.Register("MultiBindingTarget", typeof(object), typeof(MultiBindingProxy), new PropertyMetadata(null));

        public object MultiBindingTarget
        {
            get => GetValue(MultiBindingTargetProperty);
            set => SetValue(MultiBindingTargetProperty, value);
        }

        public override string ToString()
        {
            if (this.MultiBindingTarget is FrameworkElement fw)
            {
                return "MultiBindingProxy:" + fw.Name;
            }

            // When the target is null, the result is just "MultiBindingProxy:", because the
            // null-conditional yields null.
            return "MultiBindingProxy:" + this.MultiBindingTarget?.GetType().Name;
        }
    }
}
