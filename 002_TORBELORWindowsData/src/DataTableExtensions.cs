/*
 * Helps DataTable data take part in binding. It builds one DataFieldPropertyDescriptor per column,
 * reads and writes a cell through a DataRowView's underlying DataRow, and wraps a table so its
 * rows can be enumerated as typed DataRow objects, for example from LINQ.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    //
    // Summary:
    //     Provides extensions methods for System.Data.DataTable.
    public static class DataTableExtensions
    {
        //
        // Summary:
        //     Returns the property descriptor collection for the specified DataTable.
        //     It returns a collection of DataFieldPropertyDescriptor instances, one for
        //     every field in the DataTable.
        //
        // Parameters:
        //   table:
        //     The System.Data.DataTable whose properties are retrieved.
        //
        // Returns:
        //     An System.ComponentModel.PropertyDescriptorCollection that contains the objects
        //     representing the fields of the table.
        public static PropertyDescriptorCollection GetPropertyDescriptorCollection(this DataTable table)
        {
            // Descriptors follow column order; relations are not included, and a table with no
            // columns gives an empty collection.
            List<PropertyDescriptor> listOfProperties = new List<PropertyDescriptor>();
            for (int index = 0; index < table.Columns.Count; index++)
            {
                listOfProperties.Add(new DataFieldPropertyDescriptor(table.Columns[index]));
            }
            PropertyDescriptor[] props =
                new PropertyDescriptor[listOfProperties.Count];
            listOfProperties.CopyTo(props, 0);
            return new PropertyDescriptorCollection(props);
        }

        public static object GetColumnValue(this DataRowView rowView, DataColumn column)
        {
            // The Default version returns the proposed value while the row is being edited and the
            // current value otherwise, so an edit still in progress is visible before EndEdit.
            return rowView.Row[column, DataRowVersion.Default];
        }

        public static void SetColumnValue(this DataRowView rowView, DataColumn column, object value)
        {
            // The value is written through the underlying DataRow rather than through the view's
            // own indexer.
            rowView.Row[column] = value;
        }

        public static bool IsSqlType(this DataColumn column)
        {
            return false;
        }

        internal static EnumerableDataRowCollection ToEnumerableCollection(this DataTable dataTable)
        {
            if (dataTable == null)
            {
                // A null table throws here, when the wrapper is created, rather than later when it
                // is enumerated.
                throw new ArgumentNullException("dataTable");
            }

            return new EnumerableDataRowCollection(dataTable);
        }
    }

    /// <summary>
    /// Keeps the table next to its typed row sequence, so code that receives the rows can get back
    /// to the table.
    /// </summary>
    public class EnumerableDataRowCollection : IEnumerable<DataRow>
    {
        public DataTable DataTable { get; private set; }

        /// <remarks>
        /// http://msdn.microsoft.com/en-us/library/bb384776(v=vs.100).aspx#EnumerableDataTable
        /// </remarks>
        private readonly EnumerableRowCollection<DataRow> enumerableRow;

        public EnumerableDataRowCollection(DataTable dataTable)
        {
            DataTable = dataTable;
            // AsEnumerable is called once here, and every enumeration reuses that row collection.
            enumerableRow = dataTable.AsEnumerable();
        }

        public IEnumerator<DataRow> GetEnumerator()
        {
            return enumerableRow.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
