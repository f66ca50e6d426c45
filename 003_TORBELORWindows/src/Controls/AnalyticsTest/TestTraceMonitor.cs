/*
 * Captures usage-tracking calls for tests. Initialize installs one shared instance as
 * TraceMonitor.AnalyticsMonitor. Every ITraceMonitor call is then turned into a line of text,
 * stored in CurrentFeature before TrackFeature fires. Handlers read CurrentFeature to see the
 * latest call, so Initialize must run before the tracked code does.
 */
using System;
using System.ComponentModel;

namespace TORBELOR.Windows.Controls.AnalyticsTest
{
    [DesignTimeVisible(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TestTraceMonitor : ITraceMonitor
    {
        /// <summary>
        /// Created once by Initialize and kept in this static field afterwards.
        /// </summary>
        static TestTraceMonitor monitorInstance;

        string currentFeature;

        public event EventHandler TrackFeature;

        public string CurrentFeature
        {
            get
            {
                return this.currentFeature;
            }
        }

        /// <summary>
        /// Private, so Initialize is the only way to get an instance.
        /// </summary>
        TestTraceMonitor()
        {
        }

        public static TestTraceMonitor Initialize()
        {
            if (TestTraceMonitor.monitorInstance == null)
            {
                TestTraceMonitor.monitorInstance = new TestTraceMonitor();
                TraceMonitor.AnalyticsMonitor = TestTraceMonitor.monitorInstance;
            }

            return TestTraceMonitor.monitorInstance;
        }

        void RaiseEvent(string feature)
        {
            // Stored before raising, so handlers see the new text; the event itself carries no
            // data.
            this.currentFeature = feature;
            if (this.TrackFeature != null)
            {
                this.TrackFeature(this, EventArgs.Empty);
            }
        }

        void ITraceMonitor.TrackAtomicFeature(string featureName)
        {
            this.RaiseEvent(string.Format("TrackAtomicFeature: {0}", featureName));
        }

        void ITraceMonitor.TrackFeatureStart(string featureName)
        {
            this.RaiseEvent(string.Format("TrackFeatureStart: {0}", featureName));
        }

        void ITraceMonitor.TrackFeatureEnd(string featureName)
        {
            this.RaiseEvent(string.Format("TrackFeatureEnd: {0}", featureName));
        }

        void ITraceMonitor.TrackFeatureCancel(string featureName)
        {
            this.RaiseEvent(string.Format("TrackFeatureCancel: {0}", featureName));
        }

        void ITraceMonitor.TrackValue(string featureName, long value)
        {
            this.RaiseEvent(string.Format("TrackValue: {0}", featureName));
        }

        void ITraceMonitor.TrackError(string featureName, Exception exception)
        {
            // A null exception gives an empty message part, for example "TrackException: Save,
            // ExceptionMessage: ".
            this.RaiseEvent(string.Format("TrackException: {0}, ExceptionMessage: {1}", featureName, exception != null ? exception.Message : string.Empty));
        }
    }
}
