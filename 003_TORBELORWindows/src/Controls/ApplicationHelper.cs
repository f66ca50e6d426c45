using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Facts about the application's windows: the root visual of an element, the main window and the
    /// desktop area the windows live in.
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// Gets the top left corner of the desktop area that is free for windows.
        /// </summary>
        public static Point ApplicationLocation
        {
            get { return System.Windows.SystemParameters.WorkArea.TopLeft; }
        }

        /// <summary>
        /// Gets the size of the desktop area that is free for windows.
        /// </summary>
        public static Size ApplicationSize
        {
            get { return System.Windows.SystemParameters.WorkArea.Size; }
        }

        /// <summary>
        /// Gets the main window of the application, or null when there is none.
        /// </summary>
        public static FrameworkElement RootVisual
        {
            get { return Application.Current != null ? Application.Current.MainWindow : null; }
        }

        public static bool IsWindows8
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 2);
            }
        }

        /// <summary>
        /// Gets the root of the visual tree that holds the element (its window, or a popup's root),
        /// or the main window when the element is not shown.
        /// </summary>
        public static FrameworkElement GetRootVisual(DependencyObject element)
        {
            PresentationSource source = element != null ? PresentationSource.FromDependencyObject(element) : null;
            FrameworkElement root = source != null ? source.RootVisual as FrameworkElement : null;
            if (root == null && element != null)
            {
                root = element.GetParents().OfType<FrameworkElement>().LastOrDefault() ?? element as FrameworkElement;
            }

            return root ?? RootVisual;
        }

        /// <summary>
        /// Gets the topmost logical ancestor of the element, such as the popup that holds it.
        /// </summary>
        public static FrameworkElement GetFirstLogicalRoot(FrameworkElement element)
        {
            FrameworkElement root = element;
            while (root != null && root.Parent is FrameworkElement)
            {
                root = (FrameworkElement)root.Parent;
            }

            return root;
        }

        /// <summary>
        /// Gets the transform from the element to the root visual that holds it.
        /// </summary>
        public static GeneralTransform TransformToScreenRoot(UIElement element)
        {
            FrameworkElement root = GetRootVisual(element);
            return root != null && root != element ? element.TransformToVisual(root) : Transform.Identity;
        }
    }
}
