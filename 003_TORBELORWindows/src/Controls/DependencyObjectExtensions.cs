/*
 * Small helpers for any DependencyObject: moving focus, writing read-only properties through their
 * key, and testing for a local value.
 */
namespace TORBELOR.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public static class DependencyObjectExtensions
    {
        internal static bool Focus(this DependencyObject dependencyObject)
        {
            if (dependencyObject is FrameworkElement element)
            {
                return element.Focus();
            }

            if (dependencyObject is FrameworkContentElement contentElement)
            {
                return contentElement.Focus();
            }

            if (dependencyObject is Control control)
            {
                return control.Focus();
            }

            // Objects that are neither a FrameworkElement nor a FrameworkContentElement cannot
            // take focus here and report false.
            return false;
        }

        internal static void SetReadOnlyValue(this DependencyObject element, DependencyPropertyKey key, object value)
        {
            element.SetValue(key, value);
        }

        public static bool IsLocalValueSet(this DependencyObject dependencyObject, DependencyProperty property)
        {
            // Only a local value counts; values that come from styles, templates, inheritance or
            // defaults read as UnsetValue and give false.
            return dependencyObject.ReadLocalValue(property) != DependencyProperty.UnsetValue;
        }
    }
}
