/*
 * Declares a SQL statement kept as separate parts: select, from, where, group by, having, order by
 * and extra where clauses. Callers set these parts or add to them, and read the assembled text
 * back through SQL and FindSQL.
 */
namespace TORBELOR.WPF.Helper
{
    public interface ISQLSplit
    {
        /// <summary>
        /// This SortOrder type comes from Windows Forms, so implementations need a
        /// System.Windows.Forms reference even inside WPF code.
        /// </summary>
        System.Windows.Forms.SortOrder SortOrder{ get; set; }

        void AddSqlWhere(string WhereSQL, string WhereType = " and ");

        void AddSqlOrderBy(string OrderBySQL);

        void AddWhereForMove(string strKeyList);

        string KeyList { get; }

        string SQL { get; }

        string FindSQL { get; }

        string SelectAndForm { get; set; }

        int MaxRow { get; set; }

        string From { get; set; }

        string Select { get; set; }

        string GroupBy { get; set; }

        string Having { get; set; }

        string OrderBy { get; set; }

        string Where { get; set; }

        string ExtendWhere { get; set; }

        string SystemWhere { get; set; }

        string FindWhere { get; set; }

    }
}
