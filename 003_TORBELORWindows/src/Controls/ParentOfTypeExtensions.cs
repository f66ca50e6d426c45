/*
 * Upward queries all pass through GetParents, which repeats GetParent until it returns null, so
 * ancestors come nearest first; downward queries pass through GetDescendants, a breadth-first walk
 * of the visual tree. Each result is a lazy sequence walked only when enumerated, and
 * FirstOrDefault stops the walk at the first match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Walks the element tree: up through the visual parents (the logical parent where an element
    /// has no visual one, as at a popup's root), and down through the visual children.
    /// </summary>
    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// Returns null for a null element; the element itself is never matched, only its
        /// ancestors, nearest first.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element == null ? null : element.GetParents().OfType<T>().FirstOrDefault();
        }

        public static IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            DependencyObject parent = GetParent(element);
            while (parent != null)
            {
                yield return parent;
                parent = GetParent(parent);
            }
        }

        public static IEnumerable<T> GetAncestors<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.GetParents().OfType<T>();
        }

        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.GetDescendants().OfType<T>();
        }

        /// <summary>
        /// Same as ChildrenOfType: it yields every visual descendant of type T, not only direct
        /// children.
        /// </summary>
        public static IEnumerable<T> GetChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.ChildrenOfType<T>();
        }

        public static T GetFirstDescendantOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.ChildrenOfType<T>().FirstOrDefault();
        }

        private static IEnumerable<DependencyObject> GetDescendants(this DependencyObject element)
        {
            Queue<DependencyObject> queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                // VisualTreeHelper accepts only Visual and Visual3D, so a root of another kind
                // yields nothing.
                if (!(current is Visual || current is Visual3D))
                {
                    continue;
                }

                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    // Each child is yielded before its own children are queued, so a sibling comes
                    // before any grandchild; the root itself is never yielded.
                    yield return child;
                    queue.Enqueue(child);
                }
            }
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            // Objects that are neither Visual nor Visual3D skip the visual lookup and go straight
            // to the logical parent.
            DependencyObject parent = element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
