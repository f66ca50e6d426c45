/*
 * Builds the projective matrix that maps an element of the given size onto any quadrilateral,
 * given its upper-left, upper-right, lower-left and lower-right corners.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace TORBELOR.Windows.Controls.Simple3D
{
    class Rad3D
    {
        internal static Matrix3D CalculateNewTransform(Size size, Point pul, Point pur, Point pll, Point plr)
        {
            // Because points are row vectors, m1 is applied first and shrinks the element to the
            // unit square.
            Matrix3D m1 = new Matrix3D();
            m1.M11 = 1 / size.Width;
            m1.M22 = 1 / size.Height;
            Matrix3D m2 = new Matrix3D();
            m2.OffsetX = pul.X;
            m2.OffsetY = pul.Y;
            m2.M11 = (pur.X - m2.OffsetX) / 1;
            m2.M12 = (pur.Y - m2.OffsetY) / 1;
            m2.M21 = (pll.X - m2.OffsetX) / 1;
            m2.M22 = (pll.Y - m2.OffsetY) / 1;
            Matrix3D m3 = new Matrix3D();
            // g and h place plr in the basis spanned from pul; m3 sends the unit corner (1,1) to
            // (g,h) and keeps the other corners, and m2 then maps the result onto the quad. det is
            // 0 when pul, pur and pll are collinear.
            double det = m2.M11 * m2.M22 - m2.M12 * m2.M21;
            double g = (m2.M22 * plr.X - m2.M21 * plr.Y + m2.M21 * m2.OffsetY - m2.M22 * m2.OffsetX) / det;
            double h = (m2.M11 * plr.Y - m2.M12 * plr.X + m2.M12 * m2.OffsetX - m2.M11 * m2.OffsetY) / det;
            m3.M11 = g / (g + h - 1);
            m3.M22 = h / (g + h - 1);
            m3.M14 = m3.M11 - 1;
            m3.M24 = m3.M22 - 1;

            return m1 * m3 * m2;
        }

        private static double Min(double a, double b, double c, double d)
        {
            return Math.Min(Math.Min(a, b), Math.Min(c, d));
        }

        private static double Max(double a, double b, double c, double d)
        {
            return Math.Max(Math.Max(a, b), Math.Max(c, d));
        }

        private static Point Translate(Point p, int x, int y)
        {
            return new Point(p.X + x, p.Y + y);
        }

    }
}
