/*
 * A Grid that hands layout to its host tray when one is set. Grid's own measure and arrange still
 * run first, but the size the tray returns replaces Grid's result. With no host tray, it behaves
 * as a plain Grid.
 */
namespace TORBELOR.Windows.Controls.ToolBar
{
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows;

    public class RadToolBarTrayPanel : Grid
    {
        internal RadToolBarTray HostTray
        {
            get;
            set;
        }

        public RadToolBarTrayPanel()
            : base()
        {
            this.HostTray = null;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var result = base.ArrangeOverride(finalSize);

            if (HostTray != null)
            {
                result = HostTray.ArrangeToolBars(finalSize);
            }
            
            return result;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var result = base.MeasureOverride(availableSize);

            if (HostTray != null)
            {
                result = HostTray.MeasureToolBars(availableSize);
            }

            return result;
        }
    }
}
