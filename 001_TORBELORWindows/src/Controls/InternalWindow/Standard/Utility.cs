namespace TORBELOR.Windows.Controls.InternalWindow.Standard
{
    using System;
    using System.Windows;

    /// <summary>
    /// Facts about the WPF runtime the windows run on.
    /// </summary>
    internal static class Utility
    {
        private static readonly bool isPresentationFrameworkVersionLessThan4 =
            typeof(Window).Assembly.GetName().Version < new Version(4, 0);

        /// <summary>
        /// Gets a value indicating whether the loaded PresentationFramework is older than version 4.
        /// </summary>
        public static bool IsPresentationFrameworkVersionLessThan4
        {
            get { return isPresentationFrameworkVersionLessThan4; }
        }
    }
}
