/*
 * Represents one node of the application menu tree, carrying the keys, names, form and web-page
 * identifiers, licence flag and button bits used to show and open an entry. Nodes nest through
 * SubMenus and point upward only by the ParentMenu string, not by an object reference. The
 * constructor fills most text fields with empty strings so display code can read them without null
 * checks. ID, ROKEY, CYKEY, PRKEY, FPRTYPE, FSHOWTYPE and the web fields still start as null. Copy
 * makes a flat duplicate of a single node.
 */
using System.Collections.ObjectModel;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// ODK菜单
    /// </summary>
    public class TORBELORMenu
    {
        /// <summary>
        /// New entries default to a program of the system-menu kind, unlicensed and unchecked.
        /// </summary>
        public TORBELORMenu()
        {
            MenuType = MenuType.Program;
            PrgType = PrgType.SystemMenu;
            KEY = "";
            NAME = "";
            FTYPE = "";
            FASNAME = "";
            FASBILLNAME = "";
            FASLISTNAME = "";
            SEQ = "";
            SUBSYS = "";
            HasLicense = false;
            IsChecked = false;
        }
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 系统
        /// </summary>
        public string SUBSYS { get; set; }

        /// <summary>
        /// KEY
        /// </summary>
        public string KEY { get; set; }

        /// <summary>
        /// NAME
        /// </summary>
        public string NAME { get; set; }

        private string _FIMAGE;
        /// <summary>
        /// IMAGE
        /// </summary>
        public string FIMAGE
        {
            // Falls back to the folder icon path whenever no image was set or it is blank, so the
            // getter never returns null or whitespace.
            get
            {
                if (string.IsNullOrWhiteSpace(_FIMAGE))
                {
                    return "Images/Folders.png";
                }
                return _FIMAGE;
            }
            set
            {
                _FIMAGE = value;
            }
        }

        /// <summary>
        /// 是否控制
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 菜单是否具有License
        /// </summary>
        public bool HasLicense { get; set; }

        /// <summary>
        /// SEQ
        /// </summary>
        public string SEQ { get; set; }

        /// <summary>
        /// MenuType
        /// </summary>
        public MenuType MenuType { get; set; }

        /// <summary>
        /// FTYPE
        /// </summary>
        public string FTYPE { get; set; }

        /// <summary>
        /// FPRTYPE
        /// </summary>
        public string FPRTYPE { get; set; }

        /// <summary>
        /// FASNAME
        /// </summary>
        public string FASNAME { get; set; }

        /// <summary>
        /// FASBILLNAME
        /// </summary>
        public string FASBILLNAME { get; set; }

        /// <summary>
        /// FASLISTNAME
        /// </summary>
        public string FASLISTNAME { get; set; }

        /// <summary>
        /// FSHOWTYPE
        /// </summary>
        public string FSHOWTYPE { get; set; }

        /// <summary>
        /// FWEBBILL
        /// </summary>
        public string FWEBBILL { get; set; }
        /// <summary>
        /// FWEBBILL1
        /// </summary>
        public string FWEBBILL1 { get; set; }
        /// <summary>
        /// FWEBLIST
        /// </summary>
        public string FWEBLIST { get; set; }
        /// <summary>
        /// FWEBLIST1
        /// </summary>
        public string FWEBLIST1 { get; set; }
        /// <summary>
        /// 按钮位值
        /// </summary>
        public int BITMAP { get; set; }
        /// <summary>
        /// PrgType
        /// </summary>
        public PrgType PrgType { get; set; }

        /// <summary>
        /// Created on first read, so SubMenus returns null only if null was assigned through the
        /// setter.
        /// </summary>
        private ObservableCollection<TORBELORMenu> subMenus;
        /// <summary>
        /// SubMenus
        /// </summary>
        public ObservableCollection<TORBELORMenu> SubMenus
        {
            get
            {
                if (subMenus == null)
                {
                    subMenus = new ObservableCollection<TORBELORMenu>();
                }

                return subMenus;
            }
            set
            {
                subMenus = value;
            }
        }

        /// <summary>
        /// Holds the parent's identifying text rather than a TORBELORMenu reference; the tree
        /// itself is formed only by SubMenus.
        /// </summary>
        private string _ParentMenu;
        /// <summary>
        /// ParentMenu
        /// </summary>
        public string ParentMenu
        {
            get { return _ParentMenu; }
            set { _ParentMenu = value; }
        }

        /// <summary>
        /// ROKEY
        /// </summary>
        public string ROKEY { get; set; }

        /// <summary>
        /// CYKEY
        /// </summary>
        public string CYKEY { get; set; }

        /// <summary>
        /// PRKEY
        /// </summary>
        public string PRKEY { get; set; }
        
        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>String</returns> 
        public override string ToString()
        {
            // Shows the key in square brackets before the name, e.g. KEY "A01" and NAME "Sales"
            // give "[A01] Sales".
            return string.Format("[{0}] {1}", KEY, NAME);
        }

        public bool IsFavourite { get; set; }

        /// <summary>
        /// The copy starts with an empty SubMenus list; SUBSYS and HasLicense take the constructor
        /// defaults instead of the source values, and FPRTYPE stays null. FIMAGE is read through
        /// its getter, so a source without an image gives the copy the folder icon path stored
        /// explicitly.
        /// </summary>
        public TORBELORMenu Copy()
        {
            return new TORBELORMenu
            {
                BITMAP = this.BITMAP,
                FASBILLNAME = this.FASBILLNAME,
                FASLISTNAME = this.FASLISTNAME,
                FASNAME = this.FASNAME,
                FTYPE = this.FTYPE,
                CYKEY = this.CYKEY,
                ID = this.ID,
                IsChecked = this.IsChecked,
                KEY = this.KEY,
                MenuType = this.MenuType,
                NAME = this.NAME,
                ParentMenu = this.ParentMenu,
                PrgType = this.PrgType,
                PRKEY = this.PRKEY,
                ROKEY = this.ROKEY,
                SEQ = this.SEQ,
                IsFavourite = this.IsFavourite,
                FIMAGE = this.FIMAGE,
                FWEBBILL = this.FWEBBILL,
                FWEBBILL1 = this.FWEBBILL1,
                FWEBLIST = this.FWEBLIST,
                FWEBLIST1 = this.FWEBLIST1,
                FSHOWTYPE = this.FSHOWTYPE
            };
        }
    }
}
