/*
 * One decoded licence: customer, user limit, expiry, issue date, machine serial and product code.
 */
using System;

namespace TORBELOR.WPF.Helper
{
    public class LicenseInfo
    {
        public string CustomerName { get; set; }

        public int MaxUsers { get; set; }

        /// <summary>
        /// 到期日期
        /// </summary>
        public DateTime LicenseDays { get; set; }

        public DateTime SerialDate { get; set; }

        public string SerialNumber { get; set; }

        public string SoftMode { get; set; }
    }
}
