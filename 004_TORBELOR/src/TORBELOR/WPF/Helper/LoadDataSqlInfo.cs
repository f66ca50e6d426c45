/*
 * Describes one query to be loaded: its SQL text, ordering key, row limit, extra where clauses,
 * the grid it binds to, and the keys that tie a header query to its detail queries. Detail queries
 * hang off a header through BodySqlInfos, so one object can carry a whole header-and-lines tree.
 * The constructor sets most strings to empty and every list to a fresh instance, so consumers can
 * read and append without null checks. It also gives each instance a unique table name.
 */
using System;
using System.Collections.Generic;

namespace TORBELOR.WPF.Helper
{
    public class LoadDataSqlInfo
    {
        /// <summary>
        /// MaxRow, IsAllData, IsMainSource and IsSave are not set here and stay zero or false;
        /// DisplayColumn and BillField stay null.
        /// </summary>
        public LoadDataSqlInfo()
        {
            // Starts empty so detail queries can be added directly.
            BodySqlInfos = new List<LoadDataSqlInfo>();
            StrSQL = "";
            OrderKey = "";
            HeadKey = "";
            BodyKey = "";
            TarGetName = "";
            HasBodyData = false;
            // A new GUID string makes each default table name unique, and TableKey starts equal to
            // it; assigning TableName later does not update TableKey.
            TableName = System.Guid.NewGuid().ToString();
            TableKey = TableName;
            ParentKey = "";
            SonKey = "";
            LotNoList = new List<string>();
            BarCodeList = new List<string>();
            OWhere = "";
            SWhere = "";
            clientIP = "";
            IsEnableAuditLog = false;
        }

        private string clientIP;

        public string ClientIP
        {
            get { return clientIP; }
            set { clientIP = value; }
        }

        /// <summary>
        /// 是否获取全部数据
        /// </summary>
        public bool IsAllData { get; set; }
        private string parentKey;

        public string ParentKey
        {
            get { return parentKey; }
            set { parentKey = value; }
        }
        private string sonKey;

        public string SonKey
        {
            get { return sonKey; }
            set { sonKey = value; }
        }




        /// <summary>
        /// 当前数据所绑定的表格名称
        /// </summary>
        public string TableName { get; set; }
        private string _TableKey;
        /// <summary>
        /// 当前数据所绑定的表格名称
        /// </summary>
        public string TableKey
        {
            get { return _TableKey; }
            set { _TableKey = value; }
        }

        /// <summary>
        /// 本程序暂时拥有的SQL语句
        /// </summary>
        public string StrSQL { get; set; }

        /// <summary>
        /// 指定排序的主键
        /// </summary>
        public string OrderKey { get; set; }

        /// <summary>
        /// 返回数据的行数
        /// </summary>
        public int MaxRow { get; set; }

        /// <summary>
        /// 该SQL是否要作为该次返回的主数据源
        /// </summary>
        public bool IsMainSource { get; set; }
        /// <summary>
        /// 单据的所有信息
        /// 如果为空说明该SQL是单据详细附加信息
        /// </summary>
        public string HeadKey { get; set; }

        private string _BodyKey;
        /// <summary>
        /// 单据主表
        /// 如果为null则说明没有主表
        /// 如果子表中 主表为本身 说明自动放到了该单据的子表中
        /// </summary>
        public string BodyKey
        {
            get { return _BodyKey; }
            set { _BodyKey = value; }
        }

        /// <summary>
        /// Each entry is a full LoadDataSqlInfo, so detail queries can have details of their own.
        /// </summary>
        public List<LoadDataSqlInfo> BodySqlInfos { get; set; }

        private string tarGetName;
        /// <summary>
        /// 该数据对应的TARGET名称
        /// </summary>
        public string TarGetName
        {
            get { return tarGetName; }
            set { tarGetName = value; }
        }

        private bool hasBodyData;
        /// <summary>
        /// 自动获取子表数据
        /// </summary>
        public bool HasBodyData
        {
            get { return hasBodyData; }
            set { hasBodyData = value; }
        }

        private bool isSave;
        /// <summary>
        /// 默认保存数据
        /// </summary>
        public bool IsSave
        {
            get { return isSave; }
            set { isSave = value; }
        }

        private string _DisplayColumn;
        /// <summary>
        /// 描述对应实体的列名
        /// </summary>
        public string DisplayColumn
        {
            get { return _DisplayColumn; }
            set { _DisplayColumn = value; }
        }

        private string oWhere;
        /// <summary>
        /// o类型（单据选单据界面）数据加载条件where,加载时命令执行前会拼接到处
        /// </summary>
        public string OWhere
        {
            get { return oWhere; }
            set { oWhere = value; }
        }

        private string sWhere;
        /// <summary>
        /// 回退界面的加载数据where,加载时命令执行前会拼接到sql上
        /// </summary>
        public string SWhere
        {
            get { return sWhere; }
            set { sWhere = value; }
        }

        /// <summary>
        /// Both lists start empty rather than null, but the setters accept any value, including
        /// null.
        /// </summary>
        private List<string> _LotNoList;
        /// <summary>
        /// 流水批号（以条码作为KEY）
        /// </summary>
        public List<string> LotNoList
        {
            get { return _LotNoList; }
            set { _LotNoList = value; }
        }

        private List<string> _BarCodeList;
        /// <summary>
        /// 条码
        /// </summary>
        public List<string> BarCodeList
        {
            get { return _BarCodeList; }
            set { _BarCodeList = value; }
        }
        /// <summary>
        /// 单据字段（删除单据用到）
        /// </summary>
        public string BillField { get; set; }

        private bool isEnableAuditLog;

        public bool IsEnableAuditLog
        {
            get { return isEnableAuditLog; }
            set { isEnableAuditLog = value; }
        }
    }
}
