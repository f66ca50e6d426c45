using System.Windows;
using System.Windows.Media;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Represents a new type of event arguments: TapAndHold. 
    /// </summary>
    internal class TapAndHoldEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Creates an instance of this class.  
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> which is the event source.</param>
        /// <param name="point">Absolute <see cref="Point"/> of the Location where the event ocured.</param>
        public TapAndHoldEventArgs(UIElement element, Point point)
            : base(TouchManager.TapAndHoldEvent, element)
        {
            this.AbsolutePoint = point;
        }

        /// <summary>
        /// Absolute (in respect to the root visual) position where the the event occurs.
        /// </summary>
        public Point AbsolutePoint { get; set; }

        /// <summary>
        /// Returns the position of the event (TapAndHold) relative to the specified <see cref="UIElement"/>  
        /// </summary>
        /// <param name="relativeTo">The <see cref="UIElement"/> relative to which to calculate the event position.</param>
        /// <returns>The <see cref="Point"/> relative to the specified UIElement.</returns>
        public Point GetPosition(UIElement relativeTo)
        {
            GeneralTransform transform = ApplicationHelper.GetRootVisual(relativeTo).TransformToVisual(relativeTo);
            return transform.Transform(this.AbsolutePoint);
        }
    }
}
