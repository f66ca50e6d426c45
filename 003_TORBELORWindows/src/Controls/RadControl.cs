using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Facts about the environment the controls run in.
    /// </summary>
    public static class RadControl
    {
        private static bool? isInDesignMode;

        /// <summary>
        /// Gets a value indicating whether the controls run inside a designer.
        /// </summary>
        public static bool IsInDesignMode
        {
            get
            {
                if (!isInDesignMode.HasValue)
                {
                    isInDesignMode = (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
                }
                return isInDesignMode.Value;
            }
        }

        /// <summary>
        /// Returns whether the code runs with unrestricted UI permission.
        /// </summary>
        public static bool HasPermissions()
        {
            try
            {
                new UIPermission(PermissionState.Unrestricted).Demand();
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns whether the element is shown by a Windows Forms ElementHost rather than a WPF window.
        /// </summary>
        public static bool IsInElementHost(DependencyObject element)
        {
            Visual visual = element as Visual;
            PresentationSource source = visual == null ? null : PresentationSource.FromVisual(visual);
            return source is HwndSource && !(source.RootVisual is Window);
        }
    }
}
