/*
 * Read-only scrolling settings: an enabled switch, step size, step interval and scroll-area
 * padding.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    internal interface IScrollingSettingsCore
    {
        bool IsEnabled { get; }

        double ScrollStep { get; }

        Thickness ScrollAreaPadding { get; }

        TimeSpan ScrollStepTime { get; }
    }
}
