/*
 * One organisation record with an internal ID, a number and a name; ToString returns just FNAME,
 * so lists show the name, and a record without a name returns null.
 */
using System;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 组织结构
    /// </summary>
    public class OrgStructure
    {
        /// <summary>
        /// FINTERID
        /// </summary>
        public string FINTERID { set; get; }

        /// <summary>
        /// FNUMBER
        /// </summary>
        public string FNUMBER { set; get; }

        /// <summary>
        /// FNAME
        /// </summary>
        public string FNAME { set; get; }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>String</returns> 
        public override string ToString()
        {
            return this.FNAME;
        }
    }
}
