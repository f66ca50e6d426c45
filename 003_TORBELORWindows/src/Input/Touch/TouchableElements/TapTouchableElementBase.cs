namespace TORBELOR.Windows.Input.Touch.TouchableElements
{
    using System;
    using System.Windows;
    using Arguments;

    /// <summary>
    /// Represents tap gestures handler.
    /// </summary>
    internal abstract class TapTouchableElementBase : ITapTouchableElement
    {
        /// <summary>
        /// The maibum time, wich allows to call an event of multi-tap.
        /// </summary>
        private const double MultipleTapTime = 400;

        /// <summary>
        /// The maximum distance, wich allows to call an event of multi-tap.
        /// </summary>
        private const double MultipleTapDistance = 50;

        /// <summary>
        /// Weak reference helper for owner.
        /// </summary>
        private readonly WeakReference ownerReference;

        /// <summary>
        /// The mault-tap coordinates.
        /// </summary>
        private Point? lastTapPoint;

        /// <summary>
        /// The multi-tap time.
        /// </summary>
        private DateTime lastTapTime;

        /// <summary>
        /// The count of taps in row.
        /// </summary>
        private int subsequentTaps;

        /// <summary>
        /// Initializes a new instance of the <see cref="TapTouchableElementBase"/> class.
        /// </summary>
        /// <param name="ownerReference">Owner of touchable element.</param>
        public TapTouchableElementBase(WeakReference ownerReference)
        {
            this.ownerReference = ownerReference;
        }

        /// <summary>
        /// True, if an element allows to handle tap cvents.
        /// </summary>
        public abstract bool CanTap { get; }

        /// <summary>
        /// True, if an element allows to handle tap and move events.
        /// </summary>
        public abstract bool CanTapAndMove { get; }

        /// <summary>
        /// Gets the owner <see cref="UIElement"/>.
        /// </summary>
        public UIElement Owner
        {
            get
            {
                if (ownerReference.IsAlive)
                {
                    var element = (UIElement)ownerReference.Target;
                    return element;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets name of the element. 
        /// </summary>
        public virtual string Name
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Determines whether this touchable element should accept touch in the specified position.
        /// </summary>
        /// <param name="position">Position of the touch.</param>
        /// <returns>
        ///     <c>true</c> if touch occurred inside the element boundaries; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsTouchInside(Point position)
        {
            return true;
        }

        /// <summary>
        /// Invoked when tap-down occurred.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        void ITapTouchableElement.TapDown(TapDownArguments args)
        {
            if (IsMultipleTap(args.Position))
            {
                subsequentTaps++;
            }
            else
            {
                lastTapPoint = args.Position;
                subsequentTaps = 0;
            }

            lastTapTime = DateTime.Now;
            args.Taps = subsequentTaps;
            TapDown(args);
        }

        /// <summary>
        /// Invoked when tap-move occurred.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        void ITapTouchableElement.TapMove(TapMoveArguments args)
        {
            lastTapPoint = null;
            subsequentTaps = 0;
            TapMove(args);
        }

        /// <summary>
        /// Invoked when tap-down occurred.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        public abstract void TapDown(TapDownArguments args);

        /// <summary>
        /// Invoked when tap-move occurred.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        public abstract void TapMove(TapMoveArguments args);

        /// <summary>
        /// Invoked when tap-up occurred.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        public abstract void TapUp(TapUpArguments args);

        /// <summary>
        /// Tests whether the specified <paramref name="position"/> is multiple tap.
        /// </summary>
        /// <param name="position">Tap position.</param>
        /// <returns>True if the specified position is multiple tap; otherwise - false.</returns>
        private bool IsMultipleTap(Point position)
        {
            if (!lastTapPoint.HasValue)
            {
                subsequentTaps = 0;
                return false;
            }

            return DateTime.Now - lastTapTime <= TimeSpan.FromMilliseconds(MultipleTapTime)
                && TouchManager.GetDistance(lastTapPoint.Value, position) <= MultipleTapDistance;
        }
    }
}
