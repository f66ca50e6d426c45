namespace TORBELOR.Windows.Controls {
    using System;
    
    
    internal partial class Strings {

        /// <summary>
        ///   Looks up a localized string similar to Column Labels.
        /// </summary>
        internal static string PivotFieldList_ColumnLabels {
            get {
                return ResourceManager.GetString("PivotFieldList_ColumnLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to equals.
        /// </summary>
        internal static string PivotFieldList_ConditionEquals {
            get {
                return ResourceManager.GetString("PivotFieldList_ConditionEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contains.
        /// </summary>
        internal static string PivotFieldList_Contains {
            get {
                return ResourceManager.GetString("PivotFieldList_Contains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defer Layout Update.
        /// </summary>
        internal static string PivotFieldList_DeferLayoutUpdate {
            get {
                return ResourceManager.GetString("PivotFieldList_DeferLayoutUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descending By.
        /// </summary>
        internal static string PivotFieldList_DescendingBy {
            get {
                return ResourceManager.GetString("PivotFieldList_DescendingBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference From.
        /// </summary>
        internal static string PivotFieldList_DifferenceFrom {
            get {
                return ResourceManager.GetString("PivotFieldList_DifferenceFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Does not begin with.
        /// </summary>
        internal static string PivotFieldList_DoesNotBeginWith {
            get {
                return ResourceManager.GetString("PivotFieldList_DoesNotBeginWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Does not contains.
        /// </summary>
        internal static string PivotFieldList_DoesNotContains {
            get {
                return ResourceManager.GetString("PivotFieldList_DoesNotContains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Does not end with.
        /// </summary>
        internal static string PivotFieldList_DoesNotEndWith {
            get {
                return ResourceManager.GetString("PivotFieldList_DoesNotEndWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Does not equal.
        /// </summary>
        internal static string PivotFieldList_DoesNotEqual {
            get {
                return ResourceManager.GetString("PivotFieldList_DoesNotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drag fields between areas below:.
        /// </summary>
        internal static string PivotFieldList_DragFieldsBetweenAreasBelow {
            get {
                return ResourceManager.GetString("PivotFieldList_DragFieldsBetweenAreasBelow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ends with.
        /// </summary>
        internal static string PivotFieldList_EndsWith {
            get {
                return ResourceManager.GetString("PivotFieldList_EndsWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter: {0}.
        /// </summary>
        internal static string PivotFieldList_FilterItemsP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_FilterItemsP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        internal static string PivotFieldList_Format {
            get {
                return ResourceManager.GetString("PivotFieldList_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format Cells (&#39;{0}&#39;).
        /// </summary>
        internal static string PivotFieldList_FormatCellsP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_FormatCellsP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Format.
        /// </summary>
        internal static string PivotFieldList_GeneralFormat {
            get {
                return ResourceManager.GetString("PivotFieldList_GeneralFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore case.
        /// </summary>
        internal static string PivotFieldList_IgnoreCase {
            get {
                return ResourceManager.GetString("PivotFieldList_IgnoreCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        internal static string PivotFieldList_Index {
            get {
                return ResourceManager.GetString("PivotFieldList_Index", resourceCulture);
            }
        }
        
        internal static string PivotFieldList_IsBetween {
            get {
                return ResourceManager.GetString("PivotFieldList_IsBetween", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is greater than.
        /// </summary>
        internal static string PivotFieldList_IsGreaterThan {
            get {
                return ResourceManager.GetString("PivotFieldList_IsGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is greater than or equal to.
        /// </summary>
        internal static string PivotFieldList_IsGreaterThanOrEqualTo {
            get {
                return ResourceManager.GetString("PivotFieldList_IsGreaterThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is less than.
        /// </summary>
        internal static string PivotFieldList_IsLessThan {
            get {
                return ResourceManager.GetString("PivotFieldList_IsLessThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is less than or equal to.
        /// </summary>
        internal static string PivotFieldList_IsLessThanOrEqualTo {
            get {
                return ResourceManager.GetString("PivotFieldList_IsLessThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is not between.
        /// </summary>
        internal static string PivotFieldList_IsNotBetween {
            get {
                return ResourceManager.GetString("PivotFieldList_IsNotBetween", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item Filter {0} Condition.
        /// </summary>
        internal static string PivotFieldList_ItemFilterConditionCaption {
            get {
                return ResourceManager.GetString("PivotFieldList_ItemFilterConditionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label Filter.
        /// </summary>
        internal static string PivotFieldList_LabelFilter {
            get {
                return ResourceManager.GetString("PivotFieldList_LabelFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label Filter: {0}.
        /// </summary>
        internal static string PivotFieldList_LabelFilterP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_LabelFilterP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Aggregate Options....
        /// </summary>
        internal static string PivotFieldList_MoreAggregateOptions {
            get {
                return ResourceManager.GetString("PivotFieldList_MoreAggregateOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Calculation Options....
        /// </summary>
        internal static string PivotFieldList_MoreCalculationOptions {
            get {
                return ResourceManager.GetString("PivotFieldList_MoreCalculationOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Sorting Options....
        /// </summary>
        internal static string PivotFieldList_MoreSortingOptions {
            get {
                return ResourceManager.GetString("PivotFieldList_MoreSortingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Calculation.
        /// </summary>
        internal static string PivotFieldList_NoCalculation {
            get {
                return ResourceManager.GetString("PivotFieldList_NoCalculation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (empty).
        /// </summary>
        internal static string PivotFieldList_Null {
            get {
                return ResourceManager.GetString("PivotFieldList_Null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number Format.
        /// </summary>
        internal static string PivotFieldList_NumberFormat {
            get {
                return ResourceManager.GetString("PivotFieldList_NumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to % Difference From.
        /// </summary>
        internal static string PivotFieldList_PercentDifferenceFrom {
            get {
                return ResourceManager.GetString("PivotFieldList_PercentDifferenceFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to % Of.
        /// </summary>
        internal static string PivotFieldList_PercentOf {
            get {
                return ResourceManager.GetString("PivotFieldList_PercentOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to % of Column Total.
        /// </summary>
        internal static string PivotFieldList_PercentOfColumnTotal {
            get {
                return ResourceManager.GetString("PivotFieldList_PercentOfColumnTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to % of Grand Total.
        /// </summary>
        internal static string PivotFieldList_PercentOfGrandTotal {
            get {
                return ResourceManager.GetString("PivotFieldList_PercentOfGrandTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to % of Row Total.
        /// </summary>
        internal static string PivotFieldList_PercentOfRowTotal {
            get {
                return ResourceManager.GetString("PivotFieldList_PercentOfRowTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to % Running Total In.
        /// </summary>
        internal static string PivotFieldList_PercentRunningTotalIn {
            get {
                return ResourceManager.GetString("PivotFieldList_PercentRunningTotalIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please refresh the pivot.
        /// </summary>
        internal static string PivotFieldList_PleaseRefreshThePivot {
            get {
                return ResourceManager.GetString("PivotFieldList_PleaseRefreshThePivot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rank Largest to Smallest.
        /// </summary>
        internal static string PivotFieldList_RankLargestToSmallest {
            get {
                return ResourceManager.GetString("PivotFieldList_RankLargestToSmallest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rank Smallest to Largest.
        /// </summary>
        internal static string PivotFieldList_RankSmallestToLargest {
            get {
                return ResourceManager.GetString("PivotFieldList_RankSmallestToLargest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        internal static string PivotFieldList_Refresh {
            get {
                return ResourceManager.GetString("PivotFieldList_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative To Next.
        /// </summary>
        internal static string PivotFieldList_RelativeToNext {
            get {
                return ResourceManager.GetString("PivotFieldList_RelativeToNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative To Previous.
        /// </summary>
        internal static string PivotFieldList_RelativeToPrevious {
            get {
                return ResourceManager.GetString("PivotFieldList_RelativeToPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Filter.
        /// </summary>
        internal static string PivotFieldList_ReportFilter {
            get {
                return ResourceManager.GetString("PivotFieldList_ReportFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row Labels.
        /// </summary>
        internal static string PivotFieldList_RowLabels {
            get {
                return ResourceManager.GetString("PivotFieldList_RowLabels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running Total In.
        /// </summary>
        internal static string PivotFieldList_RunningTotalIn {
            get {
                return ResourceManager.GetString("PivotFieldList_RunningTotalIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Select All).
        /// </summary>
        internal static string PivotFieldList_SelectAll {
            get {
                return ResourceManager.GetString("PivotFieldList_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Item.
        /// </summary>
        internal static string PivotFieldList_SelectItem {
            get {
                return ResourceManager.GetString("PivotFieldList_SelectItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Items.
        /// </summary>
        internal static string PivotFieldList_SelectItems {
            get {
                return ResourceManager.GetString("PivotFieldList_SelectItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average.
        /// </summary>
        internal static string PivotFieldList_SetAverageAggregate {
            get {
                return ResourceManager.GetString("PivotFieldList_SetAverageAggregate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        internal static string PivotFieldList_SetCountAggregate {
            get {
                return ResourceManager.GetString("PivotFieldList_SetCountAggregate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Index{0}) {1}.
        /// </summary>
        internal static string PivotFieldList_SetIndexTotalFormat {
            get {
                return ResourceManager.GetString("PivotFieldList_SetIndexTotalFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (% of Total{0}) {1}.
        /// </summary>
        internal static string PivotFieldList_SetPercentOfGrandTotalFormat {
            get {
                return ResourceManager.GetString("PivotFieldList_SetPercentOfGrandTotalFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sum.
        /// </summary>
        internal static string PivotFieldList_SetSumAggregate {
            get {
                return ResourceManager.GetString("PivotFieldList_SetSumAggregate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        internal static string PivotFieldList_Show {
            get {
                return ResourceManager.GetString("PivotFieldList_Show", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Empty Groups.
        /// </summary>
        internal static string PivotFieldList_ShowEmptyGroups {
            get {
                return ResourceManager.GetString("PivotFieldList_ShowEmptyGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Items for which.
        /// </summary>
        internal static string PivotFieldList_ShowItemsForWhich {
            get {
                return ResourceManager.GetString("PivotFieldList_ShowItemsForWhich", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the label.
        /// </summary>
        internal static string PivotFieldList_ShowItemsForWhichTheLabel {
            get {
                return ResourceManager.GetString("PivotFieldList_ShowItemsForWhichTheLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Values As.
        /// </summary>
        internal static string PivotFieldList_ShowValuesAs {
            get {
                return ResourceManager.GetString("PivotFieldList_ShowValuesAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Values As: {0}.
        /// </summary>
        internal static string PivotFieldList_ShowValuesAsP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_ShowValuesAsP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort A to Z.
        /// </summary>
        internal static string PivotFieldList_SortAtoZ {
            get {
                return ResourceManager.GetString("PivotFieldList_SortAtoZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Options.
        /// </summary>
        internal static string PivotFieldList_SortOptions {
            get {
                return ResourceManager.GetString("PivotFieldList_SortOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Sort: {0}.
        /// </summary>
        internal static string PivotFieldList_SortP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_SortP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Z to A.
        /// </summary>
        internal static string PivotFieldList_SortZtoA {
            get {
                return ResourceManager.GetString("PivotFieldList_SortZtoA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to String Format &quot;{0}&quot; is valid only for Date or Numeric indices.
        /// </summary>
        internal static string PivotFieldList_StringFormatDescription {
            get {
                return ResourceManager.GetString("PivotFieldList_StringFormatDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summarize Values By.
        /// </summary>
        internal static string PivotFieldList_SummarizeValuesBy {
            get {
                return ResourceManager.GetString("PivotFieldList_SummarizeValuesBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The action requires more recent information about the data.
        /// </summary>
        internal static string PivotFieldList_TheActionRequiresMoreRecentInformation {
            get {
                return ResourceManager.GetString("PivotFieldList_TheActionRequiresMoreRecentInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10: {0}.
        /// </summary>
        internal static string PivotFieldList_Top10FilterP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_Top10FilterP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Items.
        /// </summary>
        internal static string PivotFieldList_Top10Items {
            get {
                return ResourceManager.GetString("PivotFieldList_Top10Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 %.
        /// </summary>
        internal static string PivotFieldList_Top10Percent {
            get {
                return ResourceManager.GetString("PivotFieldList_Top10Percent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Sum.
        /// </summary>
        internal static string PivotFieldList_Top10Sum {
            get {
                return ResourceManager.GetString("PivotFieldList_Top10Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top items.
        /// </summary>
        internal static string PivotFieldList_TopItems {
            get {
                return ResourceManager.GetString("PivotFieldList_TopItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Ten Filter.
        /// </summary>
        internal static string PivotFieldList_TopTenFilter {
            get {
                return ResourceManager.GetString("PivotFieldList_TopTenFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        internal static string PivotFieldList_Update {
            get {
                return ResourceManager.GetString("PivotFieldList_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value Filter.
        /// </summary>
        internal static string PivotFieldList_ValueFilter {
            get {
                return ResourceManager.GetString("PivotFieldList_ValueFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value Filter: {0}.
        /// </summary>
        internal static string PivotFieldList_ValueFilterP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_ValueFilterP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value Summarization: {0}.
        /// </summary>
        internal static string PivotFieldList_ValueSummarizationP0 {
            get {
                return ResourceManager.GetString("PivotFieldList_ValueSummarizationP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Σ Values.
        /// </summary>
        internal static string PivotFiledList_Values {
            get {
                return ResourceManager.GetString("PivotFiledList_Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popup index is out of range..
        /// </summary>
        internal static string PopupIndexOutOfRange {
            get {
                return ResourceManager.GetString("PopupIndexOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position X:.
        /// </summary>
        internal static string PositionX {
            get {
                return ResourceManager.GetString("PositionX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Y:.
        /// </summary>
        internal static string PositionY {
            get {
                return ResourceManager.GetString("PositionY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Previous Appointment.
        /// </summary>
        internal static string PreviousAppointment {
            get {
                return ResourceManager.GetString("PreviousAppointment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string PrintPreview_Print {
            get {
                return ResourceManager.GetString("PrintPreview_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string PrintPreview_Settings {
            get {
                return ResourceManager.GetString("PrintPreview_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarter.
        /// </summary>
        internal static string Quarter {
            get {
                return ResourceManager.GetString("Quarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qtr.
        /// </summary>
        internal static string QuarterShort {
            get {
                return ResourceManager.GetString("QuarterShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ...
        /// </summary>
        internal static string RadDataPagerEllipsisString {
            get {
                return ResourceManager.GetString("RadDataPagerEllipsisString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to of.
        /// </summary>
        internal static string RadDataPagerOf {
            get {
                return ResourceManager.GetString("RadDataPagerOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page.
        /// </summary>
        internal static string RadDataPagerPage {
            get {
                return ResourceManager.GetString("RadDataPagerPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range of recurrence:.
        /// </summary>
        internal static string RangeOfRecurrence {
            get {
                return ResourceManager.GetString("RangeOfRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recur every.
        /// </summary>
        internal static string RecurEvery {
            get {
                return ResourceManager.GetString("RecurEvery", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recurrence pattern:.
        /// </summary>
        internal static string RecurrencePattern {
            get {
                return ResourceManager.GetString("RecurrencePattern", resourceCulture);
            }
        }

        internal static string RelationToolTip {
            get {
                return ResourceManager.GetString("RelationToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove &lt;b&gt;recurrence&lt;/b&gt;.
        /// </summary>
        internal static string RemoveRecurrence {
            get {
                return ResourceManager.GetString("RemoveRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset All.
        /// </summary>
        internal static string ResetAll {
            get {
                return ResourceManager.GetString("ResetAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resize this &lt;b&gt;occurrence&lt;/b&gt;only.
        /// </summary>
        internal static string ResizeOccurrence {
            get {
                return ResourceManager.GetString("ResizeOccurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are resizing a recurring item. What do you want to resize?.
        /// </summary>
        internal static string ResizeRecurringItemQuestion {
            get {
                return ResourceManager.GetString("ResizeRecurringItemQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resize the &lt;b&gt;series&lt;/b&gt;.
        /// </summary>
        internal static string ResizeSeries {
            get {
                return ResourceManager.GetString("ResizeSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This appointment is assigned to a resource, which is deleted or not found in the view API.
        /// </summary>
        internal static string ResourceEditingMessage {
            get {
                return ResourceManager.GetString("ResourceEditingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        internal static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return to the original occurrence.
        /// </summary>
        internal static string RestoreOriginalOccurrence {
            get {
                return ResourceManager.GetString("RestoreOriginalOccurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More.
        /// </summary>
        internal static string RibbonBarGalleryButtonMore {
            get {
                return ResourceManager.GetString("RibbonBarGalleryButtonMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scroll Down.
        /// </summary>
        internal static string RibbonBarGalleryButtonUpDown {
            get {
                return ResourceManager.GetString("RibbonBarGalleryButtonUpDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customize Quick Access Toolbar....
        /// </summary>
        internal static string RibbonBarQATCustomize {
            get {
                return ResourceManager.GetString("RibbonBarQATCustomize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimize the Ribbon.
        /// </summary>
        internal static string RibbonBarQATMinimize {
            get {
                return ResourceManager.GetString("RibbonBarQATMinimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Quick Access Toolbar above the Ribbon.
        /// </summary>
        internal static string RibbonBarQATShowAbove {
            get {
                return ResourceManager.GetString("RibbonBarQATShowAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Quick Access Toolbar below the Ribbon.
        /// </summary>
        internal static string RibbonBarQATShowBelow {
            get {
                return ResourceManager.GetString("RibbonBarQATShowBelow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to , .
        /// </summary>
        internal static string RibbonBarWindowTitleDivider {
            get {
                return ResourceManager.GetString("RibbonBarWindowTitleDivider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More.
        /// </summary>
        internal static string RibbonViewGalleryButtonMore {
            get {
                return ResourceManager.GetString("RibbonViewGalleryButtonMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scroll Down, .
        /// </summary>
        internal static string RibbonViewGalleryButtonUpDown {
            get {
                return ResourceManager.GetString("RibbonViewGalleryButtonUpDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customize Quick Access Toolbar....
        /// </summary>
        internal static string RibbonViewQATCustomize {
            get {
                return ResourceManager.GetString("RibbonViewQATCustomize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimize the Ribbon.
        /// </summary>
        internal static string RibbonViewQATMinimize {
            get {
                return ResourceManager.GetString("RibbonViewQATMinimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore the Ribbon.
        /// </summary>
        internal static string RibbonViewQATRestore {
            get {
                return ResourceManager.GetString("RibbonViewQATRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Quick Access Toolbar above the Ribbon.
        /// </summary>
        internal static string RibbonViewQATShowAbove {
            get {
                return ResourceManager.GetString("RibbonViewQATShowAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Quick Access Toolbar below the Ribbon.
        /// </summary>
        internal static string RibbonViewQATShowBelow {
            get {
                return ResourceManager.GetString("RibbonViewQATShowBelow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to , .
        /// </summary>
        internal static string RibbonViewWindowTitleDivider {
            get {
                return ResourceManager.GetString("RibbonViewWindowTitleDivider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation Angle:.
        /// </summary>
        internal static string RotationAngle {
            get {
                return ResourceManager.GetString("RotationAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save &amp; Close.
        /// </summary>
        internal static string SaveAndClose {
            get {
                return ResourceManager.GetString("SaveAndClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save and Close.
        /// </summary>
        internal static string SaveAndCloseCommandText {
            get {
                return ResourceManager.GetString("SaveAndCloseCommandText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save Appointment.
        /// </summary>
        internal static string SaveAppointment {
            get {
                return ResourceManager.GetString("SaveAppointment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save Recurrence.
        /// </summary>
        internal static string SaveRecurrence {
            get {
                return ResourceManager.GetString("SaveRecurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second.
        /// </summary>
        internal static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the current item.
        /// </summary>
        internal static string SelectCurrentItem {
            get {
                return ResourceManager.GetString("SelectCurrentItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the current unit.
        /// </summary>
        internal static string SelectCurrentUnit {
            get {
                return ResourceManager.GetString("SelectCurrentUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select View Definition:.
        /// </summary>
        internal static string SelectViewDefinition {
            get {
                return ResourceManager.GetString("SelectViewDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Day Mode.
        /// </summary>
        internal static string SetDayViewMode {
            get {
                return ResourceManager.GetString("SetDayViewMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Month Mode.
        /// </summary>
        internal static string SetMonthViewMode {
            get {
                return ResourceManager.GetString("SetMonthViewMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Timeline Mode.
        /// </summary>
        internal static string SetTimelineViewMode {
            get {
                return ResourceManager.GetString("SetTimelineViewMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Bottom.
        /// </summary>
        internal static string SettingsPane_AlignBottom {
            get {
                return ResourceManager.GetString("SettingsPane_AlignBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Center.
        /// </summary>
        internal static string SettingsPane_AlignCenter {
            get {
                return ResourceManager.GetString("SettingsPane_AlignCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Left.
        /// </summary>
        internal static string SettingsPane_AlignLeft {
            get {
                return ResourceManager.GetString("SettingsPane_AlignLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Middle.
        /// </summary>
        internal static string SettingsPane_AlignMiddle {
            get {
                return ResourceManager.GetString("SettingsPane_AlignMiddle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Right.
        /// </summary>
        internal static string SettingsPane_AlignRight {
            get {
                return ResourceManager.GetString("SettingsPane_AlignRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Top.
        /// </summary>
        internal static string SettingsPane_AlignTop {
            get {
                return ResourceManager.GetString("SettingsPane_AlignTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arrange.
        /// </summary>
        internal static string SettingsPane_ArrangeTab {
            get {
                return ResourceManager.GetString("SettingsPane_ArrangeTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bezier.
        /// </summary>
        internal static string SettingsPane_BezierConnectionType {
            get {
                return ResourceManager.GetString("SettingsPane_BezierConnectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color Styles.
        /// </summary>
        internal static string SettingsPane_ColorStyles {
            get {
                return ResourceManager.GetString("SettingsPane_ColorStyles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color.
        /// </summary>
        internal static string SettingsPane_ColorTab {
            get {
                return ResourceManager.GetString("SettingsPane_ColorTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection Type.
        /// </summary>
        internal static string SettingsPane_ConnectionTypeTab {
            get {
                return ResourceManager.GetString("SettingsPane_ConnectionTypeTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string SettingsPane_Copy {
            get {
                return ResourceManager.GetString("SettingsPane_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        internal static string SettingsPane_Cut {
            get {
                return ResourceManager.GetString("SettingsPane_Cut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string SettingsPane_Delete {
            get {
                return ResourceManager.GetString("SettingsPane_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string SettingsPane_GeneralTab {
            get {
                return ResourceManager.GetString("SettingsPane_GeneralTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geometry.
        /// </summary>
        internal static string SettingsPane_GeometryTab {
            get {
                return ResourceManager.GetString("SettingsPane_GeometryTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Back.
        /// </summary>
        internal static string SettingsPane_GoToBack {
            get {
                return ResourceManager.GetString("SettingsPane_GoToBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Front.
        /// </summary>
        internal static string SettingsPane_GoToFront {
            get {
                return ResourceManager.GetString("SettingsPane_GoToFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gradient Styles.
        /// </summary>
        internal static string SettingsPane_GradientStyles {
            get {
                return ResourceManager.GetString("SettingsPane_GradientStyles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group.
        /// </summary>
        internal static string SettingsPane_Group {
            get {
                return ResourceManager.GetString("SettingsPane_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        internal static string SettingsPane_HomeTab {
            get {
                return ResourceManager.GetString("SettingsPane_HomeTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opacity.
        /// </summary>
        internal static string SettingsPane_Opacity {
            get {
                return ResourceManager.GetString("SettingsPane_Opacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        internal static string SettingsPane_Paste {
            get {
                return ResourceManager.GetString("SettingsPane_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right-Angle.
        /// </summary>
        internal static string SettingsPane_RightAngleConnectionType {
            get {
                return ResourceManager.GetString("SettingsPane_RightAngleConnectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Round Angle.
        /// </summary>
        internal static string SettingsPane_RoundAngleConnectionType {
            get {
                return ResourceManager.GetString("SettingsPane_RoundAngleConnectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send Backward.
        /// </summary>
        internal static string SettingsPane_SendBackward {
            get {
                return ResourceManager.GetString("SettingsPane_SendBackward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send Forward.
        /// </summary>
        internal static string SettingsPane_SendForward {
            get {
                return ResourceManager.GetString("SettingsPane_SendForward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        internal static string SettingsPane_SizeTab {
            get {
                return ResourceManager.GetString("SettingsPane_SizeTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style.
        /// </summary>
        internal static string SettingsPane_StyleTab {
            get {
                return ResourceManager.GetString("SettingsPane_StyleTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        internal static string SettingsPane_TextTab {
            get {
                return ResourceManager.GetString("SettingsPane_TextTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungroup.
        /// </summary>
        internal static string SettingsPane_Ungroup {
            get {
                return ResourceManager.GetString("SettingsPane_Ungroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Week Mode.
        /// </summary>
        internal static string SetWeekViewMode {
            get {
                return ResourceManager.GetString("SetWeekViewMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show As:.
        /// </summary>
        internal static string ShowAs {
            get {
                return ResourceManager.GetString("ShowAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some cell has no spelling errors..
        /// </summary>
        internal static string SpellChecker_CellValidatingMessage {
            get {
                return ResourceManager.GetString("SpellChecker_CellValidatingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spell checking is complete..
        /// </summary>
        internal static string SpellChecker_SpellingCheckIsCompleteMessage {
            get {
                return ResourceManager.GetString("SpellChecker_SpellingCheckIsCompleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Office Excel.
        /// </summary>
        internal static string SpellChecker_SpellingCheckIsCompleteMessageHeader {
            get {
                return ResourceManager.GetString("SpellChecker_SpellingCheckIsCompleteMessageHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Borders.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_AllBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_AllBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borders.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_Borders {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_Borders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_BottomBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_BottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Draw Borders.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_DrawBorders {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_DrawBorders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_LeftBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_LeftBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line Color.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_LineColor {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_LineColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line Style.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_LineStyle {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_LineStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Borders....
        /// </summary>
        internal static string Spreadsheet_BorderMenu_MoreBorders {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_MoreBorders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_NoBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_NoBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outside Borders.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_OutsideBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_OutsideBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_RightBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_RightBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick Bottom Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_ThickBottomBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_ThickBottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick Box Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_ThickBoxBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_ThickBoxBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top and Bottom Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_TopAndBottomBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_TopAndBottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top and Thick Bottom Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_TopAndThickBottomBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_TopAndThickBottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top Border.
        /// </summary>
        internal static string Spreadsheet_BorderMenu_TopBorder {
            get {
                return ResourceManager.GetString("Spreadsheet_BorderMenu_TopBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to delete Theme &apos;{0}&apos;?.
        /// </summary>
        internal static string Spreadsheet_ColorGallery_ConfirmThemeColorsDelete {
            get {
                return ResourceManager.GetString("Spreadsheet_ColorGallery_ConfirmThemeColorsDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colors.
        /// </summary>
        internal static string Spreadsheet_ColorSelector_Colors {
            get {
                return ResourceManager.GetString("Spreadsheet_ColorSelector_Colors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Colors....
        /// </summary>
        internal static string Spreadsheet_ColorSelector_MoreColors {
            get {
                return ResourceManager.GetString("Spreadsheet_ColorSelector_MoreColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Office.
        /// </summary>
        internal static string Spreadsheet_ColorSelector_OfficeColors {
            get {
                return ResourceManager.GetString("Spreadsheet_ColorSelector_OfficeColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        internal static string Spreadsheet_CreateNewTheme_Custom {
            get {
                return ResourceManager.GetString("Spreadsheet_CreateNewTheme_Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accent&amp;1.
        /// </summary>
        internal static string Spreadsheet_CreateNewThemeColorsDialog_Accent1 {
            get {
                return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Accent1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accent&amp;2.
        /// </summary>
        internal static string Spreadsheet_CreateNewThemeColorsDialog_Accent2 {
            get {
                return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Accent2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accent&amp;3.
        /// </summary>
        internal static string Spreadsheet_CreateNewThemeColorsDialog_Accent3 {
            get {
                return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Accent3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accent&amp;4.
        /// </summary>
        internal static string Spreadsheet_CreateNewThemeColorsDialog_Accent4 {
            get {
                return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Accent4", resourceCulture);
            }
        }
    }
}
