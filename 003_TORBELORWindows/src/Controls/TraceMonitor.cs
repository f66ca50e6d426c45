namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Hands usage-tracking calls of the controls to the installed monitor; with none installed it
    /// does nothing.
    /// </summary>
    internal static class TraceMonitor
    {
        public static ITraceMonitor AnalyticsMonitor { get; set; }

        public static void TrackAtomicFeature(object control, string feature)
        {
            ITraceMonitor monitor = AnalyticsMonitor;
            if (monitor != null && control != null)
            {
                monitor.TrackAtomicFeature(control.GetType().Name + "." + feature);
            }
        }
    }
}
