/*
 * Mouse button event data as the simulated drag reads it.
 */
namespace TORBELOR.Windows.Controls.Common
{
    /// <summary>
    /// Mouse button event data: the pointer position where the button went down.
    /// </summary>
    internal interface IMouseButtonEventArgs : IMouseEventArgs
    {
    }
}
