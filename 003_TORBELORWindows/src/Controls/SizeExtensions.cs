/*
 * Static helpers that round a size's width and height to whole numbers, or exchange the two.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls {
    public static class SizeExtensions {

        internal static Size Round(this Size size) {
            return new Size(Math.Round(size.Width), Math.Round(size.Height));
        }

        internal static Size Swap(this Size size) {
            return new Size(size.Height, size.Width);
        }
    }
}
