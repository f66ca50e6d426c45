/*
 * Fixed usage-event names, grouped by the control family named in each block's comment.
 */
namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Each value equals its field name, including the mixed casing of UnGrouped and UnFiltered, so
    /// string comparisons must match exactly.
    /// </summary>
    internal static class AnalyticsConstants
    {
//General features
        public const string Click = "Click";
        public const string Show = "Show";

//Windows features
        public const string Opened = "Opened";
        public const string Closed = "Closed";

//DropDown features
        public const string DropDownClosed = "DropDownClosed";
        public const string DropDownOpened = "DropDownOpened";


//Selector features
        public const string SelectionChanged = "SelectionChanged";

//ToggleButton features
        public const string Checked = "Checked";
        public const string Unchecked = "Unchecked";

//Expander, ExpanderGroup features
        public const string Expanded = "Expanded";
        public const string Collapsed = "Collapsed";

//GridView features
        public const string Sorted = "Sorted";
        public const string Grouped = "Grouped";
        public const string UnGrouped = "UnGrouped";
        public const string Filtered = "Filtered";
        public const string UnFiltered = "UnFiltered";
        public const string Print = "Print";
    }
}
