/*
 * Lays out the tabs of a RadTabControl along its strip: in one line, or in rows when the control's
 * OverflowMode is Wrap. The control's Align places the tabs of each row (Justify stretches them to
 * fill it), and with ReorderTabRows the row of the selected tab goes next to the content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.TabControl
{
    /// <summary>
    /// Measure and arrange both split the tabs with GetRows, using the panel's length along the
    /// strip, so the rows come out the same in both passes when the final size matches the
    /// available size. Each tab is measured with unbounded space, so its desired size is its
    /// natural size. A row is as thick as its thickest tab. The panel asks for the length of its
    /// longest row and the summed thickness of its rows. With no owning tab control the strip is
    /// horizontal, left-aligned and unwrapped.
    /// </summary>
    public class TabStripPanel : Panel
    {
        private RadTabControl Owner
        {
            get { return ItemsControl.GetItemsOwner(this) as RadTabControl; }
        }

        private bool IsHorizontal
        {
            get
            {
                RadTabControl owner = this.Owner;
                return owner == null || owner.TabStripPlacement == Dock.Top || owner.TabStripPlacement == Dock.Bottom;
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            bool horizontal = this.IsHorizontal;
            foreach (UIElement child in this.InternalChildren)
            {
                // Unbounded space lets a tab report its full length; whether it fits is decided by
                // GetRows, not by the tab itself.
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }

            List<List<UIElement>> rows = this.GetRows(horizontal ? availableSize.Width : availableSize.Height, horizontal);
            // GetRows always returns at least one row, so Max has a value even with no tabs: one
            // empty row of length 0.
            double length = rows.Select(row => row.Sum(child => Along(child.DesiredSize, horizontal))).Max();
            double thickness = rows.Sum(row => Across(row, horizontal));
            return horizontal ? new Size(length, thickness) : new Size(thickness, length);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            bool horizontal = this.IsHorizontal;
            double limit = horizontal ? finalSize.Width : finalSize.Height;
            List<List<UIElement>> rows = this.GetRows(limit, horizontal);
            RadTabControl owner = this.Owner;
            // A single row has nothing to reorder.
            if (owner != null && owner.ReorderTabRows && rows.Count > 1)
            {
                List<UIElement> selectedRow = rows.FirstOrDefault(row => row.OfType<IRadTabItem>().Any(tab => tab.IsSelected));
                if (selectedRow != null)
                {
                    // A strip above or left of the content has its last row next to it.
                    rows.Remove(selectedRow);
                    bool contentAfter = owner.TabStripPlacement == Dock.Top || owner.TabStripPlacement == Dock.Left;
                    // Example: rows A, B, C with the selected tab in A. A Top or Left strip
                    // becomes B, C, A, and a Bottom or Right strip becomes A, B, C.
                    rows.Insert(contentAfter ? rows.Count : 0, selectedRow);
                }
            }

            TabStripAlign align = owner == null ? TabStripAlign.Left : owner.Align;
            double across = 0;
            foreach (List<UIElement> row in rows)
            {
                double thickness = Across(row, horizontal);
                // Spare is clamped to zero for a row longer than the limit. Example: limit 300 and
                // four tabs totalling 240 give spare 60; Center starts at 30, Right at 60, and
                // Justify adds 15 to each tab.
                double spare = Math.Max(limit - row.Sum(child => Along(child.DesiredSize, horizontal)), 0);
                double position = align == TabStripAlign.Center ? spare / 2 : align == TabStripAlign.Right ? spare : 0;
                double stretch = align == TabStripAlign.Justify && row.Count > 0 ? spare / row.Count : 0;
                foreach (UIElement child in row)
                {
                    double length = Along(child.DesiredSize, horizontal) + stretch;
                    // Every tab gets the row's thickness, so the tabs of one row line up.
                    child.Arrange(horizontal ? new Rect(position, across, length, thickness) : new Rect(across, position, thickness, length));
                    position += length;
                }

                across += thickness;
            }

            return finalSize;
        }

        private static double Along(Size size, bool horizontal)
        {
            return horizontal ? size.Width : size.Height;
        }

        private static double Across(List<UIElement> row, bool horizontal)
        {
            // An empty row, as when there are no tabs, is 0 thick.
            return row.Select(child => horizontal ? child.DesiredSize.Height : child.DesiredSize.Width).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Splits the tabs into rows no longer than the limit; without wrapping they make one row.
        /// </summary>
        private List<List<UIElement>> GetRows(double limit, bool horizontal)
        {
            RadTabControl owner = this.Owner;
            bool wrap = owner != null && owner.OverflowMode == TabOverflowMode.Wrap;
            List<List<UIElement>> rows = new List<List<UIElement>> { new List<UIElement>() };
            double length = 0;
            foreach (UIElement child in this.InternalChildren)
            {
                double size = Along(child.DesiredSize, horizontal);
                // A new row starts only after the current one has a tab, so a tab longer than the
                // limit sits alone. The 0.5 allows for rounding. Example: limit 200 and tabs 80,
                // 80, 60 give 160, then 220 > 200.5, so the third tab starts a row.
                if (wrap && rows[rows.Count - 1].Count > 0 && length + size > limit + 0.5)
                {
                    rows.Add(new List<UIElement>());
                    length = 0;
                }

                rows[rows.Count - 1].Add(child);
                length += size;
            }

            return rows;
        }
    }
}
