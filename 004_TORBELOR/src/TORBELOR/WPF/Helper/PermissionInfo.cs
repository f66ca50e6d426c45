/*
 * Serializable record of one permission entry, pairing a key, code and name with a bit value, a
 * program key, a menu type and whether the permission is granted.
 */
using System;

namespace TORBELOR.WPF.Helper
{
    [Serializable()]
    public class PermissionInfo
    {
        public int bitMap { set; get; }

        public string Code { set; get; }

        public bool HasPermission { set; get; }

        public string Key { set; get; }

        public string Name { set; get; }

        public string PrgKey { set; get; }

        public MenuType Type { set; get; }
    }
}
