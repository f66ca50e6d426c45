/*
 * Lets a scroll bar be dragged past its ends and then springs it back. Initialize records the real
 * Minimum and Maximum; Scroll and Inertia move the content through setOffsetMethod and, past an
 * end, widen the scroll bar's range to follow a damped overshoot. Reset starts a 30 ms timer that
 * narrows the widened range in ever smaller steps until the recorded range is restored and
 * IsInitialized turns false.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace TORBELOR.Windows.Input.Touch.Common {
    internal class ExtendedScrollHandler {
        private const double DefaultExtendedScrollOffset = 100;
        /// <summary>
        /// Only a fifth of each offset counts toward the overshoot, so dragging past an end feels
        /// resisted.
        /// </summary>
        private const double ExtendedScrollRatio = 0.2;
        private const double MinimalScrollOffset = 10.0;
        private const double MinimalResetInertia = 0.1;
        private const double ExtendInertiaRatio = 0.4;
        private const double ExtendResetRatio = 0.8;
        private const double ExtendRatio = 0.2;
        private readonly Action<double> setOffsetMethod;
        private readonly ScrollBar scrollBar;
        private readonly DispatcherTimer timer;
        private double minimum;
        private double maximum;
        private double inertiaRatio;
        private double extendRatio;
        private double extendDistance;

        public ExtendedScrollHandler(Action<double> setOffsetMethod, ScrollBar scrollBar) {
            this.IsInitialized = false;
            this.ExtendedScrollOffset = DefaultExtendedScrollOffset;
            this.setOffsetMethod = setOffsetMethod;
            this.scrollBar = scrollBar;
            this.timer = new DispatcherTimer();
            this.timer.Interval = TimeSpan.FromMilliseconds(30);
            this.timer.Tick += new EventHandler(Timer_Tick);
        }

        public bool IsInitialized { get; private set; }

        public double Minimum {
            get { return this.minimum; }
        }

        public double Maximum {
            get { return this.maximum; }
        }

        public double ExtendedScrollOffset { get; set; }

        public void Initialize() {
            // A snap-back still running means the range is widened; it is restored first so the
            // range recorded below is the real one.
            if (this.timer.IsEnabled) {
                this.timer.Stop();
                this.ResetScrollBar();
            }
            this.minimum = this.scrollBar.Minimum;
            this.maximum = this.scrollBar.Maximum;
            this.inertiaRatio = 1;            
            this.IsInitialized = true;
        }

        /// <summary>
        /// The damped position decides whether the move goes past an end, but inside the range the
        /// full offset applies. With range 0 to 500, Value 0 and offset -50 give -10, so Minimum
        /// becomes -10 and -10 is applied; Value 200 and offset 30 give 230.
        /// </summary>
        public void Scroll(double offset) {            
            double extendedOffset = this.CalculateExtendedOffset(offset);            
            if (extendedOffset <= this.minimum) {                
                this.scrollBar.Minimum = Math.Max(this.minimum - this.ExtendedScrollOffset, extendedOffset);                
                this.setOffsetMethod(extendedOffset);
                return;
            }
            if (extendedOffset >= this.maximum) {
                this.scrollBar.Maximum = Math.Min(this.maximum + this.ExtendedScrollOffset, extendedOffset);
                this.setOffsetMethod(extendedOffset);
                return;
            }
            this.setOffsetMethod(this.scrollBar.Value + offset);            
        }

        public bool Inertia(double offset) {            
            if (this.IsExtendedScroll(offset)) {
                // The ratio restarts at 1 only in Initialize and drops to 0.4 of itself per
                // overshoot call: a steady offset of 100 scrolls 100, 40, 16, then 6.4 is under
                // 10, so the snap-back starts and false is returned.
                if (Math.Abs(offset * this.inertiaRatio) < MinimalScrollOffset) {
                    this.Reset();
                    return false;
                }
                this.Scroll(offset * this.inertiaRatio);
                this.inertiaRatio *= ExtendInertiaRatio;
                return true;
            }
            this.Scroll(offset);
            return true;
        }

        public void Reset() {                        
            this.extendRatio = ExtendRatio;
            // The overshoot to undo is the larger of the two distances the range was widened.
            this.extendDistance = Math.Max(Math.Abs(this.scrollBar.Maximum - this.maximum), Math.Abs(this.minimum - this.scrollBar.Minimum));
            this.timer.Start();
        }

        public void Stop() {            
            if (this.timer.IsEnabled) {
                this.timer.Stop();
            }
        }

        private void ResetScrollBar() {            
            this.scrollBar.Minimum = this.minimum;
            this.scrollBar.Maximum = this.maximum;
            this.IsInitialized = false;
        }

        private bool IsExtendedScroll(double offset) {
            double extendedOffset = this.CalculateExtendedOffset(offset);
            return extendedOffset <= this.minimum || extendedOffset >= this.maximum;
        }

        private double CalculateExtendedOffset(double offset) {
            return this.scrollBar.Value + offset * ExtendedScrollRatio;
        }

        private void Timer_Tick(object sender, EventArgs e) {
            // Steps shrink by 0.8 each tick, so their sum only approaches the whole overshoot: an
            // overshoot of 50 moves 10, 8, 6.4 and so on, and after about twenty ticks the step
            // falls below 0.1 and the exact range is restored.
            double step = this.extendDistance * this.extendRatio;
            this.extendRatio *= ExtendResetRatio;
            this.scrollBar.Maximum = Math.Max(this.maximum, this.scrollBar.Maximum - step);
            this.scrollBar.Minimum = Math.Min(this.minimum, this.scrollBar.Minimum + step);
            setOffsetMethod(this.scrollBar.Value);            
            if ((!(this.scrollBar.Maximum > this.maximum) && !(this.scrollBar.Minimum < this.minimum)) || Math.Abs(step) < MinimalResetInertia) {
                this.timer.Stop();
                this.ResetScrollBar();
            }
        }
    }
}
