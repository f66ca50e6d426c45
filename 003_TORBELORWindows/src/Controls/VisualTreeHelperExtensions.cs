/*
 * Hit-tests the visual tree to find elements of a given type under a screen point or inside a
 * screen rectangle. Screen coordinates are mapped into a subtree's local space with the inverse of
 * the transform from ApplicationHelper.TransformToScreenRoot. A point or geometry hit test then
 * collects raw visual hits. Each hit is walked up to the subtree root, every ancestor is recorded
 * once, and the list is filtered by type. Results therefore include the containers of hit elements
 * and the subtree itself, not only the topmost visuals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls {
    internal static class VisualTreeHelperExtensions {
        internal static IEnumerable<T> GetElementsInHostAtScreenCoordinates<T>(this UIElement subtree, Point globalPosition) where T : UIElement {
            // The inverse maps a point from screen-root space back into the subtree's own
            // coordinates.
            var relativeToSubtreePosition = ApplicationHelper.TransformToScreenRoot(subtree).Inverse.Transform(globalPosition);
            return GetElementsInHostCoordinates<T>(subtree, relativeToSubtreePosition);
        }

        internal static IEnumerable<T> GetElementsInHostAtScreenCoordinates<T>(this UIElement subtree, Rect globalIntersectingRect) where T : UIElement {
            // TransformBounds returns the axis-aligned box around the mapped rectangle, so a
            // rotated or skewed subtree tests a larger area than the rectangle itself.
            var relativeToSubtreePosition = ApplicationHelper.TransformToScreenRoot(subtree).Inverse.TransformBounds(globalIntersectingRect);
            return GetElementsInHostCoordinates<T>(subtree, relativeToSubtreePosition);
        }

        internal static IEnumerable<T> GetElementsInHostCoordinates<T>(this UIElement subtree, Point localPosition) where T : UIElement {
            var hitTestParams = new PointHitTestParameters(localPosition);
            return GetElementsInHostCoordinates<T>(subtree, hitTestParams);
        }

        internal static IEnumerable<T> GetElementsInHostCoordinates<T>(this UIElement subtree, Rect localIntersectingRect) where T : UIElement {
            // Geometry hit testing reports every visual whose geometry intersects the rectangle,
            // not only those under a single point.
            var hitTestParams = new GeometryHitTestParameters(new RectangleGeometry(localIntersectingRect));
            return GetElementsInHostCoordinates<T>(subtree, hitTestParams);
        }

        private static IEnumerable<T> GetElementsInHostCoordinates<T>(this UIElement subtree, HitTestParameters hitTestParams) where T : UIElement {
            var visualHits = new List<DependencyObject>();
            VisualTreeHelper.HitTest(
                subtree,
                d => {
                    var element = d as UIElement;
                    // Non-UIElement visuals, and elements that are not hit-test visible, enabled
                    // and visible, are skipped together with their children. If the subtree itself
                    // fails this check, nothing is found.
                    if (element == null || !(element.IsHitTestVisible && element.IsEnabled && element.IsVisible)) {
                        return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                    }
                    return HitTestFilterBehavior.Continue;
                },
                r => {
                    visualHits.Add(r.VisualHit);
                    // Continue keeps collecting after the first hit, so every visual under the
                    // point or area is recorded, topmost first.
                    return HitTestResultBehavior.Continue;
                },
                hitTestParams);
            if (visualHits.Any()) {
                var visited = new HashSet<DependencyObject>();
                var visits = new List<DependencyObject>();
                foreach (var visualChild in visualHits) {
                    // Walks from each hit up toward the subtree and stops at nodes already
                    // recorded, so shared ancestors appear once. For example, hits B1 and B2 in
                    // panel P under subtree S give B1, P, B2, and S is appended afterwards.
                    for (var visitor = visualChild; visitor != null && !visited.Contains(visitor) && visitor != subtree; visitor = VisualTreeHelper.GetParent(visitor)) {
                        visits.Add(visitor);
                        visited.Add(visitor);
                    }
                }
                visits.Add(subtree);
                // OfType keeps the walk order, with the deepest hits first and the subtree last.
                return visits.OfType<T>();
            }
            // No raw hits means an empty result, which excludes even the subtree.
            return Enumerable.Empty<T>();
        }

        internal static Point GetMousePositionAtScreenRoot(this MouseEventArgs args, UIElement relativeTo) {
            var root = ApplicationHelper.GetRootVisual(relativeTo);
            // The position is measured against the root visual that contains the element, not
            // against the element itself.
            return args.GetPosition(root);
        }

        internal static IEnumerable<T> GetElementsInScreenCoordinates<T>(this FrameworkElement relativeTo, Point mousePosition) where T : UIElement {
            var rootVisual = ApplicationHelper.GetRootVisual(relativeTo);
            // Searches from the root visual that contains relativeTo, so the whole window is
            // tested, not just this element.
            return GetElementsInScreenCoordinates<T>(mousePosition, rootVisual);
        }

        internal static IEnumerable<T> GetElementsInScreenCoordinates<T>(Point mousePosition) where T : UIElement {
            // Uses the application-wide root visual from ApplicationHelper.
            return GetElementsInScreenCoordinates<T>(mousePosition, ApplicationHelper.RootVisual);
        }

        internal static IEnumerable<T> GetElementsInScreenCoordinatesFromOpenedPopups<T>(Point globalPosition) where T : UIElement {
            return Enumerable.Empty<Popup>().SelectMany(p => GetElementsInHostAtScreenCoordinates<T>(p, globalPosition));
        }

        private static IEnumerable<T> GetElementsInScreenCoordinates<T>(Point globalPosition, FrameworkElement rootVisual) where T : UIElement {
            // Popup results come first, followed by those from the root visual.
            return
                GetElementsInScreenCoordinatesFromOpenedPopups<T>(globalPosition).Concat(GetElementsInHostAtScreenCoordinates<T>(rootVisual, globalPosition));
        }
    }
}
