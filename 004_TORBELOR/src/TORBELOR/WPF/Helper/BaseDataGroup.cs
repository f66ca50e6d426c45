/*
 * A bindable tree node for a master-data category, where every change raises PropertyChanged.
 * Setting FNUMBER or FNAME also records or clears a validation error and refreshes SHOWNAME.
 * SubItems and Parent link nodes into a hierarchy, and the caller must set both links.
 * SerializeObject flattens the node's own fields, without those links, into the shape that
 * TBaseDataGroup mirrors for transfer.
 */
using TORBELOR.Windows.Controls;
using TORBELOR.WPF.Helper;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 基础资料分类
    /// </summary>
    public class BaseDataGroup : ViewModelBase
    {
        public BaseDataGroup()
        {
            // SubItems starts as an empty collection, so a new node can take children at once.
            this.SubItems = new ObservableCollection<BaseDataGroup>();

        }
        private string _FINTERID;

        public string FINTERID
        {
            get { return _FINTERID; }
            set
            {
                _FINTERID = value;
                OnPropertyChanged("FINTERID");
            }
        }
        private string _FPRGKEY;

        public string FPRGKEY
        {
            get { return _FPRGKEY; }
            set
            {
                _FPRGKEY = value;
                OnPropertyChanged("FPRGKEY");
            }
        }
        private string _FNUMBER;

        [Required(ErrorMessage = "代码不可以空白！")]
        public string FNUMBER
        {
            get { return _FNUMBER; }
            set
            {
                _FNUMBER = value;
                // An empty or null value adds an error under the key FNUMBER and any other value
                // removes it, so validation follows each assignment.
                if (string.IsNullOrEmpty(_FNUMBER))
                {
                    AddError("FNUMBER", "代码不可以空白!");
                }
                else
                {
                    RemoveError("FNUMBER");
                }
                OnPropertyChanged("FNUMBER");
                // SHOWNAME is computed from FNUMBER and FNAME, so its change is raised here for
                // bindings to refresh.
                OnPropertyChanged("SHOWNAME");
            }
        }
        private string _FNAME;

        [Required(ErrorMessage = "名称不可以空白！")]
        public string FNAME
        {
            get { return _FNAME; }
            set
            {
                _FNAME = value;
                if (string.IsNullOrEmpty(_FNAME))
                {
                    AddError("FNAME", "名称不可以空白!");
                }
                else
                {
                    RemoveError("FNAME");
                }
                OnPropertyChanged("FNAME");
                // Raised for the same reason as in FNUMBER.
                OnPropertyChanged("SHOWNAME");
            }
        }
        private string _FPARENTID;

        public string FPARENTID
        {
            get { return _FPARENTID; }
            set
            {
                _FPARENTID = value;
                OnPropertyChanged("FPARENTID");
            }
        }
        private string _FNOTE;

        public string FNOTE
        {
            get { return _FNOTE; }
            set
            {
                _FNOTE = value;
                OnPropertyChanged("FNOTE");
            }
        }
        private string _FFULLNUMBER;

        public string FFULLNUMBER
        {
            get { return _FFULLNUMBER; }
            set
            {
                _FFULLNUMBER = value;
                OnPropertyChanged("FFULLNUMBER");
            }
        }

        /// <summary>
        /// 重载ToString返回到带科目代码的名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives the code and the name separated by a space; FNUMBER 01.02 with FNAME Raw
            // materials gives 01.02 Raw materials.
            return string.Format("{0} {1}", this.FNUMBER.ToStringEx(), this.FNAME.ToStringEx());
        }

       public string SHOWNAME
        {
            get
            {
                return this.ToString();
            }
        }

        private ObservableCollection<BaseDataGroup> _SubItems;
        /// <summary>
        /// 该分类的下级列表
        /// </summary>
        public ObservableCollection<BaseDataGroup> SubItems { get { return _SubItems; } set { _SubItems = value; OnPropertyChanged("SubItems"); } }

        /// <summary>
        /// Setting Parent does not add this node to the parent's SubItems; each link is set
        /// separately.
        /// </summary>
        private BaseDataGroup _Parent;
        /// <summary>
        /// 该分类的上级列表
        /// </summary>
        public BaseDataGroup Parent { get { return _Parent; } set { _Parent = value; OnPropertyChanged("Parent"); } }


        /// <summary>
        /// 判断该分类是否是所有分类 如果是 FINTERID 为 0
        /// </summary>
        public bool IsAll { get; set; }

        /// <summary>
        /// FLevel and IsAll are plain auto-properties and raise no change notification.
        /// </summary>
        public int FLevel { get; set; }

        public string SerializeObject()
        {
            // Only the listed scalar fields are passed, which leaves SubItems and Parent out of
            // the result.
            return PublicFunction.SerializeObject(new
            {
                FINTERID = FINTERID
                , FNUMBER = this.FNUMBER
                , FNAME = this.FNAME
                , FPARENTID = this.FPARENTID
                , FFULLNUMBER = this.FFULLNUMBER
                ,
                FNOTE = this.FNOTE,
                FPRGKEY = this.FPRGKEY
                ,
                IsAll = this.IsAll
                ,
                FLevel = this.FLevel
            });

        }

    }

    /// <summary>
    /// BaseDataGroup集合
    /// </summary>
    public class TORBELORBaseDataGroupCollection : ObservableCollection<BaseDataGroup>
    {
        public TORBELORBaseDataGroupCollection()
        {
            
        }
    }

    /// <summary>
    /// 用来传输的对象
    /// </summary>
    public class TBaseDataGroup
    {
        public string FINTERID { get; set; }
        public string FPRGKEY { get; set; }
        public string FNUMBER { get; set; }    
        public string FNAME { get; set; }    
        public string FPARENTID { get; set; } 
        public string FNOTE { get; set; }    
        public string FFULLNUMBER { get; set; }
        public bool IsAll { get; set; }

    }
}
