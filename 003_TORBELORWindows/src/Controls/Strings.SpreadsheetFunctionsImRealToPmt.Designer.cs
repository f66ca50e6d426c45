namespace TORBELOR.Windows.Controls {
    internal partial class Strings {

        internal static string Spreadsheet_Functions_ImReal_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImReal_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSec_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSec_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSec_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSec_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSech_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSech_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSech_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSech_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSin_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSin_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSin_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSin_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSinh_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSinh_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSinh_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSinh_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSqrt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSqrt_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSqrt_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSqrt_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSub_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSub_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSub_Inumber1Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSub_Inumber1Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSub_Inumber2Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSub_Inumber2Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSum_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSum_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImSum_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImSum_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImTan_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImTan_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_ImTan_InumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_ImTan_InumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Int_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Int_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Int_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Int_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IntRate_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IntRate_BasisInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IntRate_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IntRate_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IntRate_InvestmentInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IntRate_InvestmentInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IntRate_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IntRate_MaturityInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IntRate_RedemptionInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IntRate_RedemptionInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IntRate_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IntRate_SettlementInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_FvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_NperInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_PerInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_PerInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_PvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_RateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ipmt_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ipmt_TypeInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Is_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Is_ValueInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsBlank_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsBlank_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsBlank_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsBlank_ValueInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsErr_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsErr_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsErr_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsErr_ValueInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsError_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsError_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsEven_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsEven_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsEven_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsEven_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsFormula_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsFormula_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsFormula_ReferenceInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsFormula_ReferenceInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsLogical_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsLogical_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsNA_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsNA_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsNonText_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsNonText_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsNumber_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsNumber_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsoCeiling_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsoCeiling_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsoCeiling_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsoCeiling_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsoCeiling_SignificanceInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsoCeiling_SignificanceInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsOdd_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsOdd_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsOdd_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsOdd_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ispmt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ispmt_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ispmt_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ispmt_NperInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ispmt_PerInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ispmt_PerInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ispmt_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ispmt_PvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ispmt_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ispmt_RateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsRef_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsRef_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_IsText_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_IsText_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Lcm_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Lcm_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Lcm_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Lcm_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Left_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Left_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Left_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Left_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Len_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Len_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Len_TextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Len_TextInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ln_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ln_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Ln_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ln_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Log_BaseInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Log_BaseInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Log_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Log_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Log_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Log_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Log10_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Log10_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Log10_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Log10_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Lower_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Lower_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Lower_TextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Lower_TextInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_LeftRight_TextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_LeftRight_TextInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Max_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Max_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Max_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Max_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MaxA_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MaxA_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MaxA_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MaxA_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_BasisInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_CouponInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_CouponInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_FrequencyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_FrequencyInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_MaturityInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_SettlementInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MDuration_YldInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MDuration_YldInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Median_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Median_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Median_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Median_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Min_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Min_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Min_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Min_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MinA_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MinA_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MinA_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MinA_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Minute_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Minute_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Minute_SerialNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Minute_SerialNumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Mod_DivisorInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Mod_DivisorInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Mod_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Mod_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Mod_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Mod_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Mode_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Mode_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Mode_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Mode_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Month_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Month_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Month_SerialNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Month_SerialNumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MRound_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MRound_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MRound_MultipleInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MRound_MultipleInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_MRound_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_MRound_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Multinomial_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Multinomial_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Multinomial_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Multinomial_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_N_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_N_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_N_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_N_ValueInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_NA_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_NA_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nominal_EffectRateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nominal_EffectRateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nominal_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nominal_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nominal_NperyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nominal_NperyInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Not_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Not_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Not_LogicalInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Not_LogicalInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nper_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nper_FvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nper_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nper_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nper_PmtInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nper_PmtInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nper_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nper_PvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nper_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nper_RateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Nper_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Nper_TypeInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Npv_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Npv_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Npv_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Npv_RateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Npv_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Npv_ValueInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Bin_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Bin_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Bin_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Bin_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Bin_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Bin_PlacesInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Dec_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Dec_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Dec_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Dec_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Hex_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Hex_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Hex_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Hex_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Oct2Hex_PlacesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Oct2Hex_PlacesInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Odd_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Odd_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Odd_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Odd_NumberInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddF_FirstCouponInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddF_FirstCouponInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddF_IssueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddF_IssueInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFL_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFL_BasisInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFL_FrequencyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFL_FrequencyInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFL_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFL_MaturityInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFL_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFL_RateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFL_RedemptionInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFL_RedemptionInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFL_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFL_SettlementInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFPrice_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFPrice_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddFYield_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddFYield_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddLPrice_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddLPrice_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddLPrice_LastInterestInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddLPrice_LastInterestInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddLYield_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddLYield_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddLYield_LastInterestInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddLYield_LastInterestInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddPrice_YldInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddPrice_YldInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_OddYield_PrInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_OddYield_PrInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Or_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Or_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Or_LogicalInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Or_LogicalInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_PDuration_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_PDuration_FvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_PDuration_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_PDuration_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_PDuration_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_PDuration_PvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_PDuration_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_PDuration_RateInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Pi_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pi_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Pmt_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pmt_FvInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Pmt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pmt_Info", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Pmt_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pmt_NperInfo", resourceCulture);
            }
        }

        internal static string Spreadsheet_Functions_Pmt_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pmt_PvInfo", resourceCulture);
            }
        }
    }
}
