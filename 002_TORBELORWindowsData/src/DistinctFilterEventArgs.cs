/*
 * Event data that carries only the name of one field.
 */
using System;

namespace TORBELOR.Windows.Data {
    internal class DistinctFilterEventArgs : EventArgs {
        public string FieldName { get; set; }
    }
}
