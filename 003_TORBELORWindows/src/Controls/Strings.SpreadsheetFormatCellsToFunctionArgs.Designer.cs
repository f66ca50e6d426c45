namespace TORBELOR.Windows.Controls {
    internal partial class Strings {
        
        internal static string Spreadsheet_FindAndReplaceDialog_Sheet {
            get {
                return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Sheet", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FindAndReplaceDialog_SheetColumn {
            get {
                return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_SheetColumn", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FindAndReplaceDialog_Value {
            get {
                return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Value", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FindAndReplaceDialog_Values {
            get {
                return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Values", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FindAndReplaceDialog_Within {
            get {
                return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Within", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FindAndReplaceDialog_Workbook {
            get {
                return ResourceManager.GetString("Spreadsheet_FindAndReplaceDialog_Workbook", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FontGallery_ConfirmThemeFontsDelete {
            get {
                return ResourceManager.GetString("Spreadsheet_FontGallery_ConfirmThemeFontsDelete", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Bottom {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Bottom", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Center {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Center", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_General {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_General", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Horizontal {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Horizontal", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Indent {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Indent", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_IndentBracketed {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_IndentBracketed", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Left {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Left", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_MergeCells {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_MergeCells", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Right {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Right", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_TextAlignment {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_TextAlignment", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_TextControl {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_TextControl", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Top {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Top", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_Vertical {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_Vertical", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Alignment_WrapText {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Alignment_WrapText", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Border {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Border", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Color {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Color", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Inside {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Inside", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Line {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Line", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_None {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_None", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Outline {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Outline", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Presets {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Presets", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Style {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Style", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Border_Text {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Border_Text", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_BackgroundColor {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_BackgroundColor", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_FillEffects {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_FillEffects", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_MoreColors {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_MoreColors", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_NoColor {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_NoColor", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_PatternColor {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_PatternColor", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_PatternStyle {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_PatternStyle", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Fill_Sample {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Fill_Sample", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_AaBbCcYyZz {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_AaBbCcYyZz", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Body {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Body", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Color {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Color", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Double {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Double", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Font {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Font", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_FontInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_FontInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_FontStyle {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_FontStyle", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Headings {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Headings", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_None {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_None", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_NormalFont {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_NormalFont", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Preview {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Preview", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Single {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Single", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Size {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Size", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_SizeError {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_SizeError", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Font_Underline {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Font_Underline", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Accounting {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Accounting", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AccountingInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AccountingInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AsEighths {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AsEighths", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AsHalves {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AsHalves", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AsHundredths {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AsHundredths", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AsQuarters {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AsQuarters", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AsSixteenths {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AsSixteenths", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_AsTenths {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_AsTenths", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Category {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Category", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Currency {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Currency", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_CurrencyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_CurrencyInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Custom {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Custom", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_CustomInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_CustomInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Date {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Date", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_DateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_DateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_DecimalPlaces {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_DecimalPlaces", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Fraction {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Fraction", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_General {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_General", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_GeneralInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_GeneralInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Locale {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Locale", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_NegativeNumbers {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_NegativeNumbers", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_None {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_None", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Number {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Number", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Percentage {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Percentage", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_PercentageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_PercentageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Sample {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Sample", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Scientific {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Scientific", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Special {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Special", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_SpecialInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_SpecialInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Symbol {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Symbol", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Text {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Text", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_TextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_TextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Time {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Time", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_TimeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_TimeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_Type {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_Type", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_UpToOneDigit {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_UpToOneDigit", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_UpToThreeDigits {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_UpToThreeDigits", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_UpToTwoDigits {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_UpToTwoDigits", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Number_UseSeparator {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Number_UseSeparator", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FormatCellsDialog_Text {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCellsDialog_Text", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Abs_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Abs_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Abs_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Abs_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AccrIntM_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AccrIntM_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AccrIntM_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AccrIntM_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AccrIntM_IssueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AccrIntM_IssueInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AccrIntM_ParInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AccrIntM_ParInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AccrIntM_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AccrIntM_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AccrIntM_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AccrIntM_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acos_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acos_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acos_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acos_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acosh_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acosh_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acosh_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acosh_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acot_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acot_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acot_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acot_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acoth_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acoth_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Acoth_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Acoth_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_CostInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_CostInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_DatePurchasedInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_DatePurchasedInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_FirstPeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_FirstPeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_PeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_PeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorDegrc_SalvageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorDegrc_SalvageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_CostInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_CostInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_DatePurchasedInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_DatePurchasedInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_FirstperiodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_FirstperiodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_PeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_PeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_AmorLinc_SalvageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_AmorLinc_SalvageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_And_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_And_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_And_LogicalInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_And_LogicalInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Angle {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Angle", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Basis {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Basis", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Cost {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Cost", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Coupon {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Coupon", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_DatePurchased {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_DatePurchased", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_DateText {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_DateText", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Day {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Day", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_DecimalDollar {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_DecimalDollar", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Denominator {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Denominator", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Discount {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Discount", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Divisor {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Divisor", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_EffectRate {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_EffectRate", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_EndPeriod {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_EndPeriod", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_Factor {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_Factor", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_FindText {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_FindText", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Args_FirstCoupon {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Args_FirstCoupon", resourceCulture);
            }
        }
    }
}
