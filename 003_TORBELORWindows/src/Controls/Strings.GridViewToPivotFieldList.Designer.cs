namespace TORBELOR.Windows.Controls {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Strings {

        /// <summary>
        ///   Looks up a localized string similar to &lt;(Empty String)&gt;.
        /// </summary>
        internal static string GridViewFilterDistinctValueStringEmpty {
            get {
                return ResourceManager.GetString("GridViewFilterDistinctValueStringEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to does not contain.
        /// </summary>
        internal static string GridViewFilterDoesNotContain {
            get {
                return ResourceManager.GetString("GridViewFilterDoesNotContain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ends with.
        /// </summary>
        internal static string GridViewFilterEndsWith {
            get {
                return ResourceManager.GetString("GridViewFilterEndsWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is contained in.
        /// </summary>
        internal static string GridViewFilterIsContainedIn {
            get {
                return ResourceManager.GetString("GridViewFilterIsContainedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is empty.
        /// </summary>
        internal static string GridViewFilterIsEmpty {
            get {
                return ResourceManager.GetString("GridViewFilterIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is equal to.
        /// </summary>
        internal static string GridViewFilterIsEqualTo {
            get {
                return ResourceManager.GetString("GridViewFilterIsEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is false.
        /// </summary>
        internal static string GridViewFilterIsFalse {
            get {
                return ResourceManager.GetString("GridViewFilterIsFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is greater than.
        /// </summary>
        internal static string GridViewFilterIsGreaterThan {
            get {
                return ResourceManager.GetString("GridViewFilterIsGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is greater than or equal to.
        /// </summary>
        internal static string GridViewFilterIsGreaterThanOrEqualTo {
            get {
                return ResourceManager.GetString("GridViewFilterIsGreaterThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is less than.
        /// </summary>
        internal static string GridViewFilterIsLessThan {
            get {
                return ResourceManager.GetString("GridViewFilterIsLessThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is less than or equal to.
        /// </summary>
        internal static string GridViewFilterIsLessThanOrEqualTo {
            get {
                return ResourceManager.GetString("GridViewFilterIsLessThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not contained in.
        /// </summary>
        internal static string GridViewFilterIsNotContainedIn {
            get {
                return ResourceManager.GetString("GridViewFilterIsNotContainedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not empty.
        /// </summary>
        internal static string GridViewFilterIsNotEmpty {
            get {
                return ResourceManager.GetString("GridViewFilterIsNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not equal to.
        /// </summary>
        internal static string GridViewFilterIsNotEqualTo {
            get {
                return ResourceManager.GetString("GridViewFilterIsNotEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not null.
        /// </summary>
        internal static string GridViewFilterIsNotNull {
            get {
                return ResourceManager.GetString("GridViewFilterIsNotNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is null.
        /// </summary>
        internal static string GridViewFilterIsNull {
            get {
                return ResourceManager.GetString("GridViewFilterIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is true.
        /// </summary>
        internal static string GridViewFilterIsTrue {
            get {
                return ResourceManager.GetString("GridViewFilterIsTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match case.
        /// </summary>
        internal static string GridViewFilterMatchCase {
            get {
                return ResourceManager.GetString("GridViewFilterMatchCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Or.
        /// </summary>
        internal static string GridViewFilterOr {
            get {
                return ResourceManager.GetString("GridViewFilterOr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Select All).
        /// </summary>
        internal static string GridViewFilterSelectAll {
            get {
                return ResourceManager.GetString("GridViewFilterSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show rows with value that.
        /// </summary>
        internal static string GridViewFilterShowRowsWithValueThat {
            get {
                return ResourceManager.GetString("GridViewFilterShowRowsWithValueThat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to starts with.
        /// </summary>
        internal static string GridViewFilterStartsWith {
            get {
                return ResourceManager.GetString("GridViewFilterStartsWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drag a column header here to group by that column.
        /// </summary>
        internal static string GridViewGroupPanelText {
            get {
                return ResourceManager.GetString("GridViewGroupPanelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group By.
        /// </summary>
        internal static string GridViewGroupPanelTopText {
            get {
                return ResourceManager.GetString("GridViewGroupPanelTopText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grouped By.
        /// </summary>
        internal static string GridViewGroupPanelTopTextGrouped {
            get {
                return ResourceManager.GetString("GridViewGroupPanelTopTextGrouped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets the content of the header.
        /// </summary>
        internal static string HeaderContentControl_Header_Description {
            get {
                return ResourceManager.GetString("HeaderContentControl_Header_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets the data template used to display the content of the control&apos;s header.
        /// </summary>
        internal static string HeaderedContentControl_HeaderTemplate_Description {
            get {
                return ResourceManager.GetString("HeaderedContentControl_HeaderTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} has not been passed a DataTemplate. It will fall back to display as string.
        /// </summary>
        internal static string HeaderedContnetControl_OnHasHeaderChanged {
            get {
                return ResourceManager.GetString("HeaderedContnetControl_OnHasHeaderChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets a value that represents the header of the System.Windows.Controls.Headereditemsontrol.
        /// </summary>
        internal static string HeaderedItemsControlHeaderDescription {
            get {
                return ResourceManager.GetString("HeaderedItemsControlHeaderDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height:.
        /// </summary>
        internal static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide.
        /// </summary>
        internal static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High importance.
        /// </summary>
        internal static string HighImportance {
            get {
                return ResourceManager.GetString("HighImportance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hourly.
        /// </summary>
        internal static string Hourly {
            get {
                return ResourceManager.GetString("Hourly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hour(s).
        /// </summary>
        internal static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Component can&apos;t be initialized without a live Dispatcher, ie. this.
        /// </summary>
        internal static string HtmlPlaceholderWindowlessMessage {
            get {
                return ResourceManager.GetString("HtmlPlaceholderWindowlessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust.
        /// </summary>
        internal static string ImageEditor_Adjust {
            get {
                return ResourceManager.GetString("ImageEditor_Adjust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amount:.
        /// </summary>
        internal static string ImageEditor_Amount {
            get {
                return ResourceManager.GetString("ImageEditor_Amount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Background:.
        /// </summary>
        internal static string ImageEditor_Background {
            get {
                return ResourceManager.GetString("ImageEditor_Background", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Border Color:.
        /// </summary>
        internal static string ImageEditor_BorderColor {
            get {
                return ResourceManager.GetString("ImageEditor_BorderColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Border Thickness:.
        /// </summary>
        internal static string ImageEditor_BorderThickness {
            get {
                return ResourceManager.GetString("ImageEditor_BorderThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canvas Resize.
        /// </summary>
        internal static string ImageEditor_CanvasResize {
            get {
                return ResourceManager.GetString("ImageEditor_CanvasResize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canvas Size.
        /// </summary>
        internal static string ImageEditor_CanvasSize {
            get {
                return ResourceManager.GetString("ImageEditor_CanvasSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crop.
        /// </summary>
        internal static string ImageEditor_Crop {
            get {
                return ResourceManager.GetString("ImageEditor_Crop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Draw Text.
        /// </summary>
        internal static string ImageEditor_DrawText {
            get {
                return ResourceManager.GetString("ImageEditor_DrawText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your Text Here.
        /// </summary>
        internal static string ImageEditor_DrawText_YourTextHere {
            get {
                return ResourceManager.GetString("ImageEditor_DrawText_YourTextHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blur.
        /// </summary>
        internal static string ImageEditor_Effect_Blur {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_Blur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brightness.
        /// </summary>
        internal static string ImageEditor_Effect_Brightness {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_Brightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrast Adjust.
        /// </summary>
        internal static string ImageEditor_Effect_ContrastAdjust {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_ContrastAdjust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hue Shift.
        /// </summary>
        internal static string ImageEditor_Effect_HueShift {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_HueShift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert Colors.
        /// </summary>
        internal static string ImageEditor_Effect_InvertColors {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_InvertColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturation.
        /// </summary>
        internal static string ImageEditor_Effect_Saturation {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_Saturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sharpen.
        /// </summary>
        internal static string ImageEditor_Effect_Sharpen {
            get {
                return ResourceManager.GetString("ImageEditor_Effect_Sharpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Effects.
        /// </summary>
        internal static string ImageEditor_Effects {
            get {
                return ResourceManager.GetString("ImageEditor_Effects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flip Horizontal.
        /// </summary>
        internal static string ImageEditor_FlipHorizontal {
            get {
                return ResourceManager.GetString("ImageEditor_FlipHorizontal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flip Vertical.
        /// </summary>
        internal static string ImageEditor_FlipVertical {
            get {
                return ResourceManager.GetString("ImageEditor_FlipVertical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font Size:.
        /// </summary>
        internal static string ImageEditor_FontSize {
            get {
                return ResourceManager.GetString("ImageEditor_FontSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string ImageEditor_Height {
            get {
                return ResourceManager.GetString("ImageEditor_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal Position:.
        /// </summary>
        internal static string ImageEditor_HorizontalPosition {
            get {
                return ResourceManager.GetString("ImageEditor_HorizontalPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Alignment.
        /// </summary>
        internal static string ImageEditor_ImageAlignment {
            get {
                return ResourceManager.GetString("ImageEditor_ImageAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Preview.
        /// </summary>
        internal static string ImageEditor_ImagePreview {
            get {
                return ResourceManager.GetString("ImageEditor_ImagePreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Size.
        /// </summary>
        internal static string ImageEditor_ImageSize {
            get {
                return ResourceManager.GetString("ImageEditor_ImageSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        internal static string ImageEditor_Open {
            get {
                return ResourceManager.GetString("ImageEditor_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        internal static string ImageEditor_Options {
            get {
                return ResourceManager.GetString("ImageEditor_Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preserve aspect ratio.
        /// </summary>
        internal static string ImageEditor_PreserveAspectRatio {
            get {
                return ResourceManager.GetString("ImageEditor_PreserveAspectRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius:.
        /// </summary>
        internal static string ImageEditor_Radius {
            get {
                return ResourceManager.GetString("ImageEditor_Radius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        internal static string ImageEditor_Redo {
            get {
                return ResourceManager.GetString("ImageEditor_Redo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relative size.
        /// </summary>
        internal static string ImageEditor_RelativeSize {
            get {
                return ResourceManager.GetString("ImageEditor_RelativeSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resize.
        /// </summary>
        internal static string ImageEditor_Resize {
            get {
                return ResourceManager.GetString("ImageEditor_Resize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotate 180 Degrees.
        /// </summary>
        internal static string ImageEditor_Rotate180 {
            get {
                return ResourceManager.GetString("ImageEditor_Rotate180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotate 270 Degrees.
        /// </summary>
        internal static string ImageEditor_Rotate270 {
            get {
                return ResourceManager.GetString("ImageEditor_Rotate270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotate 90 Degrees.
        /// </summary>
        internal static string ImageEditor_Rotate90 {
            get {
                return ResourceManager.GetString("ImageEditor_Rotate90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation.
        /// </summary>
        internal static string ImageEditor_Rotation {
            get {
                return ResourceManager.GetString("ImageEditor_Rotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Round Corners.
        /// </summary>
        internal static string ImageEditor_RoundCorners {
            get {
                return ResourceManager.GetString("ImageEditor_RoundCorners", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string ImageEditor_Save {
            get {
                return ResourceManager.GetString("ImageEditor_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text:.
        /// </summary>
        internal static string ImageEditor_Text {
            get {
                return ResourceManager.GetString("ImageEditor_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Color:.
        /// </summary>
        internal static string ImageEditor_TextColor {
            get {
                return ResourceManager.GetString("ImageEditor_TextColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} cannot be opened.
        /// </summary>
        internal static string ImageEditor_TheFileCannotBeOpened {
            get {
                return ResourceManager.GetString("ImageEditor_TheFileCannotBeOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file &apos;{0}&apos; appears to be locked by another application..
        /// </summary>
        internal static string ImageEditor_TheFileIsLocked {
            get {
                return ResourceManager.GetString("ImageEditor_TheFileIsLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transform.
        /// </summary>
        internal static string ImageEditor_Transform {
            get {
                return ResourceManager.GetString("ImageEditor_Transform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while attempting to save the file.
        /// </summary>
        internal static string ImageEditor_UnableToSaveFile {
            get {
                return ResourceManager.GetString("ImageEditor_UnableToSaveFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        internal static string ImageEditor_Undo {
            get {
                return ResourceManager.GetString("ImageEditor_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file is not in a supported format.
        /// </summary>
        internal static string ImageEditor_UnsupportedFileFormat {
            get {
                return ResourceManager.GetString("ImageEditor_UnsupportedFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical Position:.
        /// </summary>
        internal static string ImageEditor_VerticalPosition {
            get {
                return ResourceManager.GetString("ImageEditor_VerticalPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width:.
        /// </summary>
        internal static string ImageEditor_Width {
            get {
                return ResourceManager.GetString("ImageEditor_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert.
        /// </summary>
        internal static string Insert {
            get {
                return ResourceManager.GetString("Insert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The recurrence rule is malformed, and has been reset. The dialog is now showing the default recurrence rule.
        ///
        ///If you clicked Ok, the appointment will now recur as defined in this dialog.
        ///
        ///If you clicked Cancel the original recurrence rule will be reapplied..
        /// </summary>
        internal static string InvalidRecurrenceRuleMessage {
            get {
                return ResourceManager.GetString("InvalidRecurrenceRuleMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid recurrence rule.
        /// </summary>
        internal static string InvalidRecurrenceRuleTitle {
            get {
                return ResourceManager.GetString("InvalidRecurrenceRuleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets a value indicating whether incremental search is enabled..
        /// </summary>
        internal static string ItemsControlIsTextSearchEnabled {
            get {
                return ResourceManager.GetString("ItemsControlIsTextSearchEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets the style that is used when rendering the item container..
        /// </summary>
        internal static string ItemsControlItemContainerStyleDescription {
            get {
                return ResourceManager.GetString("ItemsControlItemContainerStyleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets a value that describes how to align content along the text alignment.
        /// </summary>
        internal static string ItemsControlTextAlignmentDescription {
            get {
                return ResourceManager.GetString("ItemsControlTextAlignmentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets a value that represents the text decorations that are used in the list..
        /// </summary>
        internal static string ItemsControlTextDecorationsDescription {
            get {
                return ResourceManager.GetString("ItemsControlTextDecorationsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets the wrapping style of the content of each cell..
        /// </summary>
        internal static string ItemsControlTextWrappingDescription {
            get {
                return ResourceManager.GetString("ItemsControlTextWrappingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changes to ItemsSource are not supported at this time. If you wish to change the source you should use the sliding panel control so two sources can be available.
        /// </summary>
        internal static string ItemsSourceInUse {
            get {
                return ResourceManager.GetString("ItemsSourceInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last.
        /// </summary>
        internal static string Last {
            get {
                return ResourceManager.GetString("Last", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout.
        /// </summary>
        internal static string LayoutCategory {
            get {
                return ResourceManager.GetString("LayoutCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low importance.
        /// </summary>
        internal static string LowImportance {
            get {
                return ResourceManager.GetString("LowImportance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aerial.
        /// </summary>
        internal static string MapAerialCommand {
            get {
                return ResourceManager.GetString("MapAerialCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bird&apos;s Eye.
        /// </summary>
        internal static string MapBirdseyeCommand {
            get {
                return ResourceManager.GetString("MapBirdseyeCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to W.
        /// </summary>
        internal static string MapEastChar {
            get {
                return ResourceManager.GetString("MapEastChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Labels Visible.
        /// </summary>
        internal static string MapLabelsVisibleCommand {
            get {
                return ResourceManager.GetString("MapLabelsVisibleCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} km.
        /// </summary>
        internal static string MapMapScaleKilometerFormat {
            get {
                return ResourceManager.GetString("MapMapScaleKilometerFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} m.
        /// </summary>
        internal static string MapMapScaleMeterFormat {
            get {
                return ResourceManager.GetString("MapMapScaleMeterFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} mi.
        /// </summary>
        internal static string MapMapScaleMileFormat {
            get {
                return ResourceManager.GetString("MapMapScaleMileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N.
        /// </summary>
        internal static string MapNorthChar {
            get {
                return ResourceManager.GetString("MapNorthChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Physical.
        /// </summary>
        internal static string MapPhysicalCommand {
            get {
                return ResourceManager.GetString("MapPhysicalCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        internal static string MapPresetZoomLevelCity {
            get {
                return ResourceManager.GetString("MapPresetZoomLevelCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neighborhood.
        /// </summary>
        internal static string MapPresetZoomLevelNeighborhood {
            get {
                return ResourceManager.GetString("MapPresetZoomLevelNeighborhood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Region.
        /// </summary>
        internal static string MapPresetZoomLevelRegion {
            get {
                return ResourceManager.GetString("MapPresetZoomLevelRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        internal static string MapPresetZoomLevelState {
            get {
                return ResourceManager.GetString("MapPresetZoomLevelState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to World.
        /// </summary>
        internal static string MapPresetZoomLevelWorld {
            get {
                return ResourceManager.GetString("MapPresetZoomLevelWorld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Road.
        /// </summary>
        internal static string MapRoadCommand {
            get {
                return ResourceManager.GetString("MapRoadCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shaded Relief.
        /// </summary>
        internal static string MapShadedReliefCommand {
            get {
                return ResourceManager.GetString("MapShadedReliefCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.
        /// </summary>
        internal static string MapSouthChar {
            get {
                return ResourceManager.GetString("MapSouthChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terrain.
        /// </summary>
        internal static string MapTerrainBaseCommand {
            get {
                return ResourceManager.GetString("MapTerrainBaseCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topographic.
        /// </summary>
        internal static string MapTopographicCommand {
            get {
                return ResourceManager.GetString("MapTopographicCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E.
        /// </summary>
        internal static string MapWestChar {
            get {
                return ResourceManager.GetString("MapWestChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} can only input {1} characters of data..
        /// </summary>
        internal static string MaskedInputErrorMessageInvalid {
            get {
                return ResourceManager.GetString("MaskedInputErrorMessageInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} input is required.
        /// </summary>
        internal static string MaskedInputErrorMessageRequired {
            get {
                return ResourceManager.GetString("MaskedInputErrorMessageRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} input does not match the required format..
        /// </summary>
        internal static string MaskedInputErrorMessageValidation {
            get {
                return ResourceManager.GetString("MaskedInputErrorMessageValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximize.
        /// </summary>
        internal static string Maximize {
            get {
                return ResourceManager.GetString("Maximize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  / .
        /// </summary>
        internal static string MediaPlayerTimeStatusSeparator {
            get {
                return ResourceManager.GetString("MediaPlayerTimeStatusSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mute.
        /// </summary>
        internal static string MediaPlayerTooltipMute {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipMute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Chapter.
        /// </summary>
        internal static string MediaPlayerTooltipNextChapter {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipNextChapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        internal static string MediaPlayerTooltipPlay {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipPlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playlist.
        /// </summary>
        internal static string MediaPlayerTooltipPlaylist {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipPlaylist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous Chapter.
        /// </summary>
        internal static string MediaPlayerTooltipPreviousChapter {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipPreviousChapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        internal static string MediaPlayerTooltipStop {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media Player.
        /// </summary>
        internal static string MediaPlayerTooltipTitle {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume.
        /// </summary>
        internal static string MediaPlayerTooltipVolume {
            get {
                return ResourceManager.GetString("MediaPlayerTooltipVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ms.
        /// </summary>
        internal static string MillisecondShort {
            get {
                return ResourceManager.GetString("MillisecondShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimize.
        /// </summary>
        internal static string Minimize {
            get {
                return ResourceManager.GetString("Minimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Misc.
        /// </summary>
        internal static string MiscCategory {
            get {
                return ResourceManager.GetString("MiscCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        internal static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monthly.
        /// </summary>
        internal static string Monthly {
            get {
                return ResourceManager.GetString("Monthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month(s).
        /// </summary>
        internal static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Bottom.
        /// </summary>
        internal static string MoveBottom {
            get {
                return ResourceManager.GetString("MoveBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Down.
        /// </summary>
        internal static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move End.
        /// </summary>
        internal static string MoveEnd {
            get {
                return ResourceManager.GetString("MoveEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move First.
        /// </summary>
        internal static string MoveFirst {
            get {
                return ResourceManager.GetString("MoveFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Home.
        /// </summary>
        internal static string MoveHome {
            get {
                return ResourceManager.GetString("MoveHome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Last.
        /// </summary>
        internal static string MoveLast {
            get {
                return ResourceManager.GetString("MoveLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Left.
        /// </summary>
        internal static string MoveLeft {
            get {
                return ResourceManager.GetString("MoveLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Next.
        /// </summary>
        internal static string MoveNext {
            get {
                return ResourceManager.GetString("MoveNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Page Down.
        /// </summary>
        internal static string MovePageDown {
            get {
                return ResourceManager.GetString("MovePageDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Page Up.
        /// </summary>
        internal static string MovePageUp {
            get {
                return ResourceManager.GetString("MovePageUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Previous.
        /// </summary>
        internal static string MovePrevious {
            get {
                return ResourceManager.GetString("MovePrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Right.
        /// </summary>
        internal static string MoveRight {
            get {
                return ResourceManager.GetString("MoveRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Top.
        /// </summary>
        internal static string MoveTop {
            get {
                return ResourceManager.GetString("MoveTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Up.
        /// </summary>
        internal static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Appt.
        /// </summary>
        internal static string NextAppointment {
            get {
                return ResourceManager.GetString("NextAppointment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string NoEndDate {
            get {
                return ResourceManager.GetString("NoEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not allowed.
        /// </summary>
        internal static string NotAllowedEditorSettings {
            get {
                return ResourceManager.GetString("NotAllowedEditorSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurrence(s).
        /// </summary>
        internal static string Occurrences {
            get {
                return ResourceManager.GetString("Occurrences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Of.
        /// </summary>
        internal static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to of every.
        /// </summary>
        internal static string OfEvery {
            get {
                return ResourceManager.GetString("OfEvery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open\Close.
        /// </summary>
        internal static string Open_Close {
            get {
                return ResourceManager.GetString("Open_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changes will affect this occurrence only..
        /// </summary>
        internal static string OpenOccurrence {
            get {
                return ResourceManager.GetString("OpenOccurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This item is part of a series..
        /// </summary>
        internal static string OpenRecurringItem {
            get {
                return ResourceManager.GetString("OpenRecurringItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changes will affect the occurrence and all future occurrences in the series..
        /// </summary>
        internal static string OpenSeries {
            get {
                return ResourceManager.GetString("OpenSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure Buttons.
        /// </summary>
        internal static string OutlookBarConfigureButtons {
            get {
                return ResourceManager.GetString("OutlookBarConfigureButtons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal Splitter.
        /// </summary>
        internal static string OutlookBarHorizontalSplitter {
            get {
                return ResourceManager.GetString("OutlookBarHorizontalSplitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Office.
        /// </summary>
        internal static string OutOfOffice {
            get {
                return ResourceManager.GetString("OutOfOffice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines which direction the item will expand in when opening and closing within the bar..
        /// </summary>
        internal static string PanelBarExpandModePropertyDescription {
            get {
                return ResourceManager.GetString("PanelBarExpandModePropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gets or sets whether the PanelBarItem is expanded (open)..
        /// </summary>
        internal static string PanelBarIsSelectedPropertyDescription {
            get {
                return ResourceManager.GetString("PanelBarIsSelectedPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to find content host &apos;PART_ContentHost&apos;..
        /// </summary>
        internal static string PanelBarItemOnApplyTemplateInvalidOperation {
            get {
                return ResourceManager.GetString("PanelBarItemOnApplyTemplateInvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to find header host &apos;HeaderHost&apos;..
        /// </summary>
        internal static string PanelBarItemOnApplyTemplateInvalidOperation1 {
            get {
                return ResourceManager.GetString("PanelBarItemOnApplyTemplateInvalidOperation1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines the data template to use for second-level items..
        /// </summary>
        internal static string PanelBarSecondLevelTemplatePropertyDescription {
            get {
                return ResourceManager.GetString("PanelBarSecondLevelTemplatePropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines the data template to use for second-level items..
        /// </summary>
        internal static string PanelBarSelectedValuePathPropertyDescription {
            get {
                return ResourceManager.GetString("PanelBarSelectedValuePathPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines the data template to use for top-level items..
        /// </summary>
        internal static string PanelBarTopLevelTemplatePropertyDescription {
            get {
                return ResourceManager.GetString("PanelBarTopLevelTemplatePropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        internal static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average.
        /// </summary>
        internal static string Pivot_AggregateAverage {
            get {
                return ResourceManager.GetString("Pivot_AggregateAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        internal static string Pivot_AggregateCount {
            get {
                return ResourceManager.GetString("Pivot_AggregateCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max.
        /// </summary>
        internal static string Pivot_AggregateMax {
            get {
                return ResourceManager.GetString("Pivot_AggregateMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min.
        /// </summary>
        internal static string Pivot_AggregateMin {
            get {
                return ResourceManager.GetString("Pivot_AggregateMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} of {1}.
        /// </summary>
        internal static string Pivot_AggregateP0ofP1 {
            get {
                return ResourceManager.GetString("Pivot_AggregateP0ofP1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product.
        /// </summary>
        internal static string Pivot_AggregateProduct {
            get {
                return ResourceManager.GetString("Pivot_AggregateProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StdDev.
        /// </summary>
        internal static string Pivot_AggregateStdDev {
            get {
                return ResourceManager.GetString("Pivot_AggregateStdDev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StdDevP.
        /// </summary>
        internal static string Pivot_AggregateStdDevP {
            get {
                return ResourceManager.GetString("Pivot_AggregateStdDevP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sum.
        /// </summary>
        internal static string Pivot_AggregateSum {
            get {
                return ResourceManager.GetString("Pivot_AggregateSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Var.
        /// </summary>
        internal static string Pivot_AggregateVar {
            get {
                return ResourceManager.GetString("Pivot_AggregateVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VarP.
        /// </summary>
        internal static string Pivot_AggregateVarP {
            get {
                return ResourceManager.GetString("Pivot_AggregateVarP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated Fields.
        /// </summary>
        internal static string Pivot_CalculatedFields {
            get {
                return ResourceManager.GetString("Pivot_CalculatedFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Columns.
        /// </summary>
        internal static string Pivot_Column {
            get {
                return ResourceManager.GetString("Pivot_Column", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Day).
        /// </summary>
        internal static string Pivot_DayGroup {
            get {
                return ResourceManager.GetString("Pivot_DayGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grand Total.
        /// </summary>
        internal static string Pivot_GrandTotal {
            get {
                return ResourceManager.GetString("Pivot_GrandTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1}.
        /// </summary>
        internal static string Pivot_GroupP0AggregateP1 {
            get {
                return ResourceManager.GetString("Pivot_GroupP0AggregateP1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Hour).
        /// </summary>
        internal static string Pivot_HourGroup {
            get {
                return ResourceManager.GetString("Pivot_HourGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Minute).
        /// </summary>
        internal static string Pivot_MinuteGroup {
            get {
                return ResourceManager.GetString("Pivot_MinuteGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Month).
        /// </summary>
        internal static string Pivot_MonthGroup {
            get {
                return ResourceManager.GetString("Pivot_MonthGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Total.
        /// </summary>
        internal static string Pivot_P0Total {
            get {
                return ResourceManager.GetString("Pivot_P0Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Quarter).
        /// </summary>
        internal static string Pivot_QuarterGroup {
            get {
                return ResourceManager.GetString("Pivot_QuarterGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rows.
        /// </summary>
        internal static string Pivot_Row {
            get {
                return ResourceManager.GetString("Pivot_Row", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Second).
        /// </summary>
        internal static string Pivot_SecondGroup {
            get {
                return ResourceManager.GetString("Pivot_SecondGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total {0}.
        /// </summary>
        internal static string Pivot_TotalP0 {
            get {
                return ResourceManager.GetString("Pivot_TotalP0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values.
        /// </summary>
        internal static string Pivot_Value {
            get {
                return ResourceManager.GetString("Pivot_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values.
        /// </summary>
        internal static string Pivot_Values {
            get {
                return ResourceManager.GetString("Pivot_Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Week).
        /// </summary>
        internal static string Pivot_WeekGroup {
            get {
                return ResourceManager.GetString("Pivot_WeekGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Year).
        /// </summary>
        internal static string Pivot_YearGroup {
            get {
                return ResourceManager.GetString("Pivot_YearGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to And.
        /// </summary>
        internal static string PivotFieldList_And {
            get {
                return ResourceManager.GetString("PivotFieldList_And", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ascending by.
        /// </summary>
        internal static string PivotFieldList_AscendingBy {
            get {
                return ResourceManager.GetString("PivotFieldList_AscendingBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base Field:.
        /// </summary>
        internal static string PivotFieldList_BaseField {
            get {
                return ResourceManager.GetString("PivotFieldList_BaseField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base Item:.
        /// </summary>
        internal static string PivotFieldList_BaseItem {
            get {
                return ResourceManager.GetString("PivotFieldList_BaseItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Begins With.
        /// </summary>
        internal static string PivotFieldList_BeginsWith {
            get {
                return ResourceManager.GetString("PivotFieldList_BeginsWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom Items.
        /// </summary>
        internal static string PivotFieldList_BottomItems {
            get {
                return ResourceManager.GetString("PivotFieldList_BottomItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By.
        /// </summary>
        internal static string PivotFieldList_By {
            get {
                return ResourceManager.GetString("PivotFieldList_By", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose Aggregate Function.
        /// </summary>
        internal static string PivotFieldList_ChooseAggregateFunction {
            get {
                return ResourceManager.GetString("PivotFieldList_ChooseAggregateFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose fields to add to report:.
        /// </summary>
        internal static string PivotFieldList_ChooseFieldsToAddToReport {
            get {
                return ResourceManager.GetString("PivotFieldList_ChooseFieldsToAddToReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Calculations.
        /// </summary>
        internal static string PivotFieldList_ClearCalculations {
            get {
                return ResourceManager.GetString("PivotFieldList_ClearCalculations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Filter from.
        /// </summary>
        internal static string PivotFieldList_ClearFilter {
            get {
                return ResourceManager.GetString("PivotFieldList_ClearFilter", resourceCulture);
            }
        }
    }
}
