/*
 * Event data that is not routed, naming the tree item container that was prepared; only this
 * assembly can change the item afterwards.
 */
using System;
using System.Windows;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    [ScriptableType]
    public class RadTreeViewItemPreparedEventArgs : EventArgs
    {
        [ScriptableMember]
        public RadTreeViewItem PreparedItem { get; internal set; }

        public RadTreeViewItemPreparedEventArgs(RadTreeViewItem preparedItem)
        {
            this.PreparedItem = preparedItem;
        }
    }
}
