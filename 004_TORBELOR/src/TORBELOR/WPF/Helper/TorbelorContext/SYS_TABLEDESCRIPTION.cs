/*
 * Maps one row of SYS_TABLEDESCRIPTION. Each property has a column of the same name, and
 * GetSelectSql lists all 20 columns in property order. String members start empty rather than
 * null, and both DateTime members start at a fixed value, so a new instance has no null fields.
 * Clone gives an independent copy.
 */
using System;

namespace TORBELOR.WPF.Helper.TorbelorContext
{
    public class SYS_TABLEDESCRIPTION
    {
        public string FNUMBER { get; set; } = string.Empty;
        public string FNAME { get; set; } = string.Empty;
        public string FNOTE { get; set; } = string.Empty;
        public string FCNAME { get; set; } = string.Empty;
        public string FTNAME { get; set; } = string.Empty;
        public string FENAME { get; set; } = string.Empty;
        public string FTYPE { get; set; } = string.Empty;
        public string FTTYPE { get; set; } = string.Empty;
        public string FINTERID { get; set; } = string.Empty;
        public string FGROUPID { get; set; } = string.Empty;
        public int FSTATUS { get; set; }
        public bool FDELETED { get; set; }
        public string FCOMPANYID { get; set; } = string.Empty;
        public DateTime C_YMD { get; set; } = new DateTime(1900, 1, 1);
        public string C_USER { get; set; } = string.Empty;
        public DateTime M_YMD { get; set; } = new DateTime(1900, 1, 1);
        public string M_USER { get; set; } = string.Empty;
        public string UID { get; set; } = string.Empty;
        public bool FENABLEAUDITLOG { get; set; }
        public bool FNEEDTBSP { get; set; }
        /// <summary>
        /// MemberwiseClone copies every field. All fields are strings, numbers, booleans or
        /// DateTime values, so setting a property on the copy leaves the original unchanged.
        /// </summary>
        public SYS_TABLEDESCRIPTION Clone()
        {
            return MemberwiseClone() as SYS_TABLEDESCRIPTION;
        }
        /// <summary>
        /// Ends in WHERE 1=1 plus a trailing space, so callers can append conditions that begin
        /// with AND without checking whether any came before. For example, appending "AND FDELETED
        /// = 0" gives a complete query.
        /// </summary>
        public static string GetSelectSql()
        {
            return "SELECT FNUMBER, FNAME, FNOTE, FCNAME, FTNAME, FENAME, FTYPE, FTTYPE, FINTERID, FGROUPID, FSTATUS, FDELETED, FCOMPANYID, C_YMD, C_USER, M_YMD, M_USER, UID, FENABLEAUDITLOG, FNEEDTBSP FROM SYS_TABLEDESCRIPTION WHERE 1=1 ";
        }
    }
}
