using System.Windows;

namespace TORBELOR.Windows.Controls.OutlookBar
{
    /// <summary>
    /// Defines an interface which must be implemented by an item that can be a part of OutlookBarGroups collection and children collection.
    /// </summary>
    internal interface IOutlookBarItem
    {
        /// <summary>
        /// Gets or sets a <see cref="OutlookBarItemPosition"/> value that specifies the position of this item within the OutlookBar container.
        /// </summary>
        OutlookBarItemPosition Location { get; set; }
    }
}
