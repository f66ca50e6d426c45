namespace TORBELOR.Windows.Controls {
    internal partial class Strings {
        
        internal static string Spreadsheet_Functions_CoupPcd_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_CoupPcd_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Csc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Csc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Csc_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Csc_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Csch_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Csch_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Csch_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Csch_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Cum_EndPeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Cum_EndPeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Cum_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Cum_NperInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Cum_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Cum_PvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Cum_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Cum_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Cum_StartPeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Cum_StartPeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Cum_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Cum_TypeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_CumIPmt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_CumIPmt_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_CumPrinc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_CumPrinc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Date_DayInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Date_DayInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Date_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Date_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Date_MonthInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Date_MonthInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Date_YearInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Date_YearInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Datevalue_DateTextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Datevalue_DateTextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_DateValue_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_DateValue_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Day_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Day_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Day_SerialNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Day_SerialNumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Db_CostInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Db_CostInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Db_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Db_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Db_LifeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Db_LifeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Db_MonthInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Db_MonthInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Db_PeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Db_PeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Db_SalvageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Db_SalvageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Bin_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Bin_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Bin_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Bin_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Bin_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Bin_PlacesInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Hex_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Hex_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Hex_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Hex_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Hex_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Hex_PlacesInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Oct_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Oct_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Oct_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Oct_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dec2Oct_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dec2Oct_PlacesInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Degrees_AngleInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Degrees_AngleInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Degrees_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Degrees_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Delta_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Delta_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Delta_Number1Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Delta_Number1Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Delta_Number2Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Delta_Number2Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Disc_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Disc_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Disc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Disc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Disc_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Disc_MaturityInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Disc_PrInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Disc_PrInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Disc_RedemptionInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Disc_RedemptionInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Disc_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Disc_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Dollar_FractionInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Dollar_FractionInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_DollarDe_FractionalDollarInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_DollarDe_FractionalDollarInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_DollarDe_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_DollarDe_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_DollarFr_DecimalDollarInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_DollarFr_DecimalDollarInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_DollarFr_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_DollarFr_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_CouponInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_CouponInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_FrequencyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_FrequencyInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_MaturityInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Duration_YldInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Duration_YldInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Effect_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Effect_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Effect_NominalRateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Effect_NominalRateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Effect_NperyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Effect_NperyInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Erf_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Erf_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Erf_LowerLimitInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Erf_LowerLimitInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Erf_UpperLimitInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Erf_UpperLimitInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErfC_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErfC_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErfC_XInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErfC_XInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErfCPrecise_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErfCPrecise_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErfCPrecise_XInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErfCPrecise_XInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErfPrecise_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErfPrecise_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErfPrecise_XInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErfPrecise_XInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErrorType_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErrorType_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ErrorType_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ErrorType_ValueInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Even_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Even_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Even_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Even_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Exact_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Exact_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Exact_Text1Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Exact_Text1Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Exact_Text2Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Exact_Text2Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Exp_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Exp_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Exp_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Exp_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fact_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fact_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fact_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fact_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Factdouble_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Factdouble_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Factdouble_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Factdouble_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_False_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_False_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Find_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Find_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_FindSearch_FindTextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_FindSearch_FindTextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_FindSearch_StartNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_FindSearch_StartNumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_FindSearch_WithinTextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_FindSearch_WithinTextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Floor_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Floor_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Floor_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Floor_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Floor_SignificanceInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Floor_SignificanceInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_FloorMath_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_FloorMath_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_FloorMath_ModeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_FloorMath_ModeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_FloorPrecise_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_FloorPrecise_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fv_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fv_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fv_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fv_NperInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fv_PmtInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fv_PmtInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fv_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fv_PvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fv_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fv_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Fv_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Fv_TypeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Gcd_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Gcd_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Gcd_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Gcd_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_GEStep_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_GEStep_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_GEStep_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_GEStep_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_GEStep_StepInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_GEStep_StepInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Bin_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Bin_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Bin_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Bin_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Bin_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Bin_PlacesInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Dec_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Dec_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Dec_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Dec_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Oct_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Oct_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Oct_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Oct_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hex2Oct_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hex2Oct_PlacesInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hour_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hour_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hour_SerialNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hour_SerialNumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hyperlink_FriendlyNameInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hyperlink_FriendlyNameInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hyperlink_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hyperlink_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Hyperlink_LinkLocationInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Hyperlink_LinkLocationInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_If_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_If_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_If_LogicalTestInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_If_LogicalTestInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_If_ValueIfFalseInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_If_ValueIfFalseInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_If_ValueIfTrueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_If_ValueIfTrueInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImAbs_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImAbs_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImAbs_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImAbs_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Imaginary_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Imaginary_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Imaginary_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Imaginary_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImArgument_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImArgument_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImArgument_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImArgument_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImConjugate_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImConjugate_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImConjugate_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImConjugate_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCos_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCos_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCos_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCos_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCosh_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCosh_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCosh_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCosh_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCot_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCot_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCot_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCot_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCsc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCsc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCsc_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCsc_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCsch_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCsch_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImCsch_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImCsch_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImDiv_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImDiv_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImDiv_Inumber1Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImDiv_Inumber1Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImDiv_Inumber2Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImDiv_Inumber2Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImExp_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImExp_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImExp_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImExp_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImLn_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImLn_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImLn_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImLn_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImLog10_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImLog10_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImLog10_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImLog10_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImLog2_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImLog2_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImLog2_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImLog2_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImPower_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImPower_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImPower_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImPower_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImPower_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImPower_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImProduct_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImProduct_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImProduct_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImProduct_InumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_ImReal_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImReal_Info", resourceCulture);
            }
        }
    }
}
