namespace TORBELOR.Windows.Controls {
    internal partial class Strings {

        internal static string Documents_ContextMenu_Lists_RestartAt {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Lists_RestartAt", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Lists_SetNumberingValue {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Lists_SetNumberingValue", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_SpellChecker_AddingWordsNotAvailable {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_SpellChecker_AddingWordsNotAvailable", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_SpellChecker_AddToDictionary {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_SpellChecker_AddToDictionary", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_SpellChecker_IgnoreAll {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_SpellChecker_IgnoreAll", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_SpellChecker_IgnoreWord {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_SpellChecker_IgnoreWord", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_SpellChecker_NoSpellingSuggestions {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_SpellChecker_NoSpellingSuggestions", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_SpellChecker_ShowSpellCheckingDialog {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_SpellChecker_ShowSpellCheckingDialog", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_AutoFit {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_AutoFit", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_AutoFitToWindow {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_AutoFitToWindow", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_CellAlignment {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_CellAlignment", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_Delete {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_Delete", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_DeleteColumn {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_DeleteColumn", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_DeleteRow {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_DeleteRow", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_DeleteTable {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_DeleteTable", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_FixedColumnWidth {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_FixedColumnWidth", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_Insert {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_Insert", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_InsertColumnToTheLeft {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_InsertColumnToTheLeft", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_InsertColumnToTheRight {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_InsertColumnToTheRight", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_InsertRowAbove {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_InsertRowAbove", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_InsertRowBelow {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_InsertRowBelow", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_MergeCells {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_MergeCells", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_Select {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_Select", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_SelectCell {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_SelectCell", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_SelectColumn {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_SelectColumn", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_SelectRow {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_SelectRow", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_SelectTable {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_SelectTable", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_TableBordersProperties {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_TableBordersProperties", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Table_TableProperties {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Table_TableProperties", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Text_ShowFontPropertiesDialog {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Text_ShowFontPropertiesDialog", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Text_ShowParagraphPropertiesDialog {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Text_ShowParagraphPropertiesDialog", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_TrackChanges_Accept {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_TrackChanges_Accept", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_TrackChanges_Reject {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_TrackChanges_Reject", resourceCulture);
            }
        }
        
        internal static string Documents_DoubleLineDecoration_DoubleLine {
            get {
                return ResourceManager.GetString("Documents_DoubleLineDecoration_DoubleLine", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_Add {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_Add", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_Delete {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_Delete", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_DeleteAll {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_DeleteAll", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_DeleteAllMessage {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_DeleteAllMessage", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_DeleteAllMessageHeader {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_DeleteAllMessageHeader", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_Dictionary {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_Dictionary", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_Header {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_EditCustomDictionaryDialog_Word {
            get {
                return ResourceManager.GetString("Documents_EditCustomDictionaryDialog_Word", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_FindNext {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_FindNext", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_FinishedSearching {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_FinishedSearching", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_Header {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_MadeReplacements {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_MadeReplacements", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_Replace {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_Replace", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_ReplaceAll {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_ReplaceAll", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_ReplaceWith {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_ReplaceWith", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_SearchedTextNotFound {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_SearchedTextNotFound", resourceCulture);
            }
        }
        
        internal static string Documents_FindReplaceDialog_TextToFind {
            get {
                return ResourceManager.GetString("Documents_FindReplaceDialog_TextToFind", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_Header {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_Position {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_Position", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_AbsolutePosition {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_AbsolutePosition", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_Alignment {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_Alignment", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_AllowOverlap {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_AllowOverlap", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_Below {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_Below", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_Horizontal {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_Horizontal", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_LeftMargin {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_LeftM" +
                        "argin", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Margin {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Margi" +
                        "n", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Page {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Page", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Paragraph {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Paragr" +
                        "aph", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_RightMargin {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_HorizontalRelativeFrom_Right" +
                        "Margin", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_Options {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_Options", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RadHorizontalAlignment_Center {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RadHorizontalAlignment_Cente" +
                        "r", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RadHorizontalAlignment_Left {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RadHorizontalAlignment_Left" +
                        "", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RadHorizontalAlignment_Right {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RadHorizontalAlignment_Right" +
                        "", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RadVerticalAlignment_Bottom {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RadVerticalAlignment_Bottom", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RadVerticalAlignment_Center {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RadVerticalAlignment_Center", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RadVerticalAlignment_Top {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RadVerticalAlignment_Top", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_RelativeTo {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_RelativeTo", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_ToTheRightOf {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_ToTheRightOf", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_Vertical {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_Vertical", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_BottomMargin {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_BottomMa" +
                        "rgin", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_Margin {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_Margin" +
                        "", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_Page {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_Page", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_Paragraph {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_Paragrap" +
                        "h", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_TopMargin {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_PositionProperties_VerticalRelativeFrom_TopMargi" +
                        "n", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrapping {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrapping", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_BehindText {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_BehindText", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_BothSides {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_BothSides", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Bottom {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Bottom", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_DistanceFromText {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_DistanceFromText", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_InFrontOfText {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_InFrontOfText", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_InLineWithText {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_InLineWithText", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Left {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Left", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_LeftOnly {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_LeftOnly", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Right {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Right", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_RightOnly {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_RightOnly", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Square {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Square", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Top {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_Top", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_TopAndBottom {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_TopAndBottom", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_WrappingStyle {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_WrappingStyle", resourceCulture);
            }
        }
        
        internal static string Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_WrapText {
            get {
                return ResourceManager.GetString("Documents_FloatingBlockPropertiesDialog_TextWrappingProperties_WrapText", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Effects {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Effects", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Effects_Strikethrough {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Effects_Strikethrough", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Effects_Subscript {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Effects_Subscript", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Effects_Superscript {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Effects_Superscript", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Font {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Font", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_FontColor {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_FontColor", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_FontStyle {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_FontStyle", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_FontStyles_Bold {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_FontStyles_Bold", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_FontStyles_BoldItalic {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_FontStyles_BoldItalic", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_FontStyles_Italic {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_FontStyles_Italic", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_FontStyles_Regular {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_FontStyles_Regular", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Header {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_HighlightColor {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_HighlightColor", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_Size {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_Size", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_DashedLine {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_DashedLine", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_DotDashedLine {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_DotDashedLine", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_DotDotDashedLine {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_DotDotDashedLine", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_DottedLine {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_DottedLine", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_DoubleLine {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_DoubleLine", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_Line {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_Line", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_ThickLine {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_ThickLine", resourceCulture);
            }
        }
        
        internal static string Documents_FontPropertiesDialog_UnderlineStyles_Wave {
            get {
                return ResourceManager.GetString("Documents_FontPropertiesDialog_UnderlineStyles_Wave", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooter_SectionNumber {
            get {
                return ResourceManager.GetString("Documents_HeadersFooter_SectionNumber", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_DefaultFooterLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_DefaultFooterLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_DefaultHeaderLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_DefaultHeaderLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_EvenPageFooterLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_EvenPageFooterLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_EvenPageHeaderLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_EvenPageHeaderLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_FirstPageFooterLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_FirstPageFooterLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_FirstPageHeaderLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_FirstPageHeaderLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_OddPageFooterLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_OddPageFooterLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_OddPageHeaderLabel {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_OddPageHeaderLabel", resourceCulture);
            }
        }
        
        internal static string Documents_HeadersFooters_SameAsPrevious {
            get {
                return ResourceManager.GetString("Documents_HeadersFooters_SameAsPrevious", resourceCulture);
            }
        }
        
        internal static string Documents_ImageEditorDialog_Header {
            get {
                return ResourceManager.GetString("Documents_ImageEditorDialog_Header", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_Blur {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_Blur", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_Crop {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_Crop", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_FlipHorizontal {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_FlipHorizontal", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_FlipVertical {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_FlipVertical", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_Header {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_Header", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_Resize {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_Resize", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_Rotate {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_Rotate", resourceCulture);
            }
        }
        
        internal static string Documents_ImageMiniToolBar_Sharpen {
            get {
                return ResourceManager.GetString("Documents_ImageMiniToolBar_Sharpen", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_Caption {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_Caption", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_CaptionExamples {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_CaptionExamples", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_ChapterStartsWithStyle {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_ChapterStartsWithStyle", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_DeleteLabel {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_DeleteLabel", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_Examples {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_Examples", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_ExcludeLabel {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_ExcludeLabel", resourceCulture);
            }
        }
        
        internal static string Documents_InsertCaptionDialog_Format {
            get {
                return ResourceManager.GetString("Documents_InsertCaptionDialog_Format", resourceCulture);
            }
        }
    }
}
