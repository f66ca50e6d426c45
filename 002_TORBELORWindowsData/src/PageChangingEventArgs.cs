/*
 * Cancelable event data carrying the index of the page being switched to, so a handler can veto
 * the change by setting Cancel.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    public sealed class PageChangingEventArgs : CancelEventArgs
    {
        public PageChangingEventArgs( int newPageIndex )
        {
            this.NewPageIndex = newPageIndex;
        }

        public int NewPageIndex { get; private set; }
    }
}
