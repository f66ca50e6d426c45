namespace TORBELOR.Windows.Controls
{
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    internal partial class Strings
    {
        #region Spreadsheet

        internal static string Spreadsheet_InsertFunctionDialog_Go
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Go", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Information
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Information", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Logical
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Logical", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_LookupReference
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_LookupReference", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_MathTrig
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_MathTrig", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_MostRecentlyUsed
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_MostRecentlyUsed", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Recommended
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Recommended", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_SearchForAFunction
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_SearchForAFunction", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_SelectAFunction
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_SelectAFunction", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_SelectCategory
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_SelectCategory", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Statistical
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Statistical", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Text
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Text", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertFunctionDialog_Type
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Type", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_Address
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_Address", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_EMailAddress
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_EMailAddress", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_EMailAddressColumn
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_EMailAddressColumn", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_LinkTo
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_LinkTo", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_PlaceInDocument
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_PlaceInDocument", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_RecentlyUsedCellReferences
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_RecentlyUsedCellReferences", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_RecentlyUsedEMailAddresses
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_RecentlyUsedEMailAddresses", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_RecentlyUsedWebPages
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_RecentlyUsedWebPages", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_ScreenTip
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_ScreenTip", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_Subject
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_Subject", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_TextToDisplay
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_TextToDisplay", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_TypeTheCellReference
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_TypeTheCellReference", resourceCulture);
            }
        }

        internal static string Spreadsheet_InsertHyperlinkDialog_WebPage
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinkDialog_WebPage", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_CommandCannotBeUsed
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_CommandCannotBeUsed", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_ConfirmUnmergingCellsMessage
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_ConfirmUnmergingCellsMessage", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_Error
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_Error", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_InvalidReference
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_InvalidReference", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_InvalidReferenceDescription
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_InvalidReferenceDescription", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_InvalidUri
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_InvalidUri", resourceCulture);
            }
        }

        internal static string Spreadsheet_MessageBox_InvalidUriDescription
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_MessageBox_InvalidUriDescription", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameBox_InvalidNameMessage
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameBox_InvalidNameMessage", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Comment
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Comment", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_ConfirmMessage
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_ConfirmMessage", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Delete
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Delete", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_DeleteConfirm_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_DeleteConfirm_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_DeleteConfirm_Message
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_DeleteConfirm_Message", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Edit
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Edit", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Name
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Name", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_New
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_New", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_RefersTo
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_RefersTo", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Scope
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Scope", resourceCulture);
            }
        }

        internal static string Spreadsheet_NameManagerDialog_Value
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NameManagerDialog_Value", resourceCulture);
            }
        }

        internal static string Spreadsheet_NumberFormatCombobox_LongDate
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NumberFormatCombobox_LongDate", resourceCulture);
            }
        }

        internal static string Spreadsheet_NumberFormatComboBox_MoreFormats
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NumberFormatComboBox_MoreFormats", resourceCulture);
            }
        }

        internal static string Spreadsheet_NumberFormatCombobox_NoFormat
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NumberFormatCombobox_NoFormat", resourceCulture);
            }
        }

        internal static string Spreadsheet_NumberFormatCombobox_ShortDate
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_NumberFormatCombobox_ShortDate", resourceCulture);
            }
        }

        internal static string Spreadsheet_RemoveCellsDialog_Delete
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_RemoveCellsDialog_Delete", resourceCulture);
            }
        }

        internal static string Spreadsheet_RemoveCellsDialog_EntireColumn
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_RemoveCellsDialog_EntireColumn", resourceCulture);
            }
        }

        internal static string Spreadsheet_RemoveCellsDialog_EntireRow
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_RemoveCellsDialog_EntireRow", resourceCulture);
            }
        }

        internal static string Spreadsheet_RemoveCellsDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_RemoveCellsDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_RemoveCellsDialog_ShiftCellsLeft
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_RemoveCellsDialog_ShiftCellsLeft", resourceCulture);
            }
        }

        internal static string Spreadsheet_RemoveCellsDialog_ShiftCellsUp
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_RemoveCellsDialog_ShiftCellsUp", resourceCulture);
            }
        }

        internal static string Spreadsheet_ScaleFactorDialog_Custom
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_ScaleFactorDialog_Custom", resourceCulture);
            }
        }

        internal static string Spreadsheet_ScaleFactorDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_ScaleFactorDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_ScaleFactorDialog_Magnification
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_ScaleFactorDialog_Magnification", resourceCulture);
            }
        }

        internal static string Spreadsheet_ScaleFactorDialog_RangeError
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_ScaleFactorDialog_RangeError", resourceCulture);
            }
        }

        internal static string Spreadsheet_SelectColorDialog_Current
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SelectColorDialog_Current", resourceCulture);
            }
        }

        internal static string Spreadsheet_SelectColorDialog_Custom
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SelectColorDialog_Custom", resourceCulture);
            }
        }

        internal static string Spreadsheet_SelectColorDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SelectColorDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_SelectColorDialog_New
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SelectColorDialog_New", resourceCulture);
            }
        }

        internal static string Spreadsheet_SelectColorDialog_Standard
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SelectColorDialog_Standard", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_AutoFill
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_AutoFill", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Columns
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Columns", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Date
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Date", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_DateUnit
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_DateUnit", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Day
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Day", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Growth
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Growth", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Linear
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Linear", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Month
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Month", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Rows
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Rows", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_SeriesIn
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_SeriesIn", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_StepValue
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_StepValue", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_StopValue
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_StopValue", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Trend
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Trend", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Type
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Type", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Weekday
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Weekday", resourceCulture);
            }
        }

        internal static string Spreadsheet_SeriesDialog_Year
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SeriesDialog_Year", resourceCulture);
            }
        }

        internal static string Spreadsheet_SheetSelector_Delete
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SheetSelector_Delete", resourceCulture);
            }
        }

        internal static string Spreadsheet_SheetSelector_Insert
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SheetSelector_Insert", resourceCulture);
            }
        }

        internal static string Spreadsheet_SheetSelector_Rename
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SheetSelector_Rename", resourceCulture);
            }
        }

        internal static string Spreadsheet_SheetSelector_TabColor
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_SheetSelector_TabColor", resourceCulture);
            }
        }

        internal static string Spreadsheet_StatusBar_Ready
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StatusBar_Ready", resourceCulture);
            }
        }

        internal static string Spreadsheet_StatusBar_ReadyCapital
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StatusBar_ReadyCapital", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Aligned
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Aligned", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Body
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Body", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Bold
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Bold", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_Border
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_Border", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_Borders
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_Borders", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_Bottom
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_Bottom", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_DiagonalDown
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_DiagonalDown", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_DiagonalUp
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_DiagonalUp", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_Left
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_Left", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_NoBorders
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_NoBorders", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_Right
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_Right", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_BorderProperties_Top
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_BorderProperties_Top", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_DuplicatedStyleName
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_DuplicatedStyleName", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Format
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Format", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Header
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Header", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Headings
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Headings", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_Center
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_Center", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_CenterContinuous
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_CenterContinuous", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_Distributed
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_Distributed", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_Fill
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_Fill", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_General
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_General", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_Justify
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_Justify", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_Left
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_Left", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_HorizontalAlignment_Right
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_HorizontalAlignment_Right", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Indents
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Indents", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Italic
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Italic", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_NewCellStyle
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_NewCellStyle", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_NoShading
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_NoShading", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Shaded
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Shaded", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_StyleIncludes
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_StyleIncludes", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_StyleName
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_StyleName", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Accent1
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Accent1", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Accent2
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Accent2", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Accent3
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Accent3", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Accent4
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Accent4", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Accent5
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Accent5", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Accent6
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Accent6", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Background1
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Background1", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Background2
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Background2", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_FollowedHyperlink
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_FollowedHyperlink", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Hyperlink
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Hyperlink", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Text1
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Text1", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_ThemeColorType_Text2
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_ThemeColorType_Text2", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Underline
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Underline", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_VerticalAlignment_Bottom
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_VerticalAlignment_Bottom", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_VerticalAlignment_Center
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_VerticalAlignment_Center", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_VerticalAlignment_Distributed
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_VerticalAlignment_Distributed", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_VerticalAlignment_Justify
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_VerticalAlignment_Justify", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_VerticalAlignment_Top
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_VerticalAlignment_Top", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_VerticalAlignment_Undetermined
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_VerticalAlignment_Undetermined", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleDialog_Wrap
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleDialog_Wrap", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_Apply
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_Apply", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_Custom
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_Custom", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_DataAndModel
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_DataAndModel", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_Delete
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_Delete", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_Duplicate
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_Duplicate", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_GoodBadAndNeutral
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_GoodBadAndNeutral", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_Modify
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_Modify", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_More
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_More", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_NumberFormat
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_NumberFormat", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_ThemedCellStyles
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_ThemedCellStyles", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_TitlesAndHeadings
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_TitlesAndHeadings", resourceCulture);
            }
        }

        internal static string Spreadsheet_StyleGallery_ToolTipInfo
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_StyleGallery_ToolTipInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Themes_BuiltIn
        {
            get
            {
                return ResourceManager.GetString("Spreadsheet_Themes_BuiltIn", resourceCulture);
            }
        }

        #endregion
    }
}
