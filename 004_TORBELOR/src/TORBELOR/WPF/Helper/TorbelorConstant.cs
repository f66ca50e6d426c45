/*
 * Holds shared enumerations for menus, KB items, chart mappings, database backends, languages,
 * edit modes, data and control types, navigation, run and open modes, toolbar keys, import modes,
 * print parameters, transfer and application types. Members with no explicit value take the
 * previous value plus one, starting at zero. As a result, some enums begin at 0, others at 1, and
 * some leave gaps. Code that stores these as integers or casts integers back depends on the exact
 * values noted below.
 */
using System.ComponentModel;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// Starts at 1, so default(PrgType), which is 0, is not a named member.
    /// </summary>
    public enum PrgType
    {
        /// <summary>
        /// 系统菜单类型
        /// </summary>
        SystemMenu = 1,

        /// <summary>
        /// 一般菜单类型
        /// </summary>
        NormalMenu = 2,

        /// <summary>
        /// 客户自定义菜单类型
        /// </summary>
        CustomerMenu = 3

    }


    /// <summary>
    /// Values run from 1 to 6 and then jump to 9 for Custom, so 7 and 8 are not members. PercentBar
    /// and PercentBar1 share the same comment text but have the distinct values 3 and 6.
    /// </summary>
    public enum KBType
    {
        /// <summary>
        /// 图表
        /// </summary>
        Chart = 1,
        /// <summary>
        /// 列表
        /// </summary>
        List = 2,
        /// <summary>
        /// 进度条
        /// </summary>
        PercentBar = 3,
        /// <summary>
        /// 圆盘
        /// </summary>
        RadialGauge = 4,
        /// <summary>
        /// Key/Value指标
        /// </summary>
        KeyValue = 5,
        /// <summary>
        /// 进度条
        /// </summary>
        PercentBar1 = 6,
        /// <summary>
        /// 自定义
        /// </summary>
        Custom = 9


    }

    /// <summary>
    /// Chart kinds take the values 1 to 9, with Lable set apart at 20, so values 10 to 19 are not
    /// members.
    /// </summary>
    public enum MappintType
    {
        Bar = 1, // Bar图
        Spline = 2, // 平滑折线图
        Line = 3, // 折线图
        Area = 4, // 堆叠图
        StackedBar100 = 5, // 百分比条形图
        StackedBar = 6, // 堆叠条形图
        ScatterSeries = 7, // 气泡图
        Doughnut = 8, // 甜甜圈图
        Pie = 9, // 饼图
        Lable = 20  // 标签图
    }

    /// <summary>
    /// 菜单类型
    /// </summary>
    public enum MenuType
    {
        /// <summary>
        /// 所有
        /// </summary>
        All = 1,

        /// <summary>
        /// 选择
        /// </summary>
        Rotate = 2,

        /// <summary>
        /// 循环
        /// </summary>
        Cycle = 3,

        /// <summary>
        /// 菜单群组
        /// </summary>
        MenuGroup = 4,

        /// <summary>
        /// 客户程式菜单
        /// </summary>
        Program = 5,

        /// <summary>
        /// 功能菜单
        /// </summary>
        Function = 6,

        /// <summary>
        /// 子系统
        /// </summary>
        SubSystem = 7
    }

    /// <summary>
    /// These values are not bit flags. For example, 0x100 | 0x200 gives 0x300, which is MySql, so
    /// combining MsSql and Oracle reads as MySql.
    /// </summary>
    public enum Backend : int
    {
        MsSql = 0x00000100,
        Oracle = 0x00000200,
        MySql = 0x00000300
    }

    /// <summary>
    /// The implicit values are 0, 1 and 2, so default(Language_type) is Chinese_Simplified.
    /// </summary>
    public enum Language_type
    {
        Chinese_Simplified,
        Chinese_Traditional,
        English
    }

    /// <summary>
    /// EM_Insert is 0 and is therefore the default value. EM_NoControl is 3.
    /// </summary>
    public enum EditMode
    {
        EM_Insert,
        EM_Update,
        EM_ReadOnly,
        EM_NoControl
    }


    /// <summary>
    /// DT_Number is 0 and DT_Int is 8, while DT_None is set to 99, so values 9 to 98 are not
    /// members.
    /// </summary>
    public enum DataType
    {
        DT_Number,
        DT_String,
        DT_Binary,
        DT_Image,
        DT_DateTime,
        DT_Date,
        DT_Boolean,
        DT_Time,
        DT_Int,
        DT_None = 99
    }

    /// <summary>
    /// Only CT_Normal is explicit, at 1, and each later member adds one. So CT_ComboBox is 2,
    /// CT_Number is 11 and CT_Org is 22. Inserting a member in the middle shifts every value after
    /// it.
    /// </summary>
    public enum CtlType
    {
        CT_Normal = 1,
        CT_ComboBox,
        CT_FindBox,
        CT_Title,
        CT_PassWord,
        CT_DateTime,
        CT_Date,
        CT_Time,
        CT_Boolean,
        CT_INT,
        CT_Number,
        CT_Image,
        CT_String,
        CT_Group,
        CT_Button,
        CT_MuComboBox,
        CT_Material,
        CT_Stock,
        CT_StockSpace,
        CT_AuxProperty,
        CT_Expression,
        CT_Org

    }

    /// <summary>
    /// Five members numbered 0 to 4, with DM_MoveFirst as the default value.
    /// </summary>
    public enum DBMoveMethod
    {
        DM_MoveFirst,
        DM_MoveLast,
        DM_MoveNext,
        DM_MovePrevious,
        DM_MoveTo
    }

    ///执行模式: 新增/修改/删除
    public enum RunType
    {
        /// <summary>
        /// Insert is 0 and Update is 1, but Delete is set to 3, so 2 is not a member. Casting the
        /// integer 2 gives an unnamed value.
        /// </summary>
        Insert,
        Update,
        Delete = 3
    }

    /// <summary>
    /// 打开模式（新增、修改、浏览）
    /// </summary>
    public enum OpType
    {
        /// <summary>
        /// 新增
        /// </summary>
        RT_Insert,
        /// <summary>
        /// 修改
        /// </summary>
        RT_Update,
        /// <summary>
        /// 浏览
        /// </summary>
        RT_Browse,

        /// <summary>
        /// 空表
        /// </summary>
        RT_Empty
    }


    ///操作按钮
    public enum tagFuncKey
    {
        /// <summary>
        /// Values are explicit from 1 to 51, except that 28 and 29 are skipped. Some members share
        /// the same Description text, for example HeadAdd and BodyAdd, or CopyData and CopyBody.
        /// For those members, the text alone does not identify a single member.
        /// </summary>
        [Description("新增")]
        HeadAdd = 1,
        [Description("修改")]
        HeadUpdate = 2,
        [Description("删除")]
        HeadDelete = 3,
        /// <summary>
        /// Has the same description text as HeadAdd at value 1, so only the number tells the two
        /// apart.
        /// </summary>
        [Description("新增")]
        BodyAdd = 4,
        [Description("修改")]
        BodyUpdate = 5,
        [Description("删除")]
        BodyDelete = 6,
        [Description("其他")]
        Other = 7,

        [Description("查询")]
        Query = 8,

        [Description("过滤")]
        Filter = 9,

        [Description("刷新")]
        Refresh = 10,

        [Description("复制")]
        CopyData = 11,

        [Description("粘贴")]
        Paste = 12,

        [Description("关闭")]
        Close = 13,

        [Description("反关闭")]
        ReClose = 14,

        [Description("结案")]
        Final = 15,

        [Description("反结案")]
        ReFinal = 16,

        [Description("确认")]
        Sure = 17,

        [Description("反确认")]
        ReSure = 18,

        [Description("审核")]
        Verify = 19,

        [Description("反审核")]
        ReVerify = 20,

        [Description("作废")]
        Failed = 21,

        [Description("反作废")]
        ReFailed = 22,

        [Description("打印")]
        Print = 23,

        [Description("保存")]
        Save = 24,

        [Description("取消")]
        Cancel = 25,

        [Description("首笔")]
        MoveFirst = 26,

        [Description("上一笔")]
        MovePrevious = 27,

        /// <summary>
        /// MoveNext is 30, not 28, so stored values must use these numbers rather than member
        /// positions.
        /// </summary>
        [Description("下一笔")]
        MoveNext = 30,

        [Description("最后一笔")]
        MoveLast = 31,

        [Description("退出")]
        Exit = 32,

        [Description("禁用")]
        Disable = 33,

        [Description("反禁用")]
        ReDisable = 34,

        [Description("启用")]
        Enabled = 35,

        [Description("反启用")]
        ReEnabled = 36,

        [Description("导出")]
        Export = 37,

        [Description("导入")]
        Import = 38,

        /// <summary>
        /// Shares its description text with CopyData at value 11.
        /// </summary>
        [Description("复制")]
        CopyBody = 39,

        [Description("插入行")]
        BodyInsert = 40,

        [Description("返回")]
        Return = 41,

        [Description("复核")]
        Review = 42,

        [Description("反复核")]
        ReReview = 43,

        [Description("报表模板")]
        PrintTemplate = 44,

        [Description("提交")]
        Submit = 45,

        [Description("反提交")]
        ReSubmit = 46,

        [Description("新增分组")]
        AddGroup = 47,

        [Description("编辑分组")]
        EditGroup = 48,

        [Description("删除分组")]
        DelGroup = 49,

        [Description("刷新分组")]
        RefreshGroup = 50,

        [Description("审计追踪日志")]
        ShowAuditLog = 51
    }

    /// <summary>
    /// 数据导入插入方式
    /// </summary>
    public enum tagKeyInType
    {
        /// <summary>
        /// 新增时可输入，修改时不可输入（编码型）
        /// </summary>
        KT_InsertReadOnly = 0,

        /// <summary>
        /// 新增时可输入，修改时可输入（名称型）
        /// </summary>
        KT_Normal = 1,

        /// <summary>
        /// 不可输入（基础数据）
        /// </summary>
        KT_ReadOnly = 2,

        /// <summary>
        /// 新增时不可输入，修改时可输入
        /// </summary>
        KT_UpdateReadOnly = 3,

        /// <summary>
        /// 不插入数据库
        /// </summary>
        KT_NoControl = 4,

        /// <summary>
        /// 必须选择
        /// </summary>
        KT_Select = 5
    }

    /// <summary>
    /// 打印时自定义参数的类型
    /// </summary>
    public enum tagParType
    {
        /// <summary>
        /// Number is 0, String is 1 and Logic is 2, so Number is the default value.
        /// </summary>
        Number,
        String,
        Logic
    }

    /// <summary>
    /// 上传下载类型
    /// </summary>
    public enum UpOrDownType
    {
        /// <summary>
        /// webService
        /// </summary>
        WebService = 0,
        /// <summary>
        /// FTP
        /// </summary>
        FTP = 1
    }

    /// <summary>
    /// 打开Winform类型
    /// </summary>
    public enum AppType
    {
        /// <summary>
        /// Winform
        /// </summary>
        WinForm = 1,
        /// <summary>
        /// WebForm
        /// </summary>
        WebForm =2,
        /// <summary>
        /// 电视屏
        /// </summary>
        TV = 3,
        /// <summary>
        /// app
        /// </summary>
        App = 4,
        /// <summary>
        /// 混合
        /// </summary>
        All = 5
    }
}
