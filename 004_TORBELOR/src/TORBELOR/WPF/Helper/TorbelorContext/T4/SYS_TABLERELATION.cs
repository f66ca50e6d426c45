/*
 * Has the same members, defaults, Clone and SQL text as SYS_TABLERELATION in TorbelorContext,
 * declared in the T4 namespace. Both types have the same simple name, so code that imports both
 * namespaces must qualify whichever one it means. The two types are distinct, so an instance of
 * one cannot be assigned to the other without copying values.
 */
using System;

namespace TORBELOR.WPF.Helper.TorbelorContext.T4
{
    public class SYS_TABLERELATION
    {
        public string FSTABLEID { get; set; } = string.Empty;
        public string FRETYPE { get; set; } = string.Empty;
        public string FMTABLEKEY { get; set; } = string.Empty;
        public string FRTABLEKEY { get; set; } = string.Empty;
        public string FNOTE { get; set; } = string.Empty;
        public string FINTERID { get; set; } = string.Empty;
        public int FENTRYID { get; set; } = 0;
        public string FDETAILID { get; set; } = string.Empty;
        public int FSTATUS { get; set; } = 0;
        public bool FDELETED { get; set; } = false;

        public string FCOMPANYID { get; set; } = string.Empty;
        public DateTime C_YMD { get; set; } = new DateTime(1900, 1, 1);
        public string C_USER { get; set; } = string.Empty;
        public DateTime M_YMD { get; set; } = new DateTime(1900, 1, 1);
        public string M_USER { get; set; } = string.Empty;
        public string UID { get; set; } = string.Empty;
        /// <summary>
        /// MemberwiseClone copies all 16 fields. Since none of them is a mutable reference, edits
        /// to the clone stay separate from the original.
        /// </summary>
        public SYS_TABLERELATION Clone()
        {
            return this.MemberwiseClone() as SYS_TABLERELATION;
        }
        /// <summary>
        /// Returns the same query text as the TorbelorContext version, ending in "WHERE 1=1 " so
        /// that AND conditions can be appended directly.
        /// </summary>
        public static string GetSelectSql()
        {
            return "SELECT FSTABLEID, FRETYPE, FMTABLEKEY, FRTABLEKEY, FNOTE, FINTERID, FENTRYID, FDETAILID, FSTATUS, FDELETED, FCOMPANYID, C_YMD, C_USER, M_YMD, M_USER, UID FROM SYS_TABLERELATION WHERE 1=1 ";
        }
    }
}
