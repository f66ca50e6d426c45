/*
 * Two-step resize driven by a ResizeControl: query the allowed change, then apply one.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Interface for controls that support resize operation
    /// </summary>
    internal interface ISupportsResize
    {
        Tuple<double, double> GetAllowedChange(ResizeControl resizer);

        double Resize(ResizeControl resizer, double change);
    }
}
