/*
 * The part of a mouse event the simulated drag reads, behind an interface so the drag can be
 * driven without a real mouse event.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.Common
{
    /// <summary>
    /// Mouse event data: the pointer position.
    /// </summary>
    internal interface IMouseEventArgs
    {
        /// <summary>
        /// Gets the pointer position relative to the element.
        /// </summary>
        Point GetPosition(IInputElement relativeTo);
    }
}
