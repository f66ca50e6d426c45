/*
 * Event data carrying the table definition that was just created, set once in the constructor and
 * exposed read-only.
 */
using System;

namespace TORBELOR.Windows.Data
{
    public class TableDefinitionCreatedEventArgs : EventArgs
    {
        public TableDefinitionCreatedEventArgs( TableDefinition tableDefinition )
        {
            this.tableDefinition = tableDefinition;
        }

        public TableDefinition TableDefinition
        {
            get { return this.tableDefinition; }
        }

        private TableDefinition tableDefinition;
    }
}
