using System;
using System.Windows;
using System.ComponentModel;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Defines common logic for the touch behaviors.
    /// </summary>
    internal abstract class TouchableElementBase 
        : TapTouchableElementBase, ISwipeTouchableElement, IPinchTouchableElement
    {
        private Size initialScaleFactor;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="ownerReference">The TouchableElement which should be handled.</param>
        public TouchableElementBase(WeakReference ownerReference)
            : base(ownerReference)
        {            
        }

        #region ITouchableElement Members

        /// <summary>
        /// When implemented in the derived classes, determines whether the element can Tap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool HandleTap
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// When overridden in the derived classes, determines whether the element can Tap and Move.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool HandleTapAndMove
        {
            get { return HandleTap; }
        }

        /// <summary>
        /// When overridden in the derived classes, determines whether the element can Tap and Hold.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool HandleTapAndHold
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Determines whether the element can Tap.
        /// </summary>
        public override bool CanTap
        {
            get { return HandleTap; }
        }

        /// <summary>
        /// Determines whether the element can Tap and Move.
        /// </summary>
        public override bool CanTapAndMove
        {
            get { return HandleTapAndMove; }
        }

        #endregion

        #region IScrollTouchableElement Members

        /// <summary>
        /// When overridden in the derived classes, determines whether the element can horizontally scroll.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool CanHorizontallyScroll
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// When overridden in the derived classes, determines whether the element can vertically scroll.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool CanVerticallyScroll
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Determines whether the element can scroll horizontally.
        /// </summary>
        public virtual bool CanSwipeHorizontally
        {
            get { return CanHorizontallyScroll; }
        }

        /// <summary>
        /// Determines whether the element can scroll vertically.
        /// </summary>
        public virtual bool CanSwipeVertically
        {
            get { return CanVerticallyScroll; }
        }

        #endregion

        #region IScaleTouchableElement Members

        /// <summary>
        /// When overridden in the derived classes, determines whether the element can scale.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool CanScale
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Determines whether the element can pinch.
        /// </summary>
        public virtual bool CanPinch
        {
            get { return CanScale; }
        }

        #endregion

        #region ISlideTouchableElement Members

        /// <summary>
        /// When overridden in the derived classes, gets the height of the extent that can
        /// be scrolled in the vertical direction.
        /// </summary>
        public virtual double ExtentHeight
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// When overridden in the derived classes, gets the width of the extent that can
        /// be scrolled in the horizontal direction.
        /// </summary>
        public virtual double ExtentWidth
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// When overridden in the derived classes, gets the horizontal size of the current content.
        /// </summary>
        public virtual double HorizontalOffset
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// When overridden in the derived classes, gets the vertical size of the current content.
        /// </summary>
        public virtual double VerticalOffset
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region ITapTouchableElement Members

        /// <summary>
        /// When overridden in the derived classes, determines the scale factor of the element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Size ScaleFactor
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Occurs when a Tap is detected.
        /// </summary>
        /// <param name="position">The position of the Tap (if supported).</param>
        /// <param name="taps">Number of taps.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void TapDown(Point position, int taps)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Occurs when a Move is detected.
        /// </summary>
        /// <param name="position">The position of the Move.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void TapMove(Point position)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Occurs when a Release is detected.
        /// </summary>
        /// <param name="position">The position of the Release.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void TapUp(Point position)
        {
            this.TapUp();
        }

        /// <summary>
        /// Occurs when a Release is detected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void TapUp()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Occurs when a TapAndHold is detected.
        /// </summary>
        /// <param name="position">The position of the TapAndHold (if supported).</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void TapAndHold(Point position)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Initiates a ScrollStart operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void StartScroll()
        {
        }

        /// <summary>
        /// Initiates a ScrollEnd operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void FinishScroll()
        {
        }

        /// <summary>
        /// When overridden in the derived classes, scrolls the element to a specific horizontal offset.
        /// </summary>
        /// <param name="offset">The horizontal offset to scroll the element to.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ScrollToHorizontalOffset(double offset)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// When overridden in the derived classes, scrolls the element to a specific vertical offset.
        /// </summary>
        /// <param name="offset">The vertical offset to scroll the element to.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ScrollToVerticalOffset(double offset)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ISlideTouchableElement Members

        /// <summary>
        /// Initiates a SlideStart operation, registers the start position.
        /// </summary>
        /// <param name="args">A <see cref="SwipeStartedArguments"/> object.</param>
        public virtual void SwipeStarted(SwipeStartedArguments args)
        {
            this.StartScroll();
        }

        /// <summary>
        /// Shifts the element horizontally by the specified distance on GroupSlide event and the given orientation.
        /// </summary>
        /// <param name="args">A <see cref="SwipeArguments"/> object.</param>
        public virtual void HorizontalSwipe(SwipeArguments args)
        {
            this.ScrollToHorizontalOffset(this.HorizontalOffset + args.Offset);
        }

        /// <summary>
        /// Shifts the element vertically by the specified distance on GroupSlide event and the given orientation.
        /// </summary>
        /// <param name="args">A <see cref="SwipeArguments"/> object.</param>
        public virtual void VerticalSwipe(SwipeArguments args)
        {
            this.ScrollToVerticalOffset(this.VerticalOffset + args.Offset);
        }

        /// <summary>
        /// Finishes SlideEnd operation.
        /// </summary>
        /// <param name="args">A <see cref="SwipeFinishedArguments"/> object.</param>
        public virtual void SwipeFinished(SwipeFinishedArguments args)
        {
            this.FinishScroll();
        }

        #endregion

        #region TouchableElementBase methods

        /// <summary>
        /// Occurs when a Tap is detected.
        /// </summary>
        /// <param name="args">A <see cref="TapDownArguments"/> object.</param>
        public override void TapDown(TapDownArguments args)
        {
            this.TapDown(args.Position, args.Taps);
        }

        /// <summary>
        /// Occurs when a Move is detected.
        /// </summary>
        /// <param name="args">A <see cref="TapMoveArguments"/> object.</param>
        public override void TapMove(TapMoveArguments args)
        {
            this.TapMove(args.Position);
        }

        /// <summary>
        /// Occurs when a Release is detected.
        /// </summary>
        /// <param name="args">A <see cref="TapUpArguments"/> object.</param>
        public override void TapUp(TapUpArguments args)
        {
            this.TapUp(args.Position);
        }

        #endregion

        #region IPinchTouchableElement Members

        /// <summary>
        /// Initiates a PinchStart operation, registers the start position.
        /// </summary>
        /// <param name="args">A <see cref="PinchStardedArguments"/> object.</param>
        public virtual void PinchStarted(PinchStardedArguments args)
        {
            this.initialScaleFactor = this.ScaleFactor;
        }

        /// <summary>
        /// Scales the element by the specified factor on GroupPinch event.
        /// </summary>
        /// <param name="args">A <see cref="PinchArguments"/> object.</param>
        public virtual void Pinch(PinchArguments args)
        {
            this.ScaleFactor = new Size(this.initialScaleFactor.Width * args.Factor, this.initialScaleFactor.Height * args.Factor);
        }

        /// <summary>
        /// Finishes PinchEnd operation.
        /// </summary>
        /// <param name="args">A <see cref="PinchFinishedArguments"/> object.</param>
        public virtual void PinchFinished(PinchFinishedArguments args)
        {
        }
        #endregion

    }
}
