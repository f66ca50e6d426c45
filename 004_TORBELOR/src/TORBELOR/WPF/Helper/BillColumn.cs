/*
 * Describes one column or field of a business document: its bound data column, caption, control
 * type, layout, validation and lookup-window settings, plus formulas parsed from ExpressionScript.
 * The constructor sets defaults and a unique control name. Setting CtlType also fills DataType
 * when none has been set. BillColumnCollection holds a document's columns, and its Copy shares the
 * same BillColumn instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 单据列
    /// </summary>
    public class BillColumn
    {
        /// <summary>
        /// Parsed on the first GetExpressions call and cached after that; later changes to
        /// ExpressionScript are not picked up.
        /// </summary>
        private Dictionary<string, string> Expressions;
        /// <summary>
        /// 计算公式
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetExpressions()
        {
            if (Expressions == null)
            {
                Expressions = new Dictionary<string, string>();
                if (!string.IsNullOrEmpty(ExpressionScript))
                {
                    // Carriage-return/line-feed pairs are removed, then statements are split on
                    // semicolons and empty ones dropped. For example, A=B*C; followed by D=A+1;
                    // maps A to B*C and D to A+1.
                    var exs = ExpressionScript.Replace("\r\n", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var d in exs)
                    {
                        var i = d.IndexOf("=");
                        // A statement needs a non-empty target before its first equals sign and
                        // something after it; other statements are skipped. Splitting at the first
                        // equals sign keeps A=B==C as A mapped to B==C, and a repeated target
                        // makes Dictionary.Add throw.
                        if (i > 0 && i + 1 < d.Length)
                        {
                            Expressions.Add(d.Substring(0, i).Trim(), d.Substring(i + 1).Trim());
                        }
                    }
                }
            }
            return Expressions;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BillColumn()
        {
            // The backing field is set directly, bypassing the CtlType setter, so DataType stays
            // null until CtlType is assigned or DataType is set.
            this._CtlType = TORBELOR.WPF.Helper.CtlType.CT_Normal;
            this.Visible = true;
            this.IsFilter = true;
            this.IsSort = true;
            // Hyphens in the Guid become underscores, so the default name is txt followed by 32
            // hex digits and 4 underscores.
            this.ControlName = "txt" + Guid.NewGuid().ToString().Replace("-", "_");
            this.KeyInType = tagKeyInType.KT_Normal;
            //输出货币数值保留小数位数
            this.DecimalDigits = 2;
            this.TextAlignment = System.Windows.TextAlignment.Center;
        }

        /// <summary>
        /// 控件高度
        /// </summary>
        private int _CtlHeight;

        /// <summary>
        /// 控件高度
        /// </summary>
        public int CtlHeight
        {
            get
            {
                return _CtlHeight;
            }
            set
            {
                _CtlHeight = value;
            }
        }

        /// <summary>
        /// 表达式定义
        /// </summary>
        public string ExpressionScript { get; set; }

        /// <summary>
        /// 输入时不能为空
        /// </summary>
        private bool _DataCantBlank;


        /// <summary>
        /// 输入之前是否设审核
        /// </summary>
        private bool _EnableAudit;

        /// <summary>
        /// 输入时不能为空
        /// </summary>
        public bool DataCantBlank
        {
            get
            {
                return _DataCantBlank;
            }
            set
            {
                _DataCantBlank = value;
            }
        }

        /// <summary>
        /// 输入之前是否设审核
        /// </summary>
        public bool EnableAudit
        {
            get
            {
                return _EnableAudit;
            }
            set
            {
                _EnableAudit = value;
            }
        }

        /// <summary>
        /// Null by default; BillColumn only stores the display and edit templates and never builds
        /// them.
        /// </summary>
        private DataTemplate cellDataTemplate = null;
        /// <summary>
        /// 表体列的 显示模板
        /// </summary>
        public DataTemplate CellDataTemplate
        {
            get { return cellDataTemplate; }
            set { cellDataTemplate = value; }
        }
        private DataTemplate cellEditDataTemplate = null;
        /// <summary>
        /// 表体列的 编辑模板
        /// </summary>
        public DataTemplate CellEditDataTemplate
        {
            get { return cellEditDataTemplate; }
            set { cellEditDataTemplate = value; }
        }

        private System.Windows.TextAlignment _TextAlignment;

        /// <summary>
        /// 获取或设置文本对齐方式。
        /// </summary>
        public System.Windows.TextAlignment TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }

        /// <summary>
        /// Starts true from the constructor, as IsFilter and IsSort do, while IsSum and IsMustInPut
        /// start false.
        /// </summary>
        private bool _Visible;
        /// <summary>
        /// 可见
        /// </summary>
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        private bool _IsSort;
        /// <summary>
        /// 排序
        /// </summary>
        public bool IsSort
        {
            get { return _IsSort; }
            set { _IsSort = value; }
        }

        private bool _IsMustInPut;
        /// <summary>
        /// 必填
        /// </summary>
        public bool IsMustInPut
        {
            get { return _IsMustInPut; }
            set { _IsMustInPut = value; }
        }

        private bool _WinMultiple;
        /// <summary>
        /// 多选
        /// </summary>
        public bool WinMultiple
        {
            get { return _WinMultiple; }
            set { _WinMultiple = value; }
        }

        private bool _IsFilter;
        /// <summary>
        /// 过滤
        /// </summary>
        public bool IsFilter
        {
            get { return _IsFilter; }
            set { _IsFilter = value; }
        }

        private bool _IsSum;
        /// <summary>
        /// 合计
        /// </summary>
        public bool IsSum
        {
            get { return _IsSum; }
            set { _IsSum = value; }
        }

        private string _DataRange;
        /// <summary>
        /// 数据区域
        /// </summary>
        public string DataRange
        {
            get { return _DataRange; }
            set { _DataRange = value; }
        }

        private int _Index;
        /// <summary>
        /// 序号
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        private string _WinBillID;
        /// <summary>
        /// 参照单据
        /// </summary>
        public string WinBillID
        {
            get { return _WinBillID; }
            set { _WinBillID = value; }
        }

        private string _WinValue;
        /// <summary>
        /// 列表需要显示的列(对于弹出窗体, 也表示返回值的字段)
        /// </summary>
        public string WinValue
        {
            get { return _WinValue; }
            set { _WinValue = value; }
        }

        /// <summary>
        /// Stored as text only; BillColumn never runs or checks it.
        /// </summary>
        private string _WinSQL;
        public string WinSQL
        {
            get { return _WinSQL; }
            set { _WinSQL = value; }
        }

        private string _WinTitle;
        /// <summary>
        /// 本控件在弹出窗体中的列标题
        /// </summary>
        public string WinTitle
        {
            get { return _WinTitle; }
            set { _WinTitle = value; }
        }

        private string _WinKey;
        /// <summary>
        /// 弹出窗体需要筛选的字段数组,常用于处理FDate字段数据格式
        /// </summary>
        public string WinKey { get { return _WinKey; } set { _WinKey = value; } }
        /// <summary>
        /// 物料导入窗口的物料分组栏位
        /// </summary>
        public string GROUPKEY { get; set; }
        /// <summary>
        /// 验证脚本
        /// </summary>
        public string VALIDATESCRIPT { get; set; }

        private string _WinSetvar;
        /// <summary>
        /// 设置本弹出窗体的返回值必需要为非空
        /// </summary>
        public string WinSetvar
        {
            get { return _WinSetvar; }
            set { _WinSetvar = value; }
        }

        private string _WinWhere;
        /// <summary>
        /// 弹出窗口查询SQL条件
        /// </summary>
        public string WinWhere
        {
            get { return _WinWhere; }
            set { _WinWhere = value; }
        }

        private string _WinType;
        /// <summary>
        /// 弹出窗体类型（列表：1；树：2）
        /// </summary>
        public string WinType
        {
            get { return _WinType; }
            set { _WinType = value; }
        }

        /// <summary>
        /// ShowIndex is kept apart from Index, and BillColumn itself does not order columns by
        /// either.
        /// </summary>
        private int _ShowIndex;

        /// <summary>
        /// 显示顺序
        /// </summary>
        public int ShowIndex
        {
            get { return _ShowIndex; }
            set { _ShowIndex = value; }
        }

        private Type _DataType;

        /// <summary>
        /// DataType can be set directly; once it is non-null, later CtlType assignments leave it
        /// unchanged.
        /// </summary>
        public Type DataType { get { return _DataType; } set { _DataType = value; } }

        /// <summary>
        /// 属性类型
        /// </summary>
        public Type PropertyType
        {
            // A read-only alias of DataType.
            get { return _DataType; }
        }

        private string _DataColumnName;

        public string DataColumnName { get { return _DataColumnName; } set { _DataColumnName = value; } }

        private string _Caption;
        public string Caption { get { return _Caption; } set { _Caption = value; } }

        public BillColumn Copy()
        {
            // MemberwiseClone copies field values, so the copy keeps the same ControlName and
            // shares the templates, OCBTable and the parsed Expressions dictionary with the
            // original.
            return this.MemberwiseClone() as BillColumn;
        }

        private string _DisplayColumnName;
        public string DisplayColumnName { get { return _DisplayColumnName; } set { _DisplayColumnName = value; } }

        /// <summary>
        /// Attached by SetOCBTable and read only through GetOCBTable; BillColumn itself never fills
        /// it.
        /// </summary>
        private DataTable OCBTable = null;

        public DataTable GetOCBTable()
        {
            return OCBTable;
        }

        /// <summary>
        /// Typed as object so the default can match DataType; no conversion happens here.
        /// </summary>
        private object _DataDefault;

        public object DataDefault { get { return _DataDefault; } set { _DataDefault = value; } }

        private string _DataFormat;

        public string DataFormat { get { return _DataFormat; } set { _DataFormat = value; } }

        /// <summary>
        /// 标题长度
        /// </summary>
        private int _CaptionWidth;

        /// <summary>
        /// 标题长度
        /// </summary>
        public int CaptionWidth
        {
            get
            {
                return _CaptionWidth;
            }
            set
            {
                _CaptionWidth = value;
            }
        }


        private CtlType _CtlType;

        /// <summary>
        /// 控件类型
        /// </summary>
        public CtlType CtlType
        {
            get
            {
                return _CtlType;
            }
            set
            {
                _CtlType = value;
                // DataType is inferred only when none is set yet. CT_INT gives int, CT_Boolean
                // gives bool, CT_Date and CT_DateTime give nullable DateTime, CT_Number gives
                // decimal, and every other type gives string.
                if (this.DataType == null)
                {
                    switch (_CtlType)
                    {
                        case CtlType.CT_INT:
                            {
                                this.DataType = typeof(int);
                                break;
                            }
                        case CtlType.CT_Boolean:
                            {
                                this.DataType = typeof(bool);
                                break;
                            }
                        case CtlType.CT_DateTime:
                        case CtlType.CT_Date:
                            this.DataType = typeof(DateTime?);
                            break;
                        case CtlType.CT_Number:
                            {

                                
                                this.DataType = typeof(decimal);
                                break;
                            }
                        case CtlType.CT_Normal:
                            {
                                if (this.DataType == null)
                                    this.DataType = typeof(string);
                                break;
                            }
                        case CtlType.CT_String:
                            {
                                this.DataType = typeof(string);
                                break;
                            }
                        case CtlType.CT_Group:
                            this.DataType = typeof(string);
                            break;
                        default:
                            this.DataType = typeof(string);
                            break;

                    }

                }
            }
        }

        /// <summary>
        /// Replaces any earlier table and keeps the given table by reference.
        /// </summary>
        public void SetOCBTable(DataTable dataTable)
        {
            OCBTable = dataTable;
        }

        private string _ControlName;

        /// <summary>
        /// Defaults to the generated txt name, and duplicate names are not checked here.
        /// </summary>
        public string ControlName
        {
            get { return _ControlName; }
            set
            {
                _ControlName = value;
            }
        }

        private tagKeyInType _KeyInType;

        /// <summary>
        /// 键入引导方式
        /// </summary>
        public tagKeyInType KeyInType { get { return _KeyInType; } set { _KeyInType = value; } }

        private string _NextControlName;

        /// <summary>
        /// 键入下一控件名称
        /// </summary>
        public string NextControlName { get { return _NextControlName; } set { _NextControlName = value; } }

        /// <summary>
        /// ColumnSpan and RowSpan default to 0, and no minimum is enforced here.
        /// </summary>
        private int _ColumnSpan;

        /// <summary>
        /// 列间距
        /// </summary>
        public int ColumnSpan { get { return _ColumnSpan; } set { _ColumnSpan = value; } }
        /// <summary>
        /// 行间距
        /// </summary>
        public int RowSpan { get; set;}

        private int _DecimalDigits;

        /// <summary>
        /// 精度
        /// </summary>
        public int DecimalDigits { get { return _DecimalDigits; } set { _DecimalDigits = value; } }

        /// <summary>
        /// Held as text, unlike the bool flags; BillColumn does not interpret it.
        /// </summary>
        private string _CtlReadOnly;

        /// <summary>
        /// 控制是否为只读
        /// </summary>
        public string CtlReadOnly { get { return _CtlReadOnly; } set { _CtlReadOnly = value; } }

        /// <summary>
        /// 表头(背景)字段--覆盖
        /// </summary>
        public string BackgroundField { get; set; }
    }

    /// <summary>
    /// 单据列集合
    /// </summary>
    public class BillColumnCollection : System.Collections.ObjectModel.ObservableCollection<BillColumn>
    {
        public BillColumnCollection Copy()
        {
            // The array snapshot holds the same BillColumn references, not clones, and the new
            // collection starts with its own empty ExistList.
            BillColumn[] brr = new BillColumn[this.Count];
            this.CopyTo(brr, 0);

            BillColumnCollection ct = new BillColumnCollection();
            ct.AddRange(brr);
            return ct;

        }
        private List<string> _ExistList;
        public BillColumnCollection()
        {
            // Every collection gets its own list, which the ExistList setter can replace as a
            // whole.
            _ExistList = new List<string>();
        }
        /// <summary>
        /// 应为存在的字段集合
        /// </summary>
        public List<string> ExistList
        {
            get { return _ExistList; }
            set { _ExistList = value; }
        }

    }
}
