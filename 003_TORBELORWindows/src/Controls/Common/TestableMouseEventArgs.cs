/*
 * Hands a WPF mouse event to code that reads IMouseEventArgs.
 */
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Common
{
    /// <summary>
    /// Wraps a <see cref="MouseEventArgs"/> as an <see cref="IMouseEventArgs"/>.
    /// </summary>
    internal class TestableMouseEventArgs : IMouseEventArgs
    {
        private readonly MouseEventArgs args;

        public TestableMouseEventArgs(MouseEventArgs args)
        {
            this.args = args;
        }

        public Point GetPosition(IInputElement relativeTo)
        {
            return this.args.GetPosition(relativeTo);
        }
    }
}
