/*
 * Extension methods that find a control's theme and build its theme-dependent default style key,
 * plus a template reset. Every style-key method goes through GetControlTheme. They differ only in
 * whose theme is used and which type is paired with it. When StyleManager.IsEnabled is false, the
 * theme lookup returns ThemeResourceKey.DefaultSuiteTheme and every style-key lookup returns null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    internal static class ControlExtensions
    {
        /// <summary>
        /// Setting Template to null first forces a real property change, so the control drops its
        /// visual tree and applies the same template again; assigning the same value directly would
        /// not register as a change.
        /// </summary>
        public static void ResetTemplate(this Control control)
        {
            ControlTemplate template = control.Template;
            control.Template = null;
            control.Template = template;
        }

        public static Theme GetControlTheme(this Control control)
        {
            if (StyleManager.IsEnabled)
            {
                Theme theme = StyleManager.GetTheme(control);
                if (theme != null)
                {
                    return theme;
                }

                // With no theme on the control itself, the first IThemable ancestor that has a
                // non-null theme wins; if none has one, the result is null.
                return control.GetParents()
                          .OfType<IThemable>()
                          .Cast<DependencyObject>()
                          .Select(d => StyleManager.GetTheme(d))
                          .OfType<Theme>()
                          .FirstOrDefault();
            }

            return ThemeResourceKey.DefaultSuiteTheme;
        }

        public static object GetDefaultStyleKey(this Control control)
        {
            if (StyleManager.IsEnabled)
            {
                return ThemeResourceKey.GetDefaultStyleKey(control.GetControlTheme(), control.GetType());
            }

            return null;
        }

        internal static object GetDefaultStyleKey(this Control control, Type controlType)
        {
            if (StyleManager.IsEnabled)
            {
                return ThemeResourceKey.GetDefaultStyleKey(control.GetControlTheme(), controlType);
            }

            return null;
        }

        public static object GetDefaultStyleKey(this Control control, DependencyObject themableControl)
        {
            if (StyleManager.IsEnabled)
            {
                if (themableControl != null)
                {
                    // This pairs the theme of themableControl with this control's own type, so one
                    // control can take its style key from another element's theme.
                    Control themable = themableControl as Control;
                    Theme theme = themable != null ? themable.GetControlTheme() : StyleManager.GetTheme(themableControl);
                    return ThemeResourceKey.GetDefaultStyleKey(theme, control.GetType());
                }

                return control.GetDefaultStyleKey();
            }

            return null;
        }
    }
}
