/*
 * Turns raw down, move and up calls into tap events for one element. A press that never moves is
 * reported as TapDown and TapUp together when the finger lifts; once the finger moves, TapDown is
 * sent at the press point and later positions go out as TapMove at most once per 30 ms timer
 * window, with the last one flushed before TapUp. The tap-and-move indicator is read and shown
 * through TouchManager's shared TouchIndicator.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using TORBELOR.Windows.Input;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers {
    internal class TapGestureHandler {
        private const int TapInterval = 30;
        private readonly ITapTouchableElement touchableElement;
        private readonly DispatcherTimer tapTimer;
        private Point lastTouchPoint;
        private TapType tapType;

        public TapGestureHandler(ITapTouchableElement touchableElement) {
            this.touchableElement = touchableElement;
            this.tapType = TapType.Undefined;
            this.tapTimer = new DispatcherTimer();
            this.tapTimer.Interval = TimeSpan.FromMilliseconds(TapInterval);
            this.tapTimer.Tick += new EventHandler(TapTimer_Tick);
        }

        public ITapTouchableElement TouchableElement {
            get { return this.touchableElement; }
        }

        public void TapDown(Point point) {
            this.lastTouchPoint = point;
            this.tapType = TapType.Tap;
        }

        public void TapMove(Point point) {
            if (this.tapType == TapType.Tap) {
                // The press is reported only now, at its original point, so a tap that never moves
                // sends nothing until lift.
                this.touchableElement.TapDown(new TapDownArguments(this.lastTouchPoint));
                this.tapType = TapType.TapAndMove;
            }
            if (!this.tapTimer.IsEnabled) {
                this.tapTimer.Start();
            }
            // Only the newest point is kept; the timer tick sends it as a single TapMove.
            this.lastTouchPoint = point;
        }

        public void TapUp(Point point) {
            if (this.tapTimer.IsEnabled) {
                this.tapTimer.Stop();
                // Flushes the last unsent position so TapMove arrives before TapUp.
                this.TapMove();
            }
            // A plain tap gets its TapDown here at the lift point; Undefined means no TapDown was
            // seen, so only TapUp is sent.
            switch (this.tapType) {
                case TapType.Tap:
                    this.touchableElement.TapDown(new TapDownArguments(point));
                    this.touchableElement.TapUp(new TapUpArguments(point));
                    break;
                case TapType.TapAndMove:
                case TapType.Undefined:
                    this.touchableElement.TapUp(new TapUpArguments(point));
                    break;
            }
        }

        public bool IsTapAndMove() {
            return TouchManager.TouchIndicator.CurrentState == TouchIndicatorState.TapAndMove;
        }

        public void ShowTapAndMoveIndicator() {
            if (this.touchableElement.CanTapAndMove) {
                TouchManager.TouchIndicator.ShowTabAndMoveIndicator();
            }
        }

        private void TapMove() {
            if (this.tapType == TapType.TapAndMove) {
                this.touchableElement.TapMove(new TapMoveArguments(lastTouchPoint));
            }
        }

        private void TapTimer_Tick(object sender, EventArgs e) {
            this.tapTimer.Stop();
            this.TapMove();
        }

        private enum TapType {
            Undefined,
            Tap,
            TapAndMove
        }
    }
}
