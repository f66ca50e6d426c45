namespace TORBELOR.Windows.Input.Touch.GestureHandlers
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Arguments;
    using Data;
    using TouchableElements;

    /// <summary>
    /// Represents <see cref="IPinchGestureHandler"/> which zooms <see cref="UIElement"/> on pinch gesture.
    /// </summary>
    internal class PinchToZoomHandler : IPinchGestureHandler
    {
        /// <summary>
        /// Touchable element.
        /// </summary>
        private readonly IPinchTouchableElement touchableElement;

        /// <summary>
        /// Pinch timer.
        /// </summary>
        private readonly DispatcherTimer pinchTimer;

        /// <summary>
        /// Initial distance.
        /// </summary>
        private double initialDistance;

        /// <summary>
        /// Current distance.
        /// </summary>
        private double pinchDistance;

        /// <summary>
        /// Pinch direction.
        /// </summary>
        private PinchDirection pinchDirection;

        /// <summary>
        /// Array of touch points.
        /// </summary>
        private TouchPoint[] currentTouchPoints;

        /// <summary>
        /// Initializes a new instance of the <see cref="PinchToZoomHandler" /> class.
        /// </summary>
        /// <param name="touchableElement">The zoom source.</param>
        public PinchToZoomHandler(IPinchTouchableElement touchableElement)
        {
            this.touchableElement = touchableElement;
            pinchTimer = new DispatcherTimer();
            pinchTimer.Interval = TimeSpan.FromMilliseconds(30);
            pinchTimer.Tick += PinchTimer_Tick;
        }

        /// <summary>
        /// Gets touchable element for this handler.
        /// </summary>
        /// <value>
        /// The touchable element.
        /// </value>
        public IPinchTouchableElement TouchableElement
        {
            get
            {
                return touchableElement;
            }
        }

        /// <summary>
        /// Invoked when pinch has been initiated.
        /// </summary>
        /// <param name="touchPoints">Touch points.</param>
        public virtual void PinchStarted(TouchPoint[] touchPoints)
        {
            PinchStardedArguments args = new PinchStardedArguments(touchPoints);
            touchableElement.PinchStarted(args);
            initialDistance = TouchManager.GetDistance(touchPoints[0].Position, touchPoints[1].Position);
            pinchDistance = initialDistance;
        }

        /// <summary>
        /// Invoked when pinch occurred.
        /// </summary>
        /// <param name="touchPoints">Touch points.</param>
        public virtual void PinchDistanceChanged(TouchPoint[] touchPoints)
        {
            currentTouchPoints = touchPoints;
            double distance = TouchManager.GetDistance(touchPoints[0].Position, touchPoints[1].Position);
            pinchDirection = distance > pinchDistance ? PinchDirection.Out : PinchDirection.In;
            pinchDistance = distance;
            if (!pinchTimer.IsEnabled)
            {
                pinchTimer.Start();
            }
        }

        /// <summary>
        /// Invoked when pinch has finished.
        /// </summary>
        public virtual void PinchFinished()
        {
            if (pinchTimer.IsEnabled)
            {
                pinchTimer.Stop();
                Pinch();
            }

            PinchFinishedArguments args = new PinchFinishedArguments(
                                                                currentTouchPoints,
                                                                pinchDistance,
                                                                pinchDirection);

            touchableElement.PinchFinished(args);
        }

        /// <summary>
        /// Pinches this instance.
        /// </summary>
        private void Pinch()
        {
            PinchArguments args = new PinchArguments(
                                               currentTouchPoints,
                                               pinchDistance / initialDistance,
                                               pinchDirection);

            touchableElement.Pinch(args);
        }

        /// <summary>
        /// Handles the Tick event of the PinchTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void PinchTimer_Tick(object sender, EventArgs e)
        {
            pinchTimer.Stop();
            Pinch();
        }
    }
}
