/*
 * Returns the transform from one element to another, and falls back to an identity MatrixTransform
 * when either element is null or TransformToVisual throws.
 */
using System.Windows;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls {
    public static class UIElementExtensions {

        internal static GeneralTransform TransformToVisualSafe(this UIElement target, UIElement element) {
            if (element != null && target != null) {
                try {
                    return target.TransformToVisual(element);
                }
                catch {
                    return new MatrixTransform();
                }
            }
            return new MatrixTransform();
        }
    }
}
