/*
 * Exposes localized interface text as read-only static string properties, each fetching one entry
 * by key through the class's ResourceManager member with resourceCulture as the culture argument.
 * No property stores a value, so every read makes a fresh GetString call and the result follows
 * whatever resourceCulture holds at that moment. The keys cover document dialogs (tables, tab
 * stops, watermarks, protection, change tracking), drag-and-drop messages, durations, recurrence
 * editing, expander settings, expression editor categories, filter operators, fixed-document
 * search and grid view filtering. Each key literal repeats its property name character for
 * character, and each lookup depends on that literal matching a resource entry exactly.
 */
namespace TORBELOR.Windows.Controls {
    internal partial class Strings {
        
        /// <summary>
        /// The vertical-alignment heading and its three option labels, Bottom, Middle and Top, are
        /// four separate keys. Adding an option means adding a property here and a resource entry
        /// with the same key text.
        /// </summary>
        internal static string Documents_TableCellProperties_VerticalAlignment {
            get {
                // The key is a fixed literal, not built from the property name at run time.
                // Renaming the property alone leaves the lookup on the old key, and renaming the
                // key without changing the resources makes the lookup miss its entry.
                return ResourceManager.GetString("Documents_TableCellProperties_VerticalAlignment", resourceCulture);
            }
        }
        
        internal static string Documents_TableCellProperties_VerticalAlignment_Bottom {
            get {
                return ResourceManager.GetString("Documents_TableCellProperties_VerticalAlignment_Bottom", resourceCulture);
            }
        }
        
        internal static string Documents_TableCellProperties_VerticalAlignment_Middle {
            get {
                return ResourceManager.GetString("Documents_TableCellProperties_VerticalAlignment_Middle", resourceCulture);
            }
        }
        
        internal static string Documents_TableCellProperties_VerticalAlignment_Top {
            get {
                return ResourceManager.GetString("Documents_TableCellProperties_VerticalAlignment_Top", resourceCulture);
            }
        }
        
