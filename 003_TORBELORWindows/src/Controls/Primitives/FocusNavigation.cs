/*
 * Moves keyboard focus to elements and finds which container of type T holds focus within a parent
 * control. MoveFocusToElement accepts only FrameworkElements and calls Focus only on focusable
 * ones. GetCurrentFocusedContainer returns the focused element when it is a T. Otherwise it
 * returns the nearest T ancestor when the element lies inside parentControl, and null in every
 * other case.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls.Primitives
{
    internal class FocusNavigation<T> : IFocusNavigation<T> where T : DependencyObject
    {
        public bool MoveFocusToElement(object element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            // Short-circuit: a non-focusable element returns false without Focus being called.
            return EnsureElementIsFocusable(element)
                && ((FrameworkElement)element).Focus();
        }

        public T GetCurrentFocusedContainer(UIElement parentControl)
        {
            IInputElement focusedElement = FocusManagerHelper.GetFocusedElement(parentControl);

            if (focusedElement is T)
            {
                return (T)focusedElement;
            }

            DependencyObject focusedElementAsDependencyObject = focusedElement as DependencyObject;
            // IsAncestorOf limits the ancestor search to focus held inside parentControl.
            if (focusedElementAsDependencyObject != null && parentControl.IsAncestorOf(focusedElementAsDependencyObject))
            {
                return ((DependencyObject)focusedElementAsDependencyObject).ParentOfType<T>();
            }

            return default(T);
        }

        private static bool EnsureElementIsFocusable(object element)
        {
            FrameworkElement frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
            {
                return frameworkElement.Focusable;
            }

            throw new ArgumentException("Element must be a type of FrameworkElement.");
        }
    }
}
