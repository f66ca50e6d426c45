using System;

namespace TORBELOR.Windows.Controls {

    internal partial class Strings {

	/// <summary>
	///   Looks up a localized string similar to Accent5.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Accent5 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Accent5", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Accent6.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Accent6 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Accent6", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Followed Hyperlink.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_FollowedHyperlink {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_FollowedHyperlink", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Create New Theme Colors.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Header {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Header", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Hyperlink.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Hyperlink {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Hyperlink", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Name:.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Name {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Name", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Sample.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Sample {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Sample", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Text.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_Text {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_Text", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Text/Background Dark 1.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundDark1 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundDark1", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Text/Background Dark 2.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundDark2 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundDark2", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Text/Background Light 1.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundLight1 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundLight1", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Text/Background Light 2.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundLight2 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_TextBackGroundLight2", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Theme Colors.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeColorsDialog_ThemeColors {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeColorsDialog_ThemeColors", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Body Font.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_BodyFont {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_BodyFont", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Body text body text body text body text.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_BodyText1 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_BodyText1", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Body text body text body text body text.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_BodyText2 {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_BodyText2", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Create New Theme Fonts.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_Header {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_Header", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Heading.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_Heading {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_Heading", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Heading Font.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_HeadingFont {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_HeadingFont", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Name:.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_Name {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_Name", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Sample.
	/// </summary>
	internal static string Spreadsheet_CreateNewThemeFontsDialog_Sample {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateNewThemeFontsDialog_Sample", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to (Add or Edit Comment).
	/// </summary>
	internal static string Spreadsheet_CreateUpdateSpreadsheetNameDialog_Comment {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateUpdateSpreadsheetNameDialog_Comment", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Edit Name.
	/// </summary>
	internal static string Spreadsheet_CreateUpdateSpreadsheetNameDialog_HeaderEdit {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateUpdateSpreadsheetNameDialog_HeaderEdit", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to New Name.
	/// </summary>
	internal static string Spreadsheet_CreateUpdateSpreadsheetNameDialog_HeaderNew {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateUpdateSpreadsheetNameDialog_HeaderNew", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Name:.
	/// </summary>
	internal static string Spreadsheet_CreateUpdateSpreadsheetNameDialog_Name {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateUpdateSpreadsheetNameDialog_Name", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Refers to:.
	/// </summary>
	internal static string Spreadsheet_CreateUpdateSpreadsheetNameDialog_RefersTo {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateUpdateSpreadsheetNameDialog_RefersTo", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Scope:.
	/// </summary>
	internal static string Spreadsheet_CreateUpdateSpreadsheetNameDialog_Scope {
		get {
			return ResourceManager.GetString("Spreadsheet_CreateUpdateSpreadsheetNameDialog_Scope", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Column Width:.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_ColumnWidth {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_ColumnWidth", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Column Width.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_ColumnWidthHeader {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_ColumnWidthHeader", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be a decimal number between {0} and {1}..
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_MustBeDecimalBetween {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_MustBeDecimalBetween", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be a decimal number greater than or equal to {0}..
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_MustBeDecimalGreater {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_MustBeDecimalGreater", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be a decimal number less than or equal to {0}..
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_MustBeDecimalLess {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_MustBeDecimalLess", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Row Height:.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_RowHeight {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_RowHeight", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Row Height.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_RowHeightHeader {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_RowHeightHeader", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Standard Height.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_StandardHeight {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_StandardHeight", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Standard Height.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_StandardHeightHeader {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_StandardHeightHeader", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Standard Width:.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_StandardWidth {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_StandardWidth", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Standard Width.
	/// </summary>
	internal static string Spreadsheet_DecimalNumberPromptDialog_StandardWidthHeader {
		get {
			return ResourceManager.GetString("Spreadsheet_DecimalNumberPromptDialog_StandardWidthHeader", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Unable to change part of a merged cell.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CannotChangeMergedCell {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CannotChangeMergedCell", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t parse value of type &apos;{0}&apos;, error message: {1}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CannotParseValue {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CannotParseValue", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Cannot paste since the selection isn&apos;t the same as the copied area..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CannotPasteDueToSize {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CannotPasteDueToSize", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to You cannot change this because you are trying to change part of a merged cell..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CannotPasteGeneral {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CannotPasteGeneral", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Cannot merge one cell.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CantMergeSingle {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CantMergeSingle", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t perform redo in BeginUndo and EndUndo.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CantRedoInBeginUndo {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CantRedoInBeginUndo", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t perform undo in BeginUndo and EndUndo.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CantUndoInBeginUndo {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CantUndoInBeginUndo", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t clear actions while there are active actions..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ClearUndo {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ClearUndo", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to One of the cells that this formula refers to depends upon the cell that contains the formula. This is called cyclic reference..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CyclicReferenceErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CyclicReferenceErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Cyclic reference error..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_CyclicReferenceMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_CyclicReferenceMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to You entered a divisor that is either empty or equal to zero..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_DivideByZeroErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_DivideByZeroErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to The selected sheet is already added to the document with the name &apos;{0}&apos;.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ExistingSheetName {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ExistingSheetName", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Excel cannot open the file &apos;{0}&apos; because the file format or file extension is not valid. Verify that the file has not been corrupted and that the file extension matches the format of the file..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_FileOpenError {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_FileOpenError", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to File extension is not supported..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_FormatNotSupported {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_FormatNotSupported", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t parse string &apos;{0}&apos; to format type &apos;{1}&apos;, incorrect format string: &apos;{2}&apos;, error message: &apos;{3}&apos;.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_FormatStringIncorrectFormat {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_FormatStringIncorrectFormat", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t parse string &apos;{0}&apos; to format type &apos;{1}&apos;, invalid format string: &apos;{2}&apos;, error message: &apos;{3}&apos;.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_FormatStringInvalid {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_FormatStringInvalid", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to {0} requires a {1} value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_FormulaValueRequired {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_FormulaValueRequired", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to You made a mistake in the formula..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_GeneralErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_GeneralErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be a value greater than or equal to {0}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_GreaterOrEqual {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_GreaterOrEqual", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to HistoryDepth should have a positive value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_HistoryDepth {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_HistoryDepth", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Invalid cell index..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidCellIndex {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidCellIndex", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Format string type should be Value or Style type..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidFormatStringType {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidFormatStringType", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Invalid modificator..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidModificator {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidModificator", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Invalid month: {0}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidMonth {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidMonth", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Invalid value for name. A range name must start with a letter or an underscore and can&apos;t contain the characters &apos;, &apos;, &apos;?&apos;, &apos;!&apos;, &apos;:&apos;, &apos;;&apos;, &apos;,&apos; !@#$%^&amp;*().  Please select a different name and try again..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidName {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidName", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Invalid row name..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidRowName {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidRowName", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to One of the following conditions may occur when you attempt to name a worksheet.
	///Name has an invalid character.
	///You left the name box blank..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidSheetNameErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidSheetNameErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to The value you entered is not valid. A user has restricted values that can be entered into this cell..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_InvalidValue {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_InvalidValue", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Item &apos;{0}&apos; is already added..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ItemAlreadyAdded {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ItemAlreadyAdded", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be a value less than or equal to {0}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_LessOrEqual {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_LessOrEqual", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to &lt;{0}&gt; is missing.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_Missing {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_Missing", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Missing operand..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_MissingOperandMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_MissingOperandMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be {0}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_MustBeFalse {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_MustBeFalse", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be {0}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_MustBeTrue {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_MustBeTrue", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be a valid double value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_MustBeValidDouble {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_MustBeValidDouble", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to The name &apos;{0}&apos; you typed already exists in this document. Choose another name..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NamedObjectExistsError {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NamedObjectExistsError", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to You cannot generate a workbook that contains broken formulas. One of the following conditions may occur when you attempt to generate a workbook that contains broken formulas.
	///A user has entered values in the Save As dialog box, typed file names with invalid characters, or renamed, named, or moved a worksheet to another workbook.
	///A cell could reference an item by its displayed value instead of its key value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NameErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NameErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to The name you entered already exists. Type a different name..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NameExists {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NameExists", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to No active UndoSuspender exists on this Spreadsheet..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NoActiveSuspend {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NoActiveSuspend", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t resume suspend undo because there is no suspended Action..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NoActiveSuspendToResume {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NoActiveSuspendToResume", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Can&apos;t perform EndUpdate, because there is no active update..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NoActiveUpdate {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NoActiveUpdate", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to One of the values in the formula or function is not available to Excel..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NotAvailableErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NotAvailableErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to This feature is not available when the spreadsheet is displaying Excel styles. Go to File, Options, Spreadsheet Styles to change styles..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NotSupportedInStyles {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NotSupportedInStyles", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to The sheet name conflicts with {1} that already exists...
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NotUniqueSheetNameErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NotUniqueSheetNameErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to {0} can&apos;t be null..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NullErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NullErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to There is a problem with a number in the formula..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_NumberErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_NumberErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Action &apos;{0}&apos; does not exist on Control &apos;{1}&apos;..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_OnDetachAction {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_OnDetachAction", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Trigger &apos;{0}&apos; does not exist on Control &apos;{1}&apos; or Action &apos;{2}&apos; does not exist on Trigger &apos;{0}&apos;..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_OnEventAction {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_OnEventAction", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to This operation can&apos;t be performed..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_OperationCantBePerformed {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_OperationCantBePerformed", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Owner is already assigned to the other window..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_OwnerType {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_OwnerType", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Parameter of type &apos;{0}&apos; can&apos;t be converted with parameter of type &apos;{1}&apos;.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ParameterConvertError {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ParameterConvertError", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Height should be a positive value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_PositiveHeight {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_PositiveHeight", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Width should be a positive value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_PositiveWidth {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_PositiveWidth", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Width and height should be a positive value..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_PositiveWidthAndHeight {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_PositiveWidthAndHeight", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to One of the references in the formula is not valid..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ReferenceErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ReferenceErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Control can&apos;t be moved to another WorkbookView while it&apos;s in the process of its own OnAttachedToWorkbook..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_SameWorkbook {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_SameWorkbook", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Selected worksheet is already added to the document with the name &apos;{0}&apos;.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_SheetAlreadyAdded {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_SheetAlreadyAdded", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Control requires DataProvider of type {0}..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_SheetTypeInvalidError {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_SheetTypeInvalidError", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Values contain one or more types for which items are generated automatically, but data provider type isn&apos;t supported..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_SheetTypeUnsupportedError {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_SheetTypeUnsupportedError", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be {0}..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ShouldBeEqual {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ShouldBeEqual", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Must be NULL..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ShouldBeNull {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ShouldBeNull", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Style with given name already exists..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_StyleExists {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_StyleExists", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Row for name &apos;{0}&apos; isn&apos;t contained into the document..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_TokenNotContained {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_TokenNotContained", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to No valid instances of Token &apos;{0}&apos; found..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_TokenNotFound {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_TokenNotFound", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Unknown unit type - &apos;{0}&apos;..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_UnknownUnitType {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_UnknownUnitType", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Value &apos;{0}&apos; is of type &apos;{1}&apos; which is not supported.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_UnsupportedType {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_UnsupportedType", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Object given should be of type UpdateContext..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_UpdateContextType {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_UpdateContextType", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to There&apos;s a problem with a value used in the formula..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ValueError {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ValueError", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to A value that is used in the formula has the wrong data type..
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_ValueErrorMessage {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_ValueErrorMessage", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Validation Error {0} - {1}.
	/// </summary>
	internal static string Spreadsheet_ErrorExpressions_WithinRange {
		get {
			return ResourceManager.GetString("Spreadsheet_ErrorExpressions_WithinRange", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Color 1:.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Color1 {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Color1", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Color 2:.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Color2 {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Color2", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Colors.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Colors {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Colors", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Diagonal Down.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_DiagonalDown {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_DiagonalDown", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Diagonal Up.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_DiagonalUp {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_DiagonalUp", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to From center.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_FromCenter {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_FromCenter", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to From corner.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_FromCorner {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_FromCorner", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Gradient.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_GradientTab {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_GradientTab", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Fill Effects.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Header {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Header", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Horizontal.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Horizontal {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Horizontal", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Sample:.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Sample {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Sample", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Shading styles.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_ShadingStyles {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_ShadingStyles", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Variants.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Variants {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Variants", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Vertical.
	/// </summary>
	internal static string Spreadsheet_FillEffectsDialog_Vertical {
		get {
			return ResourceManager.GetString("Spreadsheet_FillEffectsDialog_Vertical", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to By Columns.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_ByColumns {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_ByColumns", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to By Rows.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_ByRows {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_ByRows", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Excel cannot find the data you want to search..
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_CannotFindData {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_CannotFindData", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Excel cannot find any of the data you want to replace. Do you want to search again from the beginning of the worksheet..
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_CannotFindDataToReplace {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_CannotFindDataToReplace", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Excel did not find any cells that matched all search conditions..
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_CannotFindMatch {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_CannotFindMatch", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Cell.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Cell {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Cell", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Find.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Find {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Find", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Find All.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_FindAll {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_FindAll", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Find Next.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_FindNext {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_FindNext", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Find what:.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_FindWhat {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_FindWhat", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Formula.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Formula {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Formula", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Formulas.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Formulas {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Formulas", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Find and Replace.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Header {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Header", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Look in:.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_LookIn {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_LookIn", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Match Case.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_MatchCase {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_MatchCase", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Match entire cell contents.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_MatchEntireContent {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_MatchEntireContent", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Replace.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Replace {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Replace", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Replace All.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_ReplaceAll {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_ReplaceAll", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Replace with:.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_ReplaceWith {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_ReplaceWith", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Search:.
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_Search {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Search", resourceCulture);
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Search is completed. No matches were found..
	/// </summary>
	internal static string Spreadsheet_FindAndReplaceDialog_SearchWasCompleted {
		get {
			return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_SearchWasCompleted", resourceCulture);
		}
	}
    }
}