        /// <summary>
        /// The table-of-contents keys keep the lowercase "of" in "TableofContents". A key written
        /// with a capital O is a different string and would not reach these entries.
        /// </summary>
        internal static string Documents_TableofContentsDialog_CaptionLabel {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_CaptionLabel", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_General {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_General", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_Header {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_PrintPreview {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_PrintPreview", resourceCulture);
            }
        }
        
        /// <summary>
        /// PrintPreview and its Equation, Figure and Table variants are four independent keys. Each
        /// caption can be localized on its own, and editing one entry leaves the other three
        /// unchanged.
        /// </summary>
        internal static string Documents_TableofContentsDialog_PrintPreviewEquation {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_PrintPreviewEquation", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_PrintPreviewFigure {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_PrintPreviewFigure", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_PrintPreviewTable {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_PrintPreviewTable", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_RightAlignPageNumbers {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_RightAlignPageNumbers", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_ShowLevels {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_ShowLevels", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_ShowPageNumbers {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_ShowPageNumbers", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_TabLeader {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_TabLeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// TabLeaderNone is its own key. It is separate from the tab-stop dialog's None label
        /// further down, so the two texts can differ within a culture.
        /// </summary>
        internal static string Documents_TableofContentsDialog_TabLeaderNone {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_TabLeaderNone", resourceCulture);
            }
        }
        
        internal static string Documents_TableofContentsDialog_TOFTabHeader {
            get {
                return ResourceManager.GetString("Documents_TableofContentsDialog_TOFTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// These keys use the segment "TableProperties", while the dialog keys below use
        /// "TablePropertiesDialog". They are distinct key families, and no label is shared between
        /// them.
        /// </summary>
        internal static string Documents_TableProperties_Alignment {
            get {
                return ResourceManager.GetString("Documents_TableProperties_Alignment", resourceCulture);
            }
        }
        
        /// <summary>
        /// "DefaultCellPaddings" is plural in its key and "DefaultCellSpacing" is singular. Each
        /// getter passes its literal unchanged, so the resource entries must use the same spelling.
        /// </summary>
        internal static string Documents_TableProperties_DefaultCellPaddings {
            get {
                return ResourceManager.GetString("Documents_TableProperties_DefaultCellPaddings", resourceCulture);
            }
        }
        
        internal static string Documents_TableProperties_DefaultCellSpacing {
            get {
                return ResourceManager.GetString("Documents_TableProperties_DefaultCellSpacing", resourceCulture);
            }
        }
        
        internal static string Documents_TableProperties_Size {
            get {
                return ResourceManager.GetString("Documents_TableProperties_Size", resourceCulture);
            }
        }
        
        internal static string Documents_TableProperties_SpacingBetweenCells {
            get {
                return ResourceManager.GetString("Documents_TableProperties_SpacingBetweenCells", resourceCulture);
            }
        }
        
        internal static string Documents_TableProperties_TableDirection {
            get {
                return ResourceManager.GetString("Documents_TableProperties_TableDirection", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two direction labels sit under the TableDirection heading but are fetched
        /// independently. A problem with one entry affects only that label's lookup.
        /// </summary>
        internal static string Documents_TableProperties_TableDirection_LeftToRight {
            get {
                return ResourceManager.GetString("Documents_TableProperties_TableDirection_LeftToRight", resourceCulture);
            }
        }
        
        internal static string Documents_TableProperties_TableDirection_RightToLeft {
            get {
                return ResourceManager.GetString("Documents_TableProperties_TableDirection_RightToLeft", resourceCulture);
            }
        }
        
        internal static string Documents_TableProperties_TableIndent {
            get {
                return ResourceManager.GetString("Documents_TableProperties_TableIndent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cell, Column, Header and Table are four independent lookups. Reading several in a row
        /// makes one GetString call per read and keeps no result between reads.
        /// </summary>
        internal static string Documents_TablePropertiesDialog_Cell {
            get {
                return ResourceManager.GetString("Documents_TablePropertiesDialog_Cell", resourceCulture);
            }
        }
        
        internal static string Documents_TablePropertiesDialog_Column {
            get {
                return ResourceManager.GetString("Documents_TablePropertiesDialog_Column", resourceCulture);
            }
        }
        
        internal static string Documents_TablePropertiesDialog_Header {
            get {
                return ResourceManager.GetString("Documents_TablePropertiesDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_TablePropertiesDialog_Table {
            get {
                return ResourceManager.GetString("Documents_TablePropertiesDialog_Table", resourceCulture);
            }
        }
        
        /// <summary>
        /// InsertTable and TableSize are fetched separately. Any joining of the two into one line
        /// of text happens outside these getters, which return only the single stored value.
        /// </summary>
        internal static string Documents_TableSizePicker_InsertTable {
            get {
                return ResourceManager.GetString("Documents_TableSizePicker_InsertTable", resourceCulture);
            }
        }
        
        internal static string Documents_TableSizePicker_TableSize {
            get {
                return ResourceManager.GetString("Documents_TableSizePicker_TableSize", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_BuiltInOffice2010TablesHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_BuiltInOffice2010TablesHeader", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_CustomTablesHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_CustomTablesHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// The built-in and custom delete texts are separate keys, so the two confirmations can
        /// carry different wording. The caption is a third key, DeleteStyleDialogCaption, read on
        /// its own.
        /// </summary>
        internal static string Documents_TableStylesGallery_DeleteBuiltInStyleDialogText {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_DeleteBuiltInStyleDialogText", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_DeleteCustomStyleDialogText {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_DeleteCustomStyleDialogText", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_DeleteStyleDialogCaption {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_DeleteStyleDialogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Delete, Modify and New popup-menu headers are each a whole entry. No getter here
        /// builds a header from a verb and a shared noun, so every menu label must exist in full in
        /// the resources.
        /// </summary>
        internal static string Documents_TableStylesGallery_DeleteTableStylePopupMenuItemHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_DeleteTableStylePopupMenuItemHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Grid, List and Plain headers, like the Custom header above, are separate keys with
        /// no shared lookup. A new gallery category needs its own property and resource entry.
        /// </summary>
        internal static string Documents_TableStylesGallery_GridTablesHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_GridTablesHeader", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_ListTablesHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_ListTablesHeader", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_ModifyTableStylePopupMenuItemHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_ModifyTableStylePopupMenuItemHeader", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_NewTableStylePopupMenuItemHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_NewTableStylePopupMenuItemHeader", resourceCulture);
            }
        }
        
        internal static string Documents_TableStylesGallery_PlainTablesHeader {
            get {
                return ResourceManager.GetString("Documents_TableStylesGallery_PlainTablesHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// Left, Center, Right and Decimal are plain label strings and carry no alignment value.
        /// Mapping a label to an actual alignment is done wherever these labels are read.
        /// </summary>
        internal static string Documents_TabStopsPropertiesDialog_Alignment {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Alignment", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Center {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Center", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Clear {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Clear", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_ClearAll {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_ClearAll", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Decimal {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Decimal", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_DefaultTabStop {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_DefaultTabStop", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Header {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Header", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the capital V in "InValidTabStop" exactly as written. A lookup with
        /// "InvalidTabStop" would be a different key.
        /// </summary>
        internal static string Documents_TabStopsPropertiesDialog_InValidTabStop {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_InValidTabStop", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Leader {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Leader", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Left {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Left", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_None {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_None", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter applies no string formatting. Any substitution into this message text has to
        /// be done by the code that reads it.
        /// </summary>
        internal static string Documents_TabStopsPropertiesDialog_ProblemRemovingTabStop {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_ProblemRemovingTabStop", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Right {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Right", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_Set {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_Set", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other tab-stop keys, these are read fresh on each access. A change of
        /// resourceCulture shows up on the next read without any reset.
        /// </summary>
        internal static string Documents_TabStopsPropertiesDialog_TabsToBeCleared {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_TabsToBeCleared", resourceCulture);
            }
        }
        
        internal static string Documents_TabStopsPropertiesDialog_TabStopPosition {
            get {
                return ResourceManager.GetString("Documents_TabStopsPropertiesDialog_TabStopPosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// ThickLine here and WaveLine further down are decoration labels under different prefixes,
        /// ThickLineDecoration and WaveDecoration. No prefix constant is shared; each getter spells
        /// its key in full.
        /// </summary>
        internal static string Documents_ThickLineDecoration_ThickLine {
            get {
                return ResourceManager.GetString("Documents_ThickLineDecoration_ThickLine", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two continue-searching texts are separate keys, one for each direction. The getter
        /// does not choose between them, so the reader must use the property that matches the
        /// direction it searched.
        /// </summary>
        internal static string Documents_TrackChanges_ContinueSearchingFromBeginning {
            get {
                return ResourceManager.GetString("Documents_TrackChanges_ContinueSearchingFromBeginning", resourceCulture);
            }
        }
        
        internal static string Documents_TrackChanges_ContinueSearchingFromEnd {
            get {
                return ResourceManager.GetString("Documents_TrackChanges_ContinueSearchingFromEnd", resourceCulture);
            }
        }
        
        internal static string Documents_TrackChanges_NoChanges {
            get {
                return ResourceManager.GetString("Documents_TrackChanges_NoChanges", resourceCulture);
            }
        }
        
        /// <summary>
        /// UntrackableChange and UntrackableChangeTitle split the body text and the title into two
        /// entries, each with its own lookup.
        /// </summary>
        internal static string Documents_TrackChanges_UntrackableChange {
            get {
                return ResourceManager.GetString("Documents_TrackChanges_UntrackableChange", resourceCulture);
            }
        }
        
        internal static string Documents_TrackChanges_UntrackableChangeTitle {
            get {
                return ResourceManager.GetString("Documents_TrackChanges_UntrackableChangeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three unprotect-dialog keys hold the prompt, the header and the incorrect-password
        /// message. These getters only return text and handle no password.
        /// </summary>
        internal static string Documents_UnprotectDocumentDialog_EnterPassword {
            get {
                return ResourceManager.GetString("Documents_UnprotectDocumentDialog_EnterPassword", resourceCulture);
            }
        }
        
        internal static string Documents_UnprotectDocumentDialog_Header {
            get {
                return ResourceManager.GetString("Documents_UnprotectDocumentDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_UnprotectDocumentDialog_IncorrectPassword {
            get {
                return ResourceManager.GetString("Documents_UnprotectDocumentDialog_IncorrectPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Watermark keys add a further segment, "Buttons" or "TextSettings", between the dialog
        /// name and the label. That segment is only part of the literal key and means nothing else
        /// to the lookup.
        /// </summary>
        internal static string Documents_WatermarkSettingsDialog_Buttons_InsertPicture {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_Buttons_InsertPicture", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_Header {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_NoWatermark {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_NoWatermark", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_PictureWatermark {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_PictureWatermark", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_Text {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_Text", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Color {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Color", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Font {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Font", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Layout {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Layout", resourceCulture);
            }
        }
        
        /// <summary>
        /// LayoutDiagonal and LayoutHorizontal are the option labels under the Layout heading. The
        /// set of options offered as text is fixed by which properties exist.
        /// </summary>
        internal static string Documents_WatermarkSettingsDialog_TextSettings_LayoutDiagonal {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_LayoutDiagonal", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_LayoutHorizontal {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_LayoutHorizontal", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Semitransparent {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Semitransparent", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Size {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Size", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Text {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Text", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextSettings_Transparency {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextSettings_Transparency", resourceCulture);
            }
        }
        
        internal static string Documents_WatermarkSettingsDialog_TextWatermark {
            get {
                return ResourceManager.GetString("Documents_WatermarkSettingsDialog_TextWatermark", resourceCulture);
            }
        }
        
        internal static string Documents_WaveDecoration_WaveLine {
            get {
                return ResourceManager.GetString("Documents_WaveDecoration_WaveLine", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here keys drop the Documents_ prefix. Drag_Appointment and
        /// Drag_NumberOfAppointments use an underscore, while the DragDrop, Dragging and
        /// DragRecurring keys do not; each getter uses its own spelling exactly.
        /// </summary>
        internal static string Drag_Appointment {
            get {
                return ResourceManager.GetString("Drag_Appointment", resourceCulture);
            }
        }
        
        /// <summary>
        /// The count text is returned unformatted. If the stored text expects a number to be
        /// inserted, the caller does the inserting.
        /// </summary>
        internal static string Drag_NumberOfAppointments {
            get {
                return ResourceManager.GetString("Drag_NumberOfAppointments", resourceCulture);
            }
        }
        
        internal static string DragDropMissingAdornerLayer {
            get {
                return ResourceManager.GetString("DragDropMissingAdornerLayer", resourceCulture);
            }
        }
        
        internal static string DragDropOccurrence {
            get {
                return ResourceManager.GetString("DragDropOccurrence", resourceCulture);
            }
        }
        
        internal static string DragDropSeries {
            get {
                return ResourceManager.GetString("DragDropSeries", resourceCulture);
            }
        }
        
        internal static string DraggingItem {
            get {
                return ResourceManager.GetString("DraggingItem", resourceCulture);
            }
        }
        
        internal static string DraggingItemBefore {
            get {
                return ResourceManager.GetString("DraggingItemBefore", resourceCulture);
            }
        }
        
        /// <summary>
        /// DragRecurringItemQuestion and DragRecurringWarning are separate texts, and fetching one
        /// does not fetch the other.
        /// </summary>
        internal static string DragRecurringItemQuestion {
            get {
                return ResourceManager.GetString("DragRecurringItemQuestion", resourceCulture);
            }
        }
        
        internal static string DragRecurringWarning {
            get {
                return ResourceManager.GetString("DragRecurringWarning", resourceCulture);
            }
        }
        
        internal static string DrawRelationFrom {
            get {
                return ResourceManager.GetString("DrawRelationFrom", resourceCulture);
            }
        }
        
        internal static string DrawRelationTo {
            get {
                return ResourceManager.GetString("DrawRelationTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter adds no punctuation. The "Colon" in the key is only part of the key, and the
        /// stored text is returned exactly as held.
        /// </summary>
        internal static string DurationColon {
            get {
                return ResourceManager.GetString("DurationColon", resourceCulture);
            }
        }
        
        /// <summary>
        /// Units come in singular and plural pairs: Day/Days, Hour/Hours, Minute/Minutes and
        /// Week/Weeks. These getters never look at a count, so the reader picks the property that
        /// fits the number it is showing.
        /// </summary>
        internal static string DurationDay {
            get {
                return ResourceManager.GetString("DurationDay", resourceCulture);
            }
        }
        
        internal static string DurationDays {
            get {
                return ResourceManager.GetString("DurationDays", resourceCulture);
            }
        }
        
        internal static string DurationHour {
            get {
                return ResourceManager.GetString("DurationHour", resourceCulture);
            }
        }
        
        internal static string DurationHours {
            get {
                return ResourceManager.GetString("DurationHours", resourceCulture);
            }
        }
        
        internal static string DurationMinute {
            get {
                return ResourceManager.GetString("DurationMinute", resourceCulture);
            }
        }
        
        internal static string DurationMinutes {
            get {
                return ResourceManager.GetString("DurationMinutes", resourceCulture);
            }
        }
        
        internal static string DurationWeek {
            get {
                return ResourceManager.GetString("DurationWeek", resourceCulture);
            }
        }
        
        internal static string DurationWeeks {
            get {
                return ResourceManager.GetString("DurationWeeks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five Edit keys are distinct entries. EditRecurrence and EditRecurrenceCommandText
        /// are stored separately, so their texts can differ.
        /// </summary>
        internal static string EditAppointment {
            get {
                return ResourceManager.GetString("EditAppointment", resourceCulture);
            }
        }
        
        internal static string EditImage {
            get {
                return ResourceManager.GetString("EditImage", resourceCulture);
            }
        }
        
        internal static string EditParentAppointment {
            get {
                return ResourceManager.GetString("EditParentAppointment", resourceCulture);
            }
        }
        
        internal static string EditRecurrence {
            get {
                return ResourceManager.GetString("EditRecurrence", resourceCulture);
            }
        }
        
        internal static string EditRecurrenceCommandText {
            get {
                return ResourceManager.GetString("EditRecurrenceCommandText", resourceCulture);
            }
        }
        
        internal static string EditRecurrenceRule {
            get {
                return ResourceManager.GetString("EditRecurrenceRule", resourceCulture);
            }
        }
        
        /// <summary>
        /// End, EndAfter, EndBy, EndColon and EndTime share a prefix but are unrelated lookups.
        /// EndColon is its own stored text, not End with punctuation added here.
        /// </summary>
        internal static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        internal static string EndAfter {
            get {
                return ResourceManager.GetString("EndAfter", resourceCulture);
            }
        }
        
        internal static string EndBy {
            get {
                return ResourceManager.GetString("EndBy", resourceCulture);
            }
        }
        
        internal static string EndColon {
            get {
                return ResourceManager.GetString("EndColon", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is message text only; the getter makes no date comparison.
        /// </summary>
        internal static string EndDateBeforeStart {
            get {
                return ResourceManager.GetString("EndDateBeforeStart", resourceCulture);
            }
        }
        
        internal static string EndTime {
            get {
                return ResourceManager.GetString("EndTime", resourceCulture);
            }
        }
        
        internal static string EnterDate {
            get {
                return ResourceManager.GetString("EnterDate", resourceCulture);
            }
        }
        
        internal static string EnterTime {
            get {
                return ResourceManager.GetString("EnterTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// Error and Event have no group prefix. Each of these names can therefore belong to only
        /// one entry in the whole resource set.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every, EveryDay and EveryWeekday are three separate entries. None is built from another,
        /// so EveryDay is not Every joined to a day label.
        /// </summary>
        internal static string Every {
            get {
                return ResourceManager.GetString("Every", resourceCulture);
            }
        }
        
        internal static string EveryDay {
            get {
                return ResourceManager.GetString("EveryDay", resourceCulture);
            }
        }
        
        internal static string EveryWeekday {
            get {
                return ResourceManager.GetString("EveryWeekday", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Expander keys name settings such as click mode, direction, templates and header
        /// alignments. Here they are only text lookups, and the getters read or set no expander
        /// property.
        /// </summary>
        internal static string ExpanderClickMode {
            get {
                return ResourceManager.GetString("ExpanderClickMode", resourceCulture);
            }
        }
        
        internal static string ExpanderDecoratorTemplate {
            get {
                return ResourceManager.GetString("ExpanderDecoratorTemplate", resourceCulture);
            }
        }
        
        internal static string ExpanderExpandDirection {
            get {
                return ResourceManager.GetString("ExpanderExpandDirection", resourceCulture);
            }
        }
        
        internal static string ExpanderHeaderControlTemplate {
            get {
                return ResourceManager.GetString("ExpanderHeaderControlTemplate", resourceCulture);
            }
        }
        
        internal static string ExpanderHorizontalHeaderAlignment {
            get {
                return ResourceManager.GetString("ExpanderHorizontalHeaderAlignment", resourceCulture);
            }
        }
        
        internal static string ExpanderIsAnimated {
            get {
                return ResourceManager.GetString("ExpanderIsAnimated", resourceCulture);
            }
        }
        
        internal static string ExpanderIsExpanded {
            get {
                return ResourceManager.GetString("ExpanderIsExpanded", resourceCulture);
            }
        }
        
        /// <summary>
        /// There is one template key per direction: Down, Left, Right and Up. Another direction
        /// would need its own property and entry.
        /// </summary>
        internal static string ExpanderTemplateDown {
            get {
                return ResourceManager.GetString("ExpanderTemplateDown", resourceCulture);
            }
        }
        
        internal static string ExpanderTemplateLeft {
            get {
                return ResourceManager.GetString("ExpanderTemplateLeft", resourceCulture);
            }
        }
        
        internal static string ExpanderTemplateRight {
            get {
                return ResourceManager.GetString("ExpanderTemplateRight", resourceCulture);
            }
        }
        
        internal static string ExpanderTemplateUp {
            get {
                return ResourceManager.GetString("ExpanderTemplateUp", resourceCulture);
            }
        }
        
        internal static string ExpanderVerticalHeaderAlignment {
            get {
                return ResourceManager.GetString("ExpanderVerticalHeaderAlignment", resourceCulture);
            }
        }
        
        internal static string ExpandHierarchyItem {
            get {
                return ResourceManager.GetString("ExpandHierarchyItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ExpressionEditor keys are category labels plus one command description. Each
        /// category text is a separate lookup, and the order of these properties has no effect on
        /// any list built from them.
        /// </summary>
        internal static string ExpressionEditor_Aggregate {
            get {
                return ResourceManager.GetString("ExpressionEditor_Aggregate", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Constants {
            get {
                return ResourceManager.GetString("ExpressionEditor_Constants", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_DateTime {
            get {
                return ResourceManager.GetString("ExpressionEditor_DateTime", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Fields {
            get {
                return ResourceManager.GetString("ExpressionEditor_Fields", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Functions {
            get {
                return ResourceManager.GetString("ExpressionEditor_Functions", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_InsertTextCommand_Description {
            get {
                return ResourceManager.GetString("ExpressionEditor_InsertTextCommand_Description", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Logical {
            get {
                return ResourceManager.GetString("ExpressionEditor_Logical", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Math {
            get {
                return ResourceManager.GetString("ExpressionEditor_Math", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Operators {
            get {
                return ResourceManager.GetString("ExpressionEditor_Operators", resourceCulture);
            }
        }
        
        internal static string ExpressionEditor_Other {
            get {
                return ResourceManager.GetString("ExpressionEditor_Other", resourceCulture);
            }
        }
        
        internal static string ExtendSelectionToCurrentUnit {
            get {
                return ResourceManager.GetString("ExtendSelectionToCurrentUnit", resourceCulture);
            }
        }
        
        internal static string f {
            get {
                return ResourceManager.GetString("f", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Filter keys give operator names as text only. The getters carry no operator value or
        /// comparison logic, and FilterAnd and FilterOr are plain labels like the rest.
        /// </summary>
        internal static string FilterAnd {
            get {
                return ResourceManager.GetString("FilterAnd", resourceCulture);
            }
        }
        
        internal static string FilterContains {
            get {
                return ResourceManager.GetString("FilterContains", resourceCulture);
            }
        }
        
        internal static string FilterDoesNotContain {
            get {
                return ResourceManager.GetString("FilterDoesNotContain", resourceCulture);
            }
        }
        
        internal static string FilterEditorFormatExceptionMessage {
            get {
                return ResourceManager.GetString("FilterEditorFormatExceptionMessage", resourceCulture);
            }
        }
        
        internal static string FilterEndsWith {
            get {
                return ResourceManager.GetString("FilterEndsWith", resourceCulture);
            }
        }
        
        /// <summary>
        /// Positive and negative forms are stored as separate entries:
        /// IsContainedIn/IsNotContainedIn, IsEmpty/IsNotEmpty, IsEqualTo/IsNotEqualTo and
        /// IsNull/IsNotNull. No negation word is added to a single text here.
        /// </summary>
        internal static string FilterIsContainedIn {
            get {
                return ResourceManager.GetString("FilterIsContainedIn", resourceCulture);
            }
        }
        
        internal static string FilterIsEmpty {
            get {
                return ResourceManager.GetString("FilterIsEmpty", resourceCulture);
            }
        }
        
        internal static string FilterIsEqualTo {
            get {
                return ResourceManager.GetString("FilterIsEqualTo", resourceCulture);
            }
        }
        
        internal static string FilterIsGreaterThan {
            get {
                return ResourceManager.GetString("FilterIsGreaterThan", resourceCulture);
            }
        }
        
        internal static string FilterIsGreaterThanOrEqualTo {
            get {
                return ResourceManager.GetString("FilterIsGreaterThanOrEqualTo", resourceCulture);
            }
        }
        
        internal static string FilterIsLessThan {
            get {
                return ResourceManager.GetString("FilterIsLessThan", resourceCulture);
            }
        }
        
        internal static string FilterIsLessThanOrEqualTo {
            get {
                return ResourceManager.GetString("FilterIsLessThanOrEqualTo", resourceCulture);
            }
        }
        
        internal static string FilterIsNotContainedIn {
            get {
                return ResourceManager.GetString("FilterIsNotContainedIn", resourceCulture);
            }
        }
        
        internal static string FilterIsNotEmpty {
            get {
                return ResourceManager.GetString("FilterIsNotEmpty", resourceCulture);
            }
        }
        
        internal static string FilterIsNotEqualTo {
            get {
                return ResourceManager.GetString("FilterIsNotEqualTo", resourceCulture);
            }
        }
        
        internal static string FilterIsNotNull {
            get {
                return ResourceManager.GetString("FilterIsNotNull", resourceCulture);
            }
        }
        
        internal static string FilterIsNull {
            get {
                return ResourceManager.GetString("FilterIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        /// FilterMatchCase is a label only. Whether a filter compares with case is decided where
        /// the filter runs, not in this getter.
        /// </summary>
        internal static string FilterMatchCase {
            get {
                return ResourceManager.GetString("FilterMatchCase", resourceCulture);
            }
        }
        
        internal static string FilterOr {
            get {
                return ResourceManager.GetString("FilterOr", resourceCulture);
            }
        }
        
        internal static string FilterStartsWith {
            get {
                return ResourceManager.GetString("FilterStartsWith", resourceCulture);
            }
        }
        
        /// <summary>
        /// First and Fourth are each their own key. No getter here builds an ordinal word from a
        /// number.
        /// </summary>
        internal static string First {
            get {
                return ResourceManager.GetString("First", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two document-edge messages, for the beginning and the end, are separate keys, so
        /// each search direction reports with its own text.
        /// </summary>
        internal static string FixedDocumentViewers_BeginningOfDocumentReachedMessage {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_BeginningOfDocumentReachedMessage", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_CaseSensitive {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_CaseSensitive", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_EndOfDocumentReachedMessage {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_EndOfDocumentReachedMessage", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_FindDialogHeader {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_FindDialogHeader", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_FindNext {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_FindNext", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_FindPrevious {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_FindPrevious", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_Options {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_Options", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_SearchInTheDocument {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_SearchInTheDocument", resourceCulture);
            }
        }
        
        /// <summary>
        /// UseRegularExpression, CaseSensitive and WholeWordsOnly are option labels. The getters do
        /// no searching and hold no option state.
        /// </summary>
        internal static string FixedDocumentViewers_UseRegularExpression {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_UseRegularExpression", resourceCulture);
            }
        }
        
        internal static string FixedDocumentViewers_WholeWordsOnly {
            get {
                return ResourceManager.GetString("FixedDocumentViewers_WholeWordsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        /// Floating and Free, like Error and Event, are bare keys with no group prefix and are
        /// looked up exactly as written.
        /// </summary>
        internal static string Floating {
            get {
                return ResourceManager.GetString("Floating", resourceCulture);
            }
        }
        
        internal static string Fourth {
            get {
                return ResourceManager.GetString("Fourth", resourceCulture);
            }
        }
        
        internal static string Free {
            get {
                return ResourceManager.GetString("Free", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GridView keys keep their own copies of filter texts, such as GridViewFilterAnd and
        /// GridViewFilterContains, apart from FilterAnd and FilterContains above. Changing one
        /// entry leaves the other unchanged.
        /// </summary>
        internal static string GridViewAlwaysVisibleNewRow {
            get {
                return ResourceManager.GetString("GridViewAlwaysVisibleNewRow", resourceCulture);
            }
        }
        
        internal static string GridViewClearFilter {
            get {
                return ResourceManager.GetString("GridViewClearFilter", resourceCulture);
            }
        }
        
        internal static string GridViewFilter {
            get {
                return ResourceManager.GetString("GridViewFilter", resourceCulture);
            }
        }
        
        internal static string GridViewFilterAnd {
            get {
                return ResourceManager.GetString("GridViewFilterAnd", resourceCulture);
            }
        }
        
        internal static string GridViewFilterContains {
            get {
                return ResourceManager.GetString("GridViewFilterContains", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in "Null", but the getter treats it like every other entry. It returns
        /// whatever GetString gives for that literal, with no special handling of null.
        /// </summary>
        internal static string GridViewFilterDistinctValueNull {
            get {
                return ResourceManager.GetString("GridViewFilterDistinctValueNull", resourceCulture);
            }
        }
    }
}
