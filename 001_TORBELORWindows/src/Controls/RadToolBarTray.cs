/*
 * Lays its toolbars out in bands: each Band is one row, its toolbars ordered by BandIndex from the
 * left, and the rows stacked from the top. Its items panel, a RadToolBarTrayPanel, hands measure
 * and arrange to the tray once the tray has set itself as the panel's host. A toolbar dragged by
 * its grip moves to the band and place under the pointer; a locked tray hides the grips of its
 * toolbars and moves none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.ToolBar;

namespace TORBELOR.Windows.Controls
{
    public class RadToolBarTray : ItemsControl
    {
        public static readonly DependencyProperty IsLockedProperty =
            DependencyProperty.Register("IsLocked", typeof(bool), typeof(RadToolBarTray), new PropertyMetadata(false, OnIsLockedChanged));

        private RadToolBarTrayPanel hostPanel;

        static RadToolBarTray()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadToolBarTray), new FrameworkPropertyMetadata(typeof(RadToolBarTray)));
        }

        public bool IsLocked
        {
            get { return (bool)this.GetValue(IsLockedProperty); }
            set { this.SetValue(IsLockedProperty, value); }
        }

        internal Size MeasureToolBars(Size availableSize)
        {
            Size size = new Size();
            foreach (List<RadToolBar> band in this.GetBands())
            {
                double width = 0;
                double height = 0;
                foreach (RadToolBar toolBar in band)
                {
                    // The toolbars of a band share its width; the last ones get what is left and
                    // move their last items into the overflow panel when that is too little.
                    toolBar.Measure(new Size(System.Math.Max(availableSize.Width - width, 0), double.PositiveInfinity));
                    width += toolBar.DesiredSize.Width;
                    height = System.Math.Max(height, toolBar.DesiredSize.Height);
                }

                size.Width = System.Math.Max(size.Width, width);
                size.Height += height;
            }

            return size;
        }

        internal Size ArrangeToolBars(Size finalSize)
        {
            double top = 0;
            foreach (List<RadToolBar> band in this.GetBands())
            {
                double left = 0;
                double height = band.Max(toolBar => toolBar.DesiredSize.Height);
                foreach (RadToolBar toolBar in band)
                {
                    toolBar.Arrange(new Rect(left, top, toolBar.DesiredSize.Width, height));
                    left += toolBar.DesiredSize.Width;
                }

                top += height;
            }

            return finalSize;
        }

        /// <summary>
        /// Moves a toolbar let go by its grip into the band whose row is under the pointer (a new
        /// band below the last row), before the first other toolbar of that row whose middle is
        /// right of the pointer, and numbers the row's BandIndex again from 0.
        /// </summary>
        internal void OnToolBarDropped(RadToolBar toolBar)
        {
            if (this.IsLocked || this.hostPanel == null)
            {
                return;
            }

            Point point = Mouse.GetPosition(this.hostPanel);
            List<List<RadToolBar>> bands = this.GetBands().ToList();
            List<RadToolBar> row = null;
            double top = 0;
            foreach (List<RadToolBar> band in bands)
            {
                top += band.Max(other => other.DesiredSize.Height);
                if (point.Y < top)
                {
                    row = band;
                    break;
                }
            }

            int bandNumber = row != null ? row[0].Band : bands[bands.Count - 1][0].Band + 1;
            List<RadToolBar> toolBars = new List<RadToolBar>();
            int index = 0;
            double left = 0;
            foreach (RadToolBar other in row ?? new List<RadToolBar>())
            {
                if (other != toolBar)
                {
                    toolBars.Add(other);
                    index += left + other.DesiredSize.Width / 2 < point.X ? 1 : 0;
                }

                left += other.DesiredSize.Width;
            }

            toolBars.Insert(index, toolBar);
            for (int i = 0; i < toolBars.Count; i++)
            {
                toolBars[i].SetCurrentValue(RadToolBar.BandProperty, bandNumber);
                toolBars[i].SetCurrentValue(RadToolBar.BandIndexProperty, i);
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadToolBar;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadToolBar();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (this.IsLocked)
            {
                ((RadToolBar)element).SetCurrentValue(RadToolBar.GripVisibilityProperty, Visibility.Collapsed);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(constraint);
            RadToolBarTrayPanel panel = this.GetItemsPanel() as RadToolBarTrayPanel;
            if (panel != null && panel != this.hostPanel)
            {
                this.hostPanel = panel;
                panel.HostTray = this;
                panel.InvalidateMeasure();
            }

            return size;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new ToolBarTrayAutomationPeer(this);
        }

        private static void OnIsLockedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadToolBarTray tray = (RadToolBarTray)d;
            foreach (RadToolBar toolBar in tray.GetToolBars())
            {
                toolBar.SetCurrentValue(RadToolBar.GripVisibilityProperty, (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible);
            }
        }

        private IEnumerable<RadToolBar> GetToolBars()
        {
            return this.hostPanel != null ? this.hostPanel.Children.OfType<RadToolBar>() : Enumerable.Empty<RadToolBar>();
        }

        private IEnumerable<List<RadToolBar>> GetBands()
        {
            return this.GetToolBars()
                .OrderBy(toolBar => toolBar.BandIndex)
                .GroupBy(toolBar => toolBar.Band)
                .OrderBy(band => band.Key)
                .Select(band => band.ToList());
        }
    }
}
