/*
 * Holds fixed minimum drag distances of 4 on both axes.
 */
using System.Windows;
using TORBELOR.Common;

namespace TORBELOR.Windows
{
    /// <summary>
    /// Inside TORBELOR.Windows this name hides System.Windows.SystemParameters.
    /// </summary>
    internal static class SystemParameters
    {
// ReSharper disable InconsistentNaming
        internal const double MinimumVerticalDragDistance = 4;
        internal const double MinimumHorizontalDragDistance = 4;
// ReSharper restore InconsistentNaming
    }
}
