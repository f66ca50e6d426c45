namespace TORBELOR.Windows.Controls.Breadcrumb
{
    /// <summary>
    /// An item the breadcrumb bar moved into its overflow for lack of room: the item, its index in
    /// the bar and the width it took while it was shown.
    /// </summary>
    internal class BreadcrumbHiddenItem
    {
        public double VisibleWidth { get; set; }

        public object Item { get; set; }

        public int Index { get; set; }
    }
}
