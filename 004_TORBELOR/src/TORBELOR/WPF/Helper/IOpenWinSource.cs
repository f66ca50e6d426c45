/*
 * Declares the settable values a window-opening source carries: program key, window type, title
 * and key, SQL where, from and order-by parts, value, data source, and flags.
 */
namespace TORBELOR.WPF.Helper
{
        public interface IOpenWinSource
        {
            object Value { get; set; }

            string PrgKey { get; set; }

            string WinType { get; set; }

            string SqlWhere { get; set; }

            string SqlFrom { get; set; }

            string SqlOrderBy { get; set; }

            string WinTitle { get; set; }

            bool WinMultiple { get; set; }

            string WinKey { get; set; }

            bool IsFind { get; set; }

            object DataSource { get; set; }

            string WinSetvar { get; set; }

            string ValueMember { get; set; }
        }
}
