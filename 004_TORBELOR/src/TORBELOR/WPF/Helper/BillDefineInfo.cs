/*
 * Models a bill template as a BillDefinitionInfo holding a list layout (ListInfo), a form layout
 * (BillInfo), filters, permissions and plugins, where each layout is a header DataSourceInfo plus
 * body DataSourceInfo trees linked through SubItems. CopyListSqlInfo and CopyBillSqlInfo walk
 * these definitions and turn every data source that has SQL text into a LoadDataSqlInfo tree,
 * building each tree once and caching it in the instance. GetDataSource finds a data source by a
 * short code or by a name, searching the list layout before the bill layout. DataSourceInfo
 * supplies fallbacks on read: row limit and page size never come back non-positive, and an empty
 * table key falls back to the table name.
 */
using TORBELOR.Common;
using System;

using System.Collections.Generic;


namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 单据定义
    /// </summary>
    public class BillDefinitionInfo
    {
        /// <summary>
        /// Source for CopyListSqlInfo, ListHeadColumns and the list side of GetDataSource;
        /// replacing it after CopyListSqlInfo has run does not change the cached list
        /// specification.
        /// </summary>
        public ListInfo ListDefinitionInfo
        {
            get { return listDefinitionInfo; }
            set { listDefinitionInfo = value; }
        }
        public string PrgKey
        {
            get { return prgKey; }
            set { prgKey = value; }
        }
        private string prgKey;
        private string billField;
        /// <summary>
        /// Creates every collection and both layouts up front so callers can enumerate and add
        /// without null checks; PrgKey and GroupKey stay null, and BillField starts empty so
        /// CopyBillSqlInfo copies an empty string rather than null.
        /// </summary>
        public BillDefinitionInfo()
        {
            listDefinitionInfo = new ListInfo();
            permissionList = new List<PermissionInfo>();
            userFilters = new List<UserFilterInfo>();
            listTemplateFilters = new List<ListTemplateFilter>();
            billDefinition = new BillInfo();
            isEnableOrganization = false;
            TemplatePlugs = new List<TemplatePlug>();
            BillField = "";
        }
        /// <summary>
        /// 用户过滤设置
        /// </summary>
        public List<UserFilterInfo> UserFilters
        {
            get { return userFilters; }
            set { userFilters = value; }
        }
        public List<ListTemplateFilter> ListTemplateFilters
        {
            get { return listTemplateFilters; }
            set { listTemplateFilters = value; }
        }
        /// <summary>
        /// 单据定义
        /// </summary>
        public BillInfo BillDefinition
        {
            get { return billDefinition; }
            set { billDefinition = value; }
        }
        // 权限控制部分
        /// <summary>
        /// 权限列表
        /// </summary>
        public List<PermissionInfo> PermissionList
        {
            get { return permissionList; }
            set { permissionList = value; }
        }

        /// <summary>
        /// 是否启用分组
        /// </summary>
        public bool IsEnableGroup
        {
            get { return isEnableGroup; }
            set { isEnableGroup = value; }
        }

        /// <summary>
        /// 分组键值
        /// </summary>
        public string GroupKey
        {
            get { return groupKey; }
            set { groupKey = value; }
        }

        /// <summary>
        /// 是否启用组织
        /// </summary>
        public bool IsEnableOrganization
        {
            get { return isEnableOrganization; }
            set { isEnableOrganization = value; }
        }

        /// <summary>
        /// 是否启用签名
        /// </summary>
        public bool IsEnableSignature { get; set; } 

        /// <summary>
        /// 是否启用操作日志
        /// </summary>
        public bool IsEnableAuditLog { get; set; }

        /// <summary>
        /// Copied into the bill specification by CopyBillSqlInfo, but only when the bill header has
        /// SQL text.
        /// </summary>
        public string BillField
        {
            get { return billField; }
            set { billField = value; }
        }

        #region 辅助函数

        private bool isEnableGroup;
        private List<UserFilterInfo> userFilters;

        private List<ListTemplateFilter> listTemplateFilters;

        private string groupKey;
        private List<PermissionInfo> permissionList;
        private ListInfo listDefinitionInfo;
        private BillInfo billDefinition;

        private bool isEnableOrganization;

        /// <summary>
        /// 列表数据SQL
        /// </summary>
        private LoadDataSqlInfo _ListSqlInfo;
        /// <summary>
        /// 单据数据SQL
        /// </summary>
        private LoadDataSqlInfo _BillSqlInfo;

        /// <summary>
        /// 已存在的列表数据
        /// </summary>
        private string _ExistList;

        /// <summary>
        /// 是否完成
        /// </summary>
        private bool _IsDone;

        /// <summary>
        /// 表头列
        /// </summary>
        /// <returns></returns>
        public BillColumnCollection ListHeadColumns()
        {
            // Returns the header's own collection when one exists, so edits to the result change
            // the definition; otherwise a new empty collection, so callers never receive null.
            if (ListDefinitionInfo != null
                && ListDefinitionInfo.Header != null
                && ListDefinitionInfo.Header.Columns != null
                )
            {
                return ListDefinitionInfo.Header.Columns;
            }
            return new BillColumnCollection();
        }

        /// <summary>
        /// 克隆列表数据SQL
        /// </summary>
        /// <returns></returns>
        public LoadDataSqlInfo CopyListSqlInfo()
        {
            // The specification is built only on the first call; later edits to ListDefinitionInfo
            // or BillDefinition are not reflected, and a caller that modifies the returned object
            // changes what every later caller receives.
            if (_ListSqlInfo == null)
            {
                _ListSqlInfo = new LoadDataSqlInfo();
                if (BillDefinition != null)
                {
                    // The list specification takes its display column from the bill layout, since
                    // ListInfo has no display column of its own.
                    _ListSqlInfo.DisplayColumn = BillDefinition.DisplayColumn;
                }
                // Without a header, or with empty header SQL, the root keeps the values a new
                // LoadDataSqlInfo starts with apart from DisplayColumn, and only carries the body
                // specifications.
                if (ListDefinitionInfo != null)
                {
                    //列表头
                    if (ListDefinitionInfo.Header != null
                        && !string.IsNullOrEmpty(ListDefinitionInfo.Header.StrSQL))
                    {
                        _ListSqlInfo.StrSQL = ListDefinitionInfo.Header.StrSQL;
                        _ListSqlInfo.IsAllData = ListDefinitionInfo.Header.IsAllData;
                        _ListSqlInfo.IsMainSource = ListDefinitionInfo.Header.IsMainSource;
                        _ListSqlInfo.OrderKey = ListDefinitionInfo.Header.OrderKey;
                        _ListSqlInfo.HeadKey = ListDefinitionInfo.Header.HeadKey;
                        _ListSqlInfo.BodyKey = ListDefinitionInfo.Header.BodyKey;
                        // DataSourceInfo.MaxRow never reads below 1, so the copied limit is the
                        // configured one, or 2000 when the header's limit is unset or
                        // non-positive.
                        _ListSqlInfo.MaxRow = this.listDefinitionInfo.Header.MaxRow;
                        _ListSqlInfo.HasBodyData = this.listDefinitionInfo.Header.HasBodyData;
                        _ListSqlInfo.TarGetName = this.listDefinitionInfo.Header.TarGetName;
                        _ListSqlInfo.TableName = this.listDefinitionInfo.Header.TableName;
                        _ListSqlInfo.TableKey = this.listDefinitionInfo.Header.TableKey;
                        _ListSqlInfo.ParentKey = ListDefinitionInfo.Header.ParentKey;
                        _ListSqlInfo.SonKey = ListDefinitionInfo.Header.SonKey;
                        _ListSqlInfo.IsSave = ListDefinitionInfo.Header.IsSave;
                        _ListSqlInfo.OWhere = ListDefinitionInfo.Header.OWhere;
                        _ListSqlInfo.SWhere = ListDefinitionInfo.Header.SWhere;
                    }
                    //列表体
                    foreach (DataSourceInfo item in ListDefinitionInfo.Bodys)
                    {
                        // Only list bodies with SQL text become specifications, and their SubItems
                        // are never visited, so below the root the list specification holds a
                        // single level of bodies.
                        if (!string.IsNullOrEmpty(item.StrSQL))
                        {
                            // MaxRow is copied as DataSourceInfo reports it, so a body with no
                            // limit set arrives as 2000.
                            LoadDataSqlInfo tblSqlInfo
                                = new LoadDataSqlInfo
                                {
                                    StrSQL = item.StrSQL,
                                    IsMainSource = item.IsMainSource,
                                    IsAllData = item.IsAllData,
                                    OrderKey = item.OrderKey,
                                    HeadKey = item.HeadKey,
                                    BodyKey = item.BodyKey,
                                    MaxRow = item.MaxRow,
                                    HasBodyData = item.HasBodyData,
                                    TarGetName=item.TarGetName,
                                    TableName = item.TableName,
                                    TableKey = item.TableKey,
                                    ParentKey = item.ParentKey,
                                    SonKey = item.SonKey,
                                    IsSave = item.IsSave,
                                    OWhere = item.OWhere,
                                    SWhere = item.SWhere
                                };

                            _ListSqlInfo.BodySqlInfos.Add(tblSqlInfo);
                        }
                    }
                }
            }
            return _ListSqlInfo;
        }

        /// <summary>
        /// 克隆单据数据SQL
        /// </summary>
        /// <returns></returns>
        public LoadDataSqlInfo CopyBillSqlInfo()
        {
            // Built once and cached in the same way as the list specification.
            if (_BillSqlInfo == null)
            {
                _BillSqlInfo = new LoadDataSqlInfo();

                if (BillDefinition != null)
                {
                    // DisplayColumn is copied whenever a bill layout exists, even if its header
                    // has no SQL text.
                    _BillSqlInfo.DisplayColumn = BillDefinition.DisplayColumn;
                    //单据头
                    if (BillDefinition.Header != null
                        && !string.IsNullOrEmpty(BillDefinition.Header.StrSQL))
                    {
                        // Only a header with SQL text fills the root; BillField and
                        // IsEnableAuditLog are copied inside this block, so a bill whose header
                        // lacks SQL passes on neither.
                        _BillSqlInfo.StrSQL = BillDefinition.Header.StrSQL;
                        _BillSqlInfo.IsMainSource = BillDefinition.Header.IsMainSource;
                        _BillSqlInfo.OrderKey = BillDefinition.Header.OrderKey;
                        _BillSqlInfo.HeadKey = BillDefinition.Header.HeadKey;
                        _BillSqlInfo.BodyKey = BillDefinition.Header.BodyKey;
                        _BillSqlInfo.IsAllData = BillDefinition.Header.IsAllData;
                        // The root's row limit is fixed at 2 here, whatever MaxRow the header is
                        // configured with.
                        _BillSqlInfo.MaxRow = 2;
                        _BillSqlInfo.HasBodyData = BillDefinition.Header.HasBodyData;
                        _BillSqlInfo.TarGetName = BillDefinition.Header.TarGetName;
                        _BillSqlInfo.TableName = BillDefinition.Header.TableName;
                        _BillSqlInfo.TableKey = BillDefinition.Header.TableKey;
                        _BillSqlInfo.ParentKey = BillDefinition.Header.ParentKey;
                        _BillSqlInfo.SonKey = BillDefinition.Header.SonKey;
                        _BillSqlInfo.IsSave = BillDefinition.Header.IsSave;
                        _BillSqlInfo.LotNoList = BillDefinition.Header.LotNoList;
                        _BillSqlInfo.BarCodeList = BillDefinition.Header.BarCodeList;
                        this._BillSqlInfo.OWhere = this.BillDefinition.Header.OWhere;
                        this._BillSqlInfo.SWhere = this.billDefinition.Header.SWhere;
                        _BillSqlInfo.BillField = BillField;
                        _BillSqlInfo.IsEnableAuditLog = IsEnableAuditLog;
                    }
                    //单据体
                    foreach (DataSourceInfo item in BillDefinition.Bodys)
                    {
                        // Each bill body with SQL text becomes a child of the root with its nested
                        // SubItems beneath it; a body without SQL is dropped together with
                        // everything below it.
                        if (!string.IsNullOrEmpty(item.StrSQL))
                        {
                            // Unlike list bodies, bill bodies are given a MaxRow of 0 instead of
                            // their configured limit.
                            LoadDataSqlInfo tblSqlInfo 
                                = new LoadDataSqlInfo { 
                                    StrSQL = item.StrSQL, 
                                    IsMainSource = item.IsMainSource, 
                                    OrderKey = item.OrderKey, 
                                    HeadKey = item.HeadKey, 
                                    BodyKey = item.BodyKey, 
                                    MaxRow = 0, 
                                    HasBodyData = item.HasBodyData, 
                                    TarGetName=item.TarGetName,
                                    TableName = item.TableName,
                                    TableKey = item.TableKey,
                                    IsAllData = item.IsAllData,
                                    ParentKey = item.ParentKey,
                                    SonKey = item.SonKey,
                                    IsSave = item.IsSave,
                                    LotNoList=item.LotNoList,
                                    BarCodeList=item.BarCodeList,
                                    OWhere = item.OWhere,
                                    SWhere = item.SWhere
                                };

                            // Fills tblSqlInfo.BodySqlInfos with this body's nested data sources,
                            // recursively, before the body is attached to the root.
                            GetSubBillSqlInfo(item, ref tblSqlInfo);

                            _BillSqlInfo.BodySqlInfos.Add(tblSqlInfo);
                        }
                    }
                }
            }
            return _BillSqlInfo;
        }

        /// <summary>
        /// Recursively mirrors a data source's SubItems tree into myLoadDataSqlInfo.BodySqlInfos,
        /// keeping sibling order and depth. Example: body A with SubItems B (has SQL) and C (no
        /// SQL, with child D that has SQL) yields A with the single child B, because C is skipped
        /// and its child D is never reached. SubItems must form a tree; a data source reachable
        /// from itself would recurse without end.
        /// </summary>
        private void GetSubBillSqlInfo(DataSourceInfo myDataSourceInfo, ref LoadDataSqlInfo myLoadDataSqlInfo)
        {
            foreach (DataSourceInfo item in myDataSourceInfo.SubItems)
            {
                //单据头
                if (!string.IsNullOrEmpty(item.StrSQL))
                {
                    LoadDataSqlInfo tblSqlInfo 
                        = new LoadDataSqlInfo { 
                            StrSQL = item.StrSQL, 
                            IsMainSource = item.IsMainSource, 
                            OrderKey = item.OrderKey, 
                            HeadKey = item.HeadKey, 
                            BodyKey = item.BodyKey, 
                            MaxRow = 0, 
                            HasBodyData = item.HasBodyData, 
                            TarGetName=item.TarGetName,
                            TableName = item.TableName,
                            TableKey = item.TableKey,
                            IsAllData = item.IsAllData,
                            ParentKey = item.ParentKey,
                            SonKey = item.SonKey,
                            IsSave = item.IsSave,
                            LotNoList = item.LotNoList,
                            BarCodeList = item.BarCodeList,
                            OWhere = item.OWhere,
                            SWhere = item.SWhere
                        };
                    // Children are attached to tblSqlInfo before it joins its parent, so each
                    // level is complete by the time it is linked.
                    GetSubBillSqlInfo(item, ref tblSqlInfo);
                    myLoadDataSqlInfo.BodySqlInfos.Add(tblSqlInfo);
                }
            }
        }

        /// <summary>
        /// 已存在的列表数据
        /// </summary>
        public string ExistList
        {
            get { return _ExistList; }
            set { _ExistList = value; }
        }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsDone
        {
            get { return _IsDone; }
            set { _IsDone = value; }
        }

        /// <summary>
        /// 模板插件
        /// </summary>
        public List<TemplatePlug> TemplatePlugs { get; set; }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <param name="wType">表名称</param>
        /// <returns></returns>
        public DataSourceInfo GetDataSource(string wType)
        {
            switch (wType)
            {
                // An empty code and "1" both mean the first list body; with no bodies the break
                // falls through to a fresh DataSourceInfo, so these codes never yield null.
                case "":
                case "1":
                    if (ListDefinitionInfo.Bodys != null && ListDefinitionInfo.Bodys.Count > 0)
                    {
                        return ListDefinitionInfo.Bodys[0];
                    }
                    break;
                case "2":
                    // The bill header is returned as is, which is null only if
                    // BillDefinition.Header was set to null.
                    return BillDefinition.Header;
                default:
                    {
                        // Any other value is treated as a name and the list layout is searched
                        // first, so a name present in both layouts resolves to the list's data
                        // source. The list matches its header and bodies by TableName, while the
                        // bill matches its header by ID and its bodies by TableName.
                        DataSourceInfo wResult = ListDefinitionInfo.GetDataSource(wType);
                        if (wResult != null)
                        {
                            return wResult;
                        }
                        wResult = BillDefinition.GetDataSource(wType);
                        return wResult;
                    }
            }
            // Reached only from the empty or "1" code when the list has no bodies; the new object
            // has a GUID table name and no SQL.
            return new DataSourceInfo();
        }
        #endregion

        #region 反确认业务用的
        public string FASNAME { get; set; }
        public string FASBILLNAME { get; set; }
        public string FASLISTNAME { get; set; }
        #endregion
    }

    /// <summary>
    /// 列表定义
    /// </summary>
    public class ListInfo
    {


        /// <summary>
        /// Header is left null here, unlike in BillInfo, which is why list-side code checks Header
        /// before using it.
        /// </summary>
        public ListInfo()
        {
            XmlView = "";
            HeadKey = "FINTERID";
            Bodys = new List<DataSourceInfo>();
            ReportTemplates = new List<ReportTemplate>();
        }
        /// <summary>
        /// 列表头
        /// </summary>
        public DataSourceInfo Header 
        { 
            get { return _Header; } 
            set { _Header = value; } 
        }
        /// <summary>
        /// 列表体
        /// </summary>
        public List<DataSourceInfo> Bodys 
        { 
            get { return _Bodys; } 
            set { _Bodys = value; } 
        }

        public List<ReportTemplate> ReportTemplates { get; set; }

        /// <summary>
        /// Same rule as the empty and "1" codes of BillDefinitionInfo.GetDataSource: the first
        /// body, or a fresh empty DataSourceInfo when there are none, never null.
        /// </summary>
        public DataSourceInfo MainList()
        {
            if (Bodys != null && Bodys.Count > 0)
            {
                return Bodys[0];
            }
            return new DataSourceInfo();
        }
        /// <summary>
        /// 列表视图
        /// </summary>
        public string XmlView 
        { 
            get { return _XmlView; } 
            set { _XmlView = value; } 
        }
        /// <summary>
        /// 是否使用过滤
        /// </summary>
        public bool IsFilterable 
        { 
            get { return _IsFilterable; } 
            set { _IsFilterable = value; } 
        }
        /// <summary>
        /// 头信息的Key
        /// </summary>
        public string HeadKey 
        { 
            get { return _HeadKey; } 
            set { _HeadKey = value; } 
        }
        public string Title 
        { 
            get { return _Title; } 
            set { _Title = value; } 
        }

        #region 辅助函数

        private DataSourceInfo _Header;
        private List<DataSourceInfo> _Bodys;
        private string _XmlView;
        private bool _IsFilterable;
        private string _HeadKey;
        private string _Title;

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <param name="wType">表名称</param>
        /// <returns></returns>
        public DataSourceInfo GetDataSource(string wType)
        {
            // The header is compared by TableName only and its own SubItems are not searched,
            // whereas each body is searched through its whole SubItems tree; Bodys must not be
            // null here.
            if (Header != null && Header.TableName == wType)
            {
                return Header;
            }
            foreach (DataSourceInfo item in Bodys)
            {
                DataSourceInfo myDataSource = item.GetDataSource(wType);
                if (myDataSource != null)
                {
                    return myDataSource;
                }
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// 单据定义
    /// </summary>
    public class BillInfo
    {

        /// <summary>
        /// Unlike ListInfo, the header is created up front, so Header is non-null until a caller
        /// replaces it.
        /// </summary>
        public BillInfo()
        {
            XmlView = "";
            Bodys = new List<DataSourceInfo>();
            Header = new DataSourceInfo();
            ReportTemplates = new List<ReportTemplate>();
        }
        /// <summary>
        /// 单据头
        /// </summary>
        public DataSourceInfo Header 
        { 
            get { return _Header; } 
            set { _Header = value; } 
        }
        /// <summary>
        /// 单据体
        /// </summary>
        public List<DataSourceInfo> Bodys 
        { 
            get { return _Bodys; } 
            set { _Bodys = value; } 
        }
        /// <summary>
        /// 单据视图
        /// </summary>
        public string XmlView 
        { 
            get { return _XmlView; } 
            set { _XmlView = value; } 
        }
        /// <summary>
        /// 主表名称
        /// </summary>
        public string MainTableName 
        { 
            get { return _MainTableName; } 
            set { _MainTableName = value; } 
        }

        public List<ReportTemplate> ReportTemplates { get; set; }



        /// <summary>
        /// 标题
        /// </summary>
        public string Title 
        { 
            get { return _Title; } 
            set { _Title = value; } 
        }
        #region 辅助函数
        private DataSourceInfo _Header;
        private string _DisplayColumn;
        /// <summary>
        /// 显示列
        /// </summary>
        public string DisplayColumn
        {
            get { return _DisplayColumn; }
            set { _DisplayColumn = value; }
        }
        private List<DataSourceInfo> _Bodys;
        private string _XmlView;
        private string _MainTableName;

        private string _Title;

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <param name="wType">表名称</param>
        /// <returns></returns>
        public DataSourceInfo GetDataSource(string wType)
        {
            // The header is matched by ID, not TableName, and its SubItems are not searched;
            // bodies are matched by TableName through DataSourceInfo.GetDataSource.
            if (Header != null && Header.ID == wType)
            {
                return Header;
            }
            foreach (DataSourceInfo item in Bodys)
            {
                DataSourceInfo myDataSource = item.GetDataSource(wType);
                if (myDataSource != null)
                {
                    return myDataSource;
                }
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// 数据源
    /// </summary>
    public class DataSourceInfo
    {


        /// <summary>
        /// Gives the string fields non-null values except OrderKey, TarGetName, ID, Caption and the
        /// table key, which stay null; the table key still reads as TableName, and MaxRow and
        /// PageSize stay 0 internally and read as their defaults.
        /// </summary>
        public DataSourceInfo()
        {
            StrSQL = "";
            Columns = new BillColumnCollection();
            SubItems = new List<DataSourceInfo>();
            // A fresh GUID string, so unnamed data sources never share a name and a lookup by an
            // ordinary table name does not match them by accident.
            TableName = System.Guid.NewGuid().ToString();
            ParentKey = "";
            SonKey = "";
            HeadKey = "";
            BodyKey = "";
            HasBodyData = false;
            IsSave = false;
            KeyField = "FINTERID";
            LotNoList = new List<string>();
            BarCodeList = new List<string>();
            ReadOnlyPython = "";
            OWhere = "";
            SWhere = "";
        }

        /// <summary>
        /// 只读条件
        /// </summary>
        public string ReadOnlyPython { get; set; }

        /// <summary>
        /// 批号列表
        /// </summary>
        public List<string> LotNoList
        {
            get { return _LotNoList; }
            set { _LotNoList = value; }
        }
        /// <summary>
        /// 条码列表
        /// </summary>
        public List<string> BarCodeList
        {
            get { return _BarCodeList; }
            set { _BarCodeList = value; }
        }

        /// <summary>
        /// 头信息的Key
        /// </summary>
        public string HeadKey
        {
            get { return headKey; }
            set { headKey = value; }
        }
        /// <summary>
        /// 体信息的Key
        /// </summary>
        public string BodyKey
        {
            get { return bodyKey; }
            set { bodyKey = value; }
        }
        /// <summary>
        /// 数据SQL
        /// </summary>
        public string StrSQL 
        { 
            get { return strSQL; } 
            set { strSQL = value; } 
        }

        public string OWhere
        {
            get
            {
                return oWhere;
            }

            set
            {
                oWhere = value;
            }
        }

        public string SWhere
        {
            get
            {
                return sWhere;
            }

            set
            {
                sWhere = value;
            }
        }

        /// <summary>
        /// 列信息
        /// </summary>
        public BillColumnCollection Columns 
        { 
            get { return columns; } 
            set { columns = value; } 
        }

        /// <summary>
        /// 下级数据
        /// </summary>
        public List<DataSourceInfo> SubItems
        {
            get { return subItems; }
            set { subItems = value; }
        }
        /// <summary>
        /// 排序键值
        /// </summary>
        public string OrderKey 
        { 
            get { return _OrderKey; } 
            set { _OrderKey = value; } 
        }
        /// <summary>
        /// 目标表
        /// 
        /// 拆单规则用
        /// </summary>
        public string TarGetName
        {
            get { return tarGetName; }
            set { tarGetName = value; }
        }
        /// <summary>
        /// 是否是主数据源
        /// </summary>
        public bool IsMainSource 
        { 
            get { return _IsMainSource; } 
            set { _IsMainSource = value; } 
        }
        /// <summary>
        /// 最大行数 默认: 2000
        /// </summary>
        public int MaxRow 
        { 
            get 
            { 
                // Non-positive stored values read as 2000: setting 0 or -5 returns 2000, setting
                // 300 returns 300, so a reader never sees a limit below 1.
                if (_MaxRow <= 0)
                {
                    return 2000;
                }
                else
                {
                    return _MaxRow;
                }
            } 
            set { _MaxRow = value; } 
        }
        /// <summary>
        /// 页大小 默认: 50
        /// </summary>
        public int PageSize
        {
            get
            {
                // Same fallback as MaxRow, with 50 as the default page size.
                if (_PageSize <= 0)
                {
                    return 50;
                }
                else
                {
                    return _PageSize;
                }
            }
            set { _PageSize = value; }
        }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        /// <summary>
        /// 对应的表的键
        /// </summary>
        public string TableKey
        {
            get
            {
                // A null, empty or whitespace key reads as the table name: with TableName "T_A",
                // setting the key to "  " returns "T_A".
                if (string.IsNullOrWhiteSpace(tableKey))
                {
                    return TableName;
                }
                return tableKey;
            }
            set { tableKey = value; }
        }
        /// <summary>
        /// 是否包含体数据
        /// </summary>
        public bool HasBodyData
        {
            get { return hasBodyData; }
            set { hasBodyData = value; }
        }
        /// <summary>
        /// 父数据的外键
        /// </summary>
        public string ParentKey
        {
            get { return parentKey; }
            set { parentKey = value; }
        }
        /// <summary>
        /// 父数据的外键
        /// </summary>
        public string SonKey
        {
            get { return sonKey; }
            set { sonKey = value; }
        }
        /// <summary>
        /// 是否保存
        /// </summary>
        public bool IsSave
        {
            get { return isSave; }
            set { isSave = value; }
        }
        /// <summary>
        /// 是否是所有的数据
        /// </summary>
        public bool IsAllData
        {
            get { return isAllData; }
            set { isAllData = value; }
        }

        /// <summary>
        /// 键字段
        /// </summary>
        public string KeyField
        {
            get { return keyField; }
            set { keyField = value; }
        }

        #region 辅助函数
        private string tarGetName;
        private string strSQL;
        private string headKey;
        private string bodyKey;
        private string parentKey;
        private string sonKey;
        private string tableName;
        private string tableKey;
        private bool hasBodyData;
        private bool isSave;
        private bool isAllData;
        private string keyField;

        private string id;
        private List<string> _LotNoList;
        private List<string> _BarCodeList;
        private string oWhere;
        private string sWhere;

        private BillColumnCollection columns;
        private List<DataSourceInfo> subItems;
        private string _OrderKey;
        private bool _IsMainSource;
        private int _MaxRow;
        private int _PageSize;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <param name="wType">表名称</param>
        /// <returns></returns>
        public DataSourceInfo GetDataSource(string wType)
        {
            // Checks this node first, then each SubItems child depth first in list order, and
            // returns the first match, so with duplicate names the earlier node in that order
            // wins; names are compared with ordinal, case-sensitive ==, and null means nothing in
            // the subtree matched.
            if (TableName == wType)
            {
                return this;
            }
            foreach (DataSourceInfo item in SubItems)
            {
                DataSourceInfo myDataSource = item.GetDataSource(wType);
                if (myDataSource != null)
                {
                    return myDataSource;
                }
            }
            return null;
        }

        /// <summary>
        /// 数据集标题
        /// </summary>
        public string Caption { get; set; }
        #endregion
    }
}
