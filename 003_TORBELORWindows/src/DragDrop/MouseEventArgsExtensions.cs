/*
 * Extension helper that reads the mouse position relative to an element without letting any
 * exception from the platform call escape to the caller.
 */
namespace TORBELOR.Windows.DragDrop
{
    using System.Windows;
    using System.Windows.Input;

    internal static class MouseEventArgsExtensions
    {
        /// <summary>
        /// Gets the <see cref="Point"/> regarding the specified <param name="relativeTo"/>, 
        /// or a 0.0 x 0.0 point in case an exception occured.
        /// The workaround is for a WPF bug which occurs when you are using Surface 
        /// and accessing an event's mouse event arguments once the event is complete. 
        /// Since asynchronous methods were used, this is possible. The error is "X property 
        /// cannot be found". The workaround is to catch the exception and return 0,0 for the 
        /// position. 
        /// </summary>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance.</param>
        /// <param name="relativeTo">The relative to.</param>
        /// <returns>
        /// The position.
        /// </returns>
        public static Point GetSafePosition(this MouseEventArgs mouseEventArgs, IInputElement relativeTo)
        {
            try
            {
                // The position is read on demand from the event arguments, so this call is the
                // step that can throw.
                return mouseEventArgs.GetPosition(relativeTo);
            }
            catch
            {
                // Every exception type lands here, so a caller cannot tell a failed read from a
                // real position at 0,0.
                return new Point(0.0, 0.0);
            }
        }
    }
}
