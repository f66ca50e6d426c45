using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Gives controls their theme and their theme's default style.
    /// </summary>
    public static class StyleManager
    {
        /// <summary>
        /// Identifies the attached Theme property.
        /// </summary>
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.RegisterAttached("Theme", typeof(Theme), typeof(StyleManager), new PropertyMetadata(null, OnThemeChanged));

        // DefaultStyleKey is protected on FrameworkElement, so it is set through its property.
        private static readonly DependencyProperty defaultStyleKeyProperty = (DependencyProperty)typeof(FrameworkElement)
            .GetField("DefaultStyleKeyProperty", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .GetValue(null);

        static StyleManager()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether controls take their default style from their theme.
        /// </summary>
        public static bool IsEnabled { get; set; }

        public static Theme GetTheme(DependencyObject element)
        {
            return (Theme)element.GetValue(ThemeProperty);
        }

        public static void SetTheme(DependencyObject element, Theme value)
        {
            element.SetValue(ThemeProperty, value);
        }

        /// <summary>
        /// Gives <paramref name="child"/> the theme of <paramref name="parent"/>, unless the child has a theme of its own.
        /// </summary>
        public static void SetThemeFromParent(DependencyObject child, DependencyObject parent)
        {
            if (child == null || parent == null || child.ReadLocalValue(ThemeProperty) != DependencyProperty.UnsetValue)
            {
                return;
            }

            Theme theme = GetTheme(parent);
            if (theme != null)
            {
                SetTheme(child, theme);
            }
        }

        /// <summary>
        /// Sets the default style key of the control to that of <paramref name="controlType"/> under the control's theme.
        /// </summary>
        public static void SetDefaultStyleKey(Control control, Type controlType)
        {
            control.SetValue(defaultStyleKeyProperty, ThemeResourceKey.GetDefaultStyleKey(GetTheme(control), controlType));
        }

        /// <summary>
        /// Sets the default style key of the control to that of <typeparamref name="T"/>.
        /// </summary>
        public static void SetDefaultStyleKey<T>(this Control control)
        {
            SetDefaultStyleKey(control, typeof(T));
        }

        private static void OnThemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IThemable themable = d as IThemable;
            if (themable != null)
            {
                themable.ResetTheme();
            }
        }
    }
}
