/*
 * Chooses which DataTable of a DataSet to bind to: the table named by the data member, or the
 * first table when no member is given.
 */
using System.Data;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal static class DataSetExtensions
    {
        public static DataTable GetDefaultTable(this DataSet dataSet, string dataMember)
        {
            // If there is no data member, return the first DataTable object.
            //    If the set contains no tables, return null. 
            //
            // If there is a data member, return the DataTable with the matching name.
            //    If the set contains no tables with a matching name, return null. 
            if (!string.IsNullOrEmpty(dataMember))
            {
                return dataSet.Tables[dataMember];
            }
            return (dataSet.Tables.Cast<DataTable>().FirstOrDefault<DataTable>());
        }
    }
}
