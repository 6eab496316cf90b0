using System.Data;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// What an execution returned: the rows and, for a group's rows, the group's header row.
    /// </summary>
    public class QueryResult
    {
        public QueryResult(DataTable table, DataRow header = null)
        {
            Table = table;
            Header = header;
        }

        public DataTable Table { get; }

        public DataRow Header { get; }

        /// <summary>
        /// A limit that replaces the engine's for this result; 0 keeps the engine's.
        /// </summary>
        public int CustomLimit { get; set; }
    }
}
