/*
 * Sets a control's Template to null and then back, which makes WPF rebuild the control's visual
 * tree from the same template.
 */
using System.Windows.Controls;

namespace TORBELOR.Windows.Data
{
    internal static class ControlExtensions
    {
        public static void ResetTemplate(this Control control)
        {
            ControlTemplate template = control.Template;
            control.Template = null;
            control.Template = template;
        }
    }
}
