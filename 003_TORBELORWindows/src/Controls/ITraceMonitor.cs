/*
 * Usage-tracking sink for single events, feature start, end and cancel, errors with their
 * exception, and numeric values per feature name.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    interface ITraceMonitor
    {
        void TrackAtomicFeature(string feature);

        void TrackFeatureStart(string feature);

        void TrackFeatureEnd(string feature);

        void TrackFeatureCancel(string feature);

        void TrackError(string feature, Exception exception);

        void TrackValue(string feature, long value);
    }
}
