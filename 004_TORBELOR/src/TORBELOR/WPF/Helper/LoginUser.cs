/*
 * Holds what a login request sends and what the server returns for one user: account and name, the
 * password in encrypted form, identifiers issued at login, the default organisation, a photo,
 * admin and device flags, and lockout details such as error count, lock status and last lock time.
 * String members start empty rather than null. GetPassWord recovers the plain password by passing
 * PASSWORD through TypeExtend.ToStringEx and then SymmetricMethod.Decrypt.
 */
using System;

namespace TORBELOR.WPF.Helper
{
    public class LoginUser
    {
        public string ERPID { set; get; } = string.Empty;

        /// <summary>
        /// PDA登录返回的加密密钥
        /// </summary>
        public string PAID { get; set; } = string.Empty;

        /// <summary>
        /// PDA登录返回的加密密钥
        /// </summary>
        public string SUID { get; set; } = string.Empty;

        /// <summary>
        /// Customer User ID, platform login returns the encrypted key
        /// </summary>
        public string CUID { get; set; } = string.Empty;

        /// <summary>
        /// PDA登录返回的加密密钥
        /// </summary>
        public string PATYPE { get; set; } = string.Empty;

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string USERNAME { get; set; } = string.Empty;

        /// <summary>
        /// 用户账号
        /// </summary>
        public string USERID { get; set; } = string.Empty;
        /// <summary>
        /// 传入密文
        /// </summary>
        public string PASSWORD { get; set; } = string.Empty;

        public LoginUser() { ISADMIN = false; ISCODEUSER = false; }

        /// <summary>
        /// 默认库存组织
        /// </summary>
        public string DEFAULTORG { get; set; } = string.Empty;

        /// <summary>
        /// ISPDA, ERRTYPE, FENABLEADMIN and the lockout fields are not initialised and start at
        /// false, zero or DateTime.MinValue.
        /// </summary>
        public bool ISPDA { get; set; }

        /// <summary>
        /// 照片
        /// </summary>
        public byte[] PHOTO { get; set; }

        /// <summary>
        /// 账户验证错误类型
        /// 0:无错误
        /// 1：账户名或密码错误
        /// 2：账户锁定
        /// </summary>
        public int ERRTYPE { set; get; }

        /// <summary>
        /// true 管理员  false 普通
        /// </summary>
        public bool ISADMIN { set; get; }

        /// <summary>
        /// 是否IMService机器
        /// </summary>
        public bool ISCODEUSER { get; set; }

        /// <summary>
        /// 解密后密码
        /// </summary>
        /// <returns></returns>
        public string GetPassWord()
        {
            // Decrypts on every call; the decrypted text is never stored on the object.
            return SymmetricMethod.Decrypt(TypeExtend.ToStringEx(PASSWORD));
        }

        /// <summary>
        /// 登录时API未验证密码的用户
        /// </summary>
        public bool FENABLEADMIN { set; get; }
        /// <summary>
        /// 密码错误次数
        /// </summary>
        public int PWDERRTIMES { set; get; }
        /// <summary>
        /// 账户锁定状态
        /// </summary>
        public int LOCKSTATUS { set; get; }
        /// <summary>
        /// 最后锁定时间
        /// </summary>
        public DateTime LASTLOCKTIME { set; get; }
    }
}
