/*
 * Plain data holder with FID, FCOMPUTER and FUSERID strings and two nullable times, FLOGINTIME and
 * FLASTTIME.
 */
using System;
using TORBELOR.Common;

namespace TORBELOR.WPF.Helper
{
    internal class UserLoginInfo
    {
        public string FID { set; get; }

        public string FCOMPUTER { set; get; }

        public string FUSERID { set; get; }

        public DateTime? FLOGINTIME { set; get; }

        public DateTime? FLASTTIME { set; get; }
    }
}
