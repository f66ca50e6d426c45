/*
 * Holds the details of a signed-in session: application server address, path and port, the user's
 * account, name and password, the database alias, language, backend, admin flag, company and a set
 * of identifier strings. Every member is a plain settable property with no validation, so values
 * are only as complete as whoever fills them.
 */
namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 登录信息
    /// </summary>
    public class Context
    {
        /// <summary>
        /// 应用服务器
        /// </summary>
        public string APServer { set; get; }

        /// <summary>
        /// 应用目录
        /// </summary>
        public string APPath { set; get; }

        /// <summary>
        /// 端口
        /// </summary>
        public int APPPort { set; get; }

        /// <summary>
        /// 用户账号
        /// </summary>
        public string UserID { set; get; }

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName { set; get; }

        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPwd { set; get; }

        /// <summary>
        /// 数据库
        /// </summary>
        public string DBAias { set; get; }

        private Language_type _LanguageType;
        /// <summary>
        /// 语言类型
        /// </summary>
        public Language_type LanguageType
        {
            get { return _LanguageType; }
            set { _LanguageType = value; }
        }

        /// <summary>
        /// 后端类型
        /// </summary>
        public string Backend { get; set; }

        /// <summary>
        /// 是否超级用户
        /// </summary>
        public bool IsAdmin { set; get; }

        /// <summary>
        /// 地址ID(ID编号)
        /// </summary>
        public string FCompanyID { set; get; }

        /// <summary>
        /// 地址ID(ID编号)
        /// </summary>
        public string FCompanyName { set; get; }

        public string PAType { get; set; }

        public string PAID { get; set; }

        public string SUID { set; get; }

        public string ERPID { get; set; }

        public string CUID { get; set; }
    }
}
