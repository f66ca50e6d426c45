/*
 * Describes a tree of related tables. Each CascadeTableInfo node has a Parent link, child nodes in
 * SubItems, and field entries in SubItems1. Add attaches a child so that its Parent points back to
 * this node. CopyTo copies a node's own values without any of these links.
 */
using System.Collections.Generic;

namespace TORBELOR.WPF.Helper.DataContract
{
    public class CascadeFieldInfo
    {
        public string ID { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string FIELDTYPE { get; set; }
    }


    public class CascadeTableInfo
    {
        public string PID { get; set; } = string.Empty;
        public string FRID { get; set; } = string.Empty;
        public string FPATH { get; set; } = string.Empty;
        public string ID { get; set; } = string.Empty;
        public string PNumber { get; set; } = string.Empty;
        public string FRETYPE { get; set; } = string.Empty;
        public string Number { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Set only by Add. It stays null for a root node and for children placed into SubItems
        /// directly.
        /// </summary>
        public CascadeTableInfo Parent { get; set; }
        public string NOTE { get; set; } = string.Empty;
        public int FLEV { get; set; }
        public List<CascadeTableInfo> SubItems { get; set; } = new List<CascadeTableInfo>();
        /// <summary>
        /// Holds field entries, whereas SubItems holds child tables. Add never touches this list.
        /// </summary>
        public List<CascadeFieldInfo> SubItems1 { get; set; } = new List<CascadeFieldInfo>();
        public string FMTABLEKEY { get; set; } = string.Empty;
        public string FRTABLEKEY { get; set; } = string.Empty;
        public void Add(CascadeTableInfo subItem)
        {
            subItem.Parent = this;
            // SubItems has a public setter, so it may have been set to null after the initializer
            // created the list. This check recreates the list in that case.
            if (this.SubItems == null)
            {
                this.SubItems = new List<CascadeTableInfo>();
            }
            this.SubItems.Add(subItem);
        }

        /// <summary>
        /// Copies the scalar values only. The target's Parent, SubItems and SubItems1 are left as
        /// they were, and a null target throws.
        /// </summary>
        public void CopyTo(CascadeTableInfo target)
        {
            target.FMTABLEKEY = this.FMTABLEKEY;
            target.FRETYPE = this.FRETYPE;
            target.FRID = this.FRID;
            target.FRTABLEKEY = this.FRTABLEKEY;
            target.ID = this.ID;
            target.Name = this.Name;
            target.Number = this.Number;
            target.PID = this.PID;
            target.PNumber = this.PNumber;
            target.FLEV = this.FLEV;
            target.FPATH = this.FPATH;
            target.NOTE = this.NOTE;
        }
    }
}
