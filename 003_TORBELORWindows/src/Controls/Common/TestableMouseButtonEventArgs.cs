/*
 * Hands a WPF mouse button event to code that reads IMouseButtonEventArgs.
 */
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Common
{
    /// <summary>
    /// Wraps a <see cref="MouseButtonEventArgs"/> as an <see cref="IMouseButtonEventArgs"/>.
    /// </summary>
    internal class TestableMouseButtonEventArgs : TestableMouseEventArgs, IMouseButtonEventArgs
    {
        public TestableMouseButtonEventArgs(MouseButtonEventArgs args)
            : base(args)
        {
        }
    }
}
