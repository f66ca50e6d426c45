/*
 * Holds process-wide session state in static members: server address, logged-in user, selected
 * account set, language, backend, permissions and caches. The static constructor sets defaults
 * before first use: the machine name as server, port 80, simplified Chinese, MsSql, a new FID and
 * empty collections. CreateContext and GetContext copy the same subset of fields into a Context,
 * as JSON or as an object, and GetContext(string) turns that JSON back into a Context. ProductVer
 * and ProductUpdateFiles load a version assembly from a FileInfo folder each time they are read.
 */
using Microsoft.Win32;
using TORBELOR.Common;
using TORBELOR.Windows.Controls.Navigation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.WPF.Helper
{
    public class TORBELORContext
    {
        public static string Ver { get; set; } = "V6.1.36";
        public static int ProductType { get; set; } = 0;

        private static Language_type _LanguageType;
        private static string _APServer;
        /// <summary>
        /// Set once in the static constructor and never changed here, so LoginTime is the moment
        /// this type was first initialized.
        /// </summary>
        private static DateTime _LoginTime;
        private static string _OtherKey;

        public static string OtherKey
        {
            get { return TORBELORContext._OtherKey; }
            set { TORBELORContext._OtherKey = value; }
        }
        /// <summary>
        /// These caches are created in the static constructor; their setters can replace them,
        /// including with null.
        /// </summary>
        private static Hashtable _DataEntityCache = null;
        private static Hashtable _ODataEntityCache = null;
        private static Hashtable _DefaultParas = null;
        private static byte[] _UserPhoto = null;
        private static List<string> _menuList = null;
        private static string _GroupField = null;
        private static string _CompanyField = null;

        private static int _APPPort;

        static TORBELORContext()
        {
            TORBELORContext._APServer = Environment.MachineName;
            _LanguageType = Language_type.Chinese_Simplified;
            TORBELORContext.FID = Guid.NewGuid().ToString();
            UserPrgPermissionInfo = new Dictionary<string, List<PermissionInfo>>();
            _DataEntityCache = new Hashtable();
            _ODataEntityCache = new Hashtable();
            _DefaultParas = new Hashtable();
            _LoginTime = DateTime.Now;
            _APPPort = 80;//默认AP端口
            _GroupField = "FGROUPID";
            _CompanyField = "FCOMPANYID";
            TORBELORContext.Backend = Backend.MsSql;
            _OrgList = new List<OrgStructure>();
            PermissionList = new List<PermissionInfo>();
            MenuList = new List<string>();
        }

        public static Hashtable DataEntityCache
        {
            get { return _DataEntityCache; }
            set { _DataEntityCache = value; }
        }

        public static Hashtable DefaultParas
        {
            get { return _DefaultParas; }
            set { _DefaultParas = value; }
        }

        public static Hashtable ODataEntityCache
        {
            get { return _ODataEntityCache; }
            set { _ODataEntityCache = value; }
        }

        public static string APServer
        {
            get { return _APServer; }
            set { _APServer = value; }
        }

        public static DateTime LicenseDays { get; set; }

        public static string SerialNumber { get; set; }

        public static string CustomerName { get; set; }

        public static bool IsDEVUser { get; set; }

        public static bool IsCodeUser { get; set; }

        public static bool IsAdmin { get; set; }

        public static string UpVer { get; set; }

        public static string FID { get; set; }

        public static string APPath { get; set; }

        public static int APPPort
        {
            get { return _APPPort; }
            set { _APPPort = value; }
        }

        public static string UserID { get; set; }

        /// <summary>
        /// 登录时间
        /// </summary>
        public static DateTime LoginTime
        {
            get { return _LoginTime; }
        }

        /// <summary>
        /// 当前登录时间转换成字符串 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string SLoginTime
        {
            get { return _LoginTime.ToStringEx("YMD HMS"); }
        }

        public static string UserName { get; set; }

        public static string PAType { get; set; }

        public static string ERPID { get; set; }
        /// <summary>
        /// 登录帐号超时退出时间(分钟数),-1表示永不退出
        /// </summary>
        public static int LogOutMinutes { get; set; }

        public static string PAID { get; set; }

        public static string SUID { get; set; }

        public static string CUID { get; set; }

        public static string FKey { get; set; }
        /// <summary>
        /// 登录选择的账套
        /// </summary>
        public static string DBAias { get; set; }
        /// <summary>
        /// 登录选择的账套名称
        /// </summary>
        public static string DBAiasName { get; set; }

        public static Language_type LanguageType
        {
            get
            {
                return _LanguageType;
            }
            set { _LanguageType = value; }
        }
        /// <summary>
        /// 当前数据库类型
        /// </summary>
        public static Backend Backend { get; set; }

        public static int MaxUsers { get; set; }
        private static List<OrgStructure> _OrgList;
        /// <summary>
        /// 登录账户对应机构权限列表
        /// </summary>
        public static List<OrgStructure> OrgList
        {
            get { return _OrgList; }
            set { _OrgList = value; }
        }
        /// <summary>
        /// 登录使用的账套ID
        /// </summary>
        public static string FCompanyID { get; set; }
        /// <summary>
        /// 登录使用的账套名称
        /// </summary>
        public static string FCompanyName { get; set; }

        /// <summary>
        /// Backend is stored as its enum name, for example "MsSql", not as its number.
        /// </summary>
        public static string CreateContext()
        {
            Context wContext = new Context();
            wContext.APServer = TORBELORContext.APServer;
            wContext.APPath = TORBELORContext.APPath;
            wContext.APPPort = TORBELORContext.APPPort;
            wContext.UserID = TORBELORContext.UserID;
            wContext.UserName = TORBELORContext.UserName;
            wContext.DBAias = TORBELORContext.DBAias;
            wContext.LanguageType = TORBELORContext.LanguageType;
            wContext.Backend = Enum.GetName(TORBELORContext.Backend.GetType(), TORBELORContext.Backend);
            wContext.IsAdmin = TORBELORContext.IsAdmin;
            wContext.FCompanyID = TORBELORContext.FCompanyID;
            wContext.FCompanyName = TORBELORContext.FCompanyName;
            wContext.PAID = TORBELORContext.PAID;
            wContext.PAType = TORBELORContext.PAType;
            wContext.CUID = TORBELORContext.CUID;
            wContext.SUID = TORBELORContext.SUID;
            wContext.ERPID = TORBELORContext.ERPID;

            return Newtonsoft.Json.JsonConvert.SerializeObject(wContext);
        }
        public static Context GetContext()
        {
            Context wContext = new Context();
            wContext.APServer = TORBELORContext.APServer;
            wContext.APPath = TORBELORContext.APPath;
            wContext.APPPort = TORBELORContext.APPPort;
            wContext.UserID = TORBELORContext.UserID;
            wContext.UserName = TORBELORContext.UserName;
            wContext.DBAias = TORBELORContext.DBAias;
            wContext.LanguageType = TORBELORContext.LanguageType;
            wContext.Backend = Enum.GetName(TORBELORContext.Backend.GetType(), TORBELORContext.Backend);
            wContext.IsAdmin = TORBELORContext.IsAdmin;
            wContext.FCompanyID = TORBELORContext.FCompanyID;
            wContext.FCompanyName = TORBELORContext.FCompanyName;
            wContext.PAID = TORBELORContext.PAID;
            wContext.PAType = TORBELORContext.PAType;
            wContext.CUID = TORBELORContext.CUID;
            wContext.SUID = TORBELORContext.SUID;
            wContext.ERPID = TORBELORContext.ERPID;
            return wContext;
        }

        /// <summary>
        /// Expects the JSON produced by CreateContext.
        /// </summary>
        public static Context GetContext(string context)
        {
            return PublicFunction.DeserializeObject<Context>(context); ;
        }

        private static bool _IsDev = false;
        private static bool _FEnableAdmin = false;
        public static bool IsDev
        {
            get { return _IsDev; }
            set { _IsDev = value; }
        }
        public static bool FEnableAdmin
        {
            get { return _FEnableAdmin; }
            set { _FEnableAdmin = value; }
        }

        public static ContentControl IDEMainWindow { get; set; }

        public static Dictionary<string, List<PermissionInfo>> UserPrgPermissionInfo { get; set; }
        public static byte[] UserPhoto
        {
            get { return TORBELORContext._UserPhoto; }
            set { TORBELORContext._UserPhoto = value; }
        }

        public static List<string> MenuList
        {
            get { return TORBELORContext._menuList; }
            set { TORBELORContext._menuList = value; }
        }

        public static string GroupField
        {
            get { return _GroupField; }
            set { _GroupField = value; }
        }
        public static string CompanyField
        {
            get { return _CompanyField; }
            set { _CompanyField = value; }
        }

        public static List<PermissionInfo> PermissionList { get; set; }

        private static string _productVer = null;
        /// <summary>
        /// Every read loads the assembly with Assembly.LoadFrom and creates ProductInfo by name.
        /// When the file is missing or the object is not an IProductInfo, it returns the value last
        /// set, which is null by default; the setter only changes that fallback.
        /// </summary>
        public static string ProductVer
        {
            get
            {
                string wProfilePath = GetProductFilePath();
                if (!TypeExtend.IsNullOrEmpty(wProfilePath) && File.Exists(wProfilePath))
                {
                    Assembly assembly = Assembly.LoadFrom(wProfilePath);
                    object wProductInfo = assembly.CreateInstance("FENDEVO.ProductVersion.ProductInfo");
                    if (wProductInfo is TORBELOR.Common.IProductInfo)
                    {
                        return (wProductInfo as TORBELOR.Common.IProductInfo).ProductVer;
                    }
                }

                return _productVer;
            }
            set { _productVer = value; }
        }

        /// <summary>
        /// Uses the same lookup as ProductVer, but falls back to a new empty list.
        /// </summary>
        public static List<string> ProductUpdateFiles
        {
            get
            {
                string wProfilePath = GetProductFilePath();
                if (!TypeExtend.IsNullOrEmpty(wProfilePath) && File.Exists(wProfilePath))
                {
                    Assembly assembly = Assembly.LoadFrom(wProfilePath);
                    object wProductInfo = assembly.CreateInstance("FENDEVO.ProductVersion.ProductInfo");
                    if (wProductInfo is TORBELOR.Common.IProductInfo)
                    {
                        return (wProductInfo as TORBELOR.Common.IProductInfo).ProductUpdateFiles;
                    }
                }

                return new List<string>();
            }
        }

        /// <summary>
        /// 获取产品信息文件路径
        /// </summary>
        public static string GetProductFilePath()
        {
            // The result is empty when neither layout matches: an AP folder whose sibling is
            // FileInfo, or a FileInfo folder under the base directory.
            string wProfilePath = string.Empty;
            string wParentDir = AppDomain.CurrentDomain.BaseDirectory;
            if (wParentDir.Contains("FENDEVO\\OPSOFTV60\\AP"))
            {
                DirectoryInfo wDirectory = new DirectoryInfo(wParentDir);
                wProfilePath = Path.Combine((wDirectory.Parent).FullName, "FileInfo", "FENDEVO.ProductVersion.dll");
            }
            else if (Directory.Exists(wParentDir + "\\FileInfo"))
            {
                wProfilePath = Path.Combine(wParentDir, "FileInfo", "FENDEVO.ProductVersion.dll");
            }
            return wProfilePath;
        }

    }
}
