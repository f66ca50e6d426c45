namespace TORBELOR.Windows.Controls {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Strings {
        
        internal static string Spreadsheet_Functions_Pmt_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pmt_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pmt_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pmt_TypeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Power_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Power_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Power_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Power_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Power_PowerInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Power_PowerInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Ppmt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ppmt_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Ppmt_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ppmt_NperInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Ppmt_PerInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Ppmt_PerInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_FrequencyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_FrequencyInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_MaturityInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_RedemptionInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_RedemptionInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Price_YldInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Price_YldInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_PriceDisc_DiscountInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_PriceDisc_DiscountInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_PriceDisc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_PriceDisc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Product_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Product_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Product_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Product_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pv_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pv_FvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pv_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pv_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pv_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pv_NperInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pv_PmtInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pv_PmtInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pv_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pv_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Pv_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Pv_TypeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Quotient_DenominatorInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Quotient_DenominatorInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Quotient_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Quotient_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Quotient_NumeratorInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Quotient_NumeratorInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Radians_AngleInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Radians_AngleInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Radians_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Radians_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_FvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_GuessInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_GuessInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_NperInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_PmtInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_PmtInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_PvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rate_TypeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rate_TypeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Received_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Received_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Received_DiscountInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Received_DiscountInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Received_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Received_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Received_InvestmentInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Received_InvestmentInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Received_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Received_MaturityInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Received_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Received_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rept_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rept_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rept_NumberTimesInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rept_NumberTimesInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rept_TextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rept_TextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Right_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Right_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Right_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Right_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Round_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Round_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Round_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Round_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Round_NumDigitsInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Round_NumDigitsInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_RoundDown_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_RoundDown_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_RoundDown_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_RoundDown_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_RoundUp_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_RoundUp_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_RoundUp_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_RoundUp_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_RoundUpDown_NumDigitsInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_RoundUpDown_NumDigitsInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rri_FvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rri_FvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rri_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rri_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rri_NperInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rri_NperInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Rri_PvInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Rri_PvInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Search_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Search_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sec_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sec_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sec_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sec_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sech_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sech_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sech_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sech_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Second_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Second_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Second_SerialNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Second_SerialNumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sign_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sign_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sign_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sign_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sin_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sin_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sin_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sin_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sinh_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sinh_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sinh_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sinh_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sln_CostInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sln_CostInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sln_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sln_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sln_LifeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sln_LifeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sln_SalvageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sln_SalvageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sqrt_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sqrt_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sqrt_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sqrt_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_SqrtPi_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_SqrtPi_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_SqrtPi_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_SqrtPi_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Stdev_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Stdev_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Stdev_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Stdev_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_StdevA_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_StdevA_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_StdevA_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_StdevA_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_StdevP_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_StdevP_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_StdevP_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_StdevP_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_StdevPA_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_StdevPA_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_StdevPA_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_StdevPA_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sum_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sum_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Sum_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Sum_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_SumSq_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_SumSq_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_SumSq_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_SumSq_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Syd_CostInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Syd_CostInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Syd_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Syd_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Syd_LifeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Syd_LifeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Syd_PerInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Syd_PerInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Syd_SalvageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Syd_SalvageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Tan_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Tan_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Tan_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Tan_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Tanh_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Tanh_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Tanh_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Tanh_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBill_DiscountInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBill_DiscountInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBill_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBill_MaturityInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBill_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBill_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBillEq_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBillEq_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBillPrice_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBillPrice_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBillYield_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBillYield_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TBillYield_PrInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TBillYield_PrInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Time_HourInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Time_HourInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Time_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Time_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Time_MinuteInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Time_MinuteInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Time_SecondInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Time_SecondInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TimeValue_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TimeValue_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_TimeValue_TimeTextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_TimeValue_TimeTextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Today_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Today_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_True_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_True_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Trunc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Trunc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Trunc_NumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Trunc_NumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Trunc_NumDigitsInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Trunc_NumDigitsInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Type_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Type_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Type_ValueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Type_ValueInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Upper_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Upper_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Upper_TextInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Upper_TextInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_CostInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_CostInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_EndPeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_EndPeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_FactorInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_FactorInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_LifeInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_LifeInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_NoSwitchInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_NoSwitchInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_SalvageInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_SalvageInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Vdb_StartPeriodInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Vdb_StartPeriodInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Xor_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Xor_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Xor_LogicalInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Xor_LogicalInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Year_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Year_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Year_SerialNumberInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Year_SerialNumberInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_BasisInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_BasisInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_FrequencyInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_FrequencyInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_MaturityInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_MaturityInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_PrInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_PrInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_RedemptionInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_RedemptionInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_Yield_SettlementInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_Yield_SettlementInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_YieldDisc_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_YieldDisc_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_YieldMat_Info {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_YieldMat_Info", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_YieldMat_IssueInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_YieldMat_IssueInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_YieldMat_PrInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_YieldMat_PrInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_Functions_YieldMat_RateInfo {
            get {
                return ResourceManager.GetString("Spreadsheet_Functions_YieldMat_RateInfo", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_FunctionsMenu_InsertFunction {
            get {
                return ResourceManager.GetString("Spreadsheet_FunctionsMenu_InsertFunction", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertCellsDialog_EntireColumn {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertCellsDialog_EntireColumn", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertCellsDialog_EntireRow {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertCellsDialog_EntireRow", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertCellsDialog_Header {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertCellsDialog_Header", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertCellsDialog_Insert {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertCellsDialog_Insert", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertCellsDialog_ShiftCellsDown {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertCellsDialog_ShiftCellsDown", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertCellsDialog_ShiftCellsRight {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertCellsDialog_ShiftCellsRight", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertFunctionDialog_All {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_All", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertFunctionDialog_DateTime {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_DateTime", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertFunctionDialog_Engineering {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Engineering", resourceCulture);
            }
        }
        
        internal static string Spreadsheet_InsertFunctionDialog_Financial {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertFunctionDialog_Financial", resourceCulture);
            }
        }
    }
}
