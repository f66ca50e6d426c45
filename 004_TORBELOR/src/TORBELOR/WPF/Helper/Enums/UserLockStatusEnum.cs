/*
 * Lists the two account lock states, each with a Description attribute holding its label text.
 */
using System.ComponentModel;

namespace TORBELOR.WPF.Helper.Enums
{
    /// <summary>
    /// 账号状态
    /// </summary>
    public enum UserLockStatusEnum
    {
        [Description("激活状态")]
        Unlocked = 0,

        [Description("锁定状态")]
        Locked = 1
    }
}
