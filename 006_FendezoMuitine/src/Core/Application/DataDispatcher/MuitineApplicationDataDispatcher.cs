using Fendezo.Framework.Core.Application.DataDispatcher;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Muitine.Core.Application.DataDispatcher
{
    /// <summary>
    /// Database administration of the program: every table of the connected database is checked
    /// and, in PackAndDispatch mode, packed (optimized) as well. One log line per table, the table
    /// name padded to LogWidth.
    /// </summary>
    public class MuitineApplicationDataDispatcher : ModuleDataDispatcher
    {
        public MuitineApplicationDataDispatcher(MuitineEnvironment environment) : base(environment)
        {
        }

        protected override void RunAction()
        {
            var database = Environment.Database;
            if (database == null) throw new InvalidOperationException(Lang.GetString("NeraRysioSuDuomenuBaze"));

            var tables = GetTables(database);
            LogHeader(Lang.GetString("DuomenuBaziuTvarkymas"));

            for (int i = 0; i < tables.Count; i++)
            {
                if (IsCancellationRequested) throw new OperationCanceledException();

                var table = tables[i];
                LogBegin(table.PadRight(Math.Max(0, LogWidth - 20)), (decimal)i * 100 / tables.Count);

                var status = GetStatus(database.ExecuteDataTable("CHECK TABLE " + database.QuoteName(table)));
                if (Mode == ModuleDataDispatcherMode.PackAndDispatch)
                    database.ExecuteDataTable("OPTIMIZE TABLE " + database.QuoteName(table));

                var isError = !string.Equals(status, "OK", StringComparison.OrdinalIgnoreCase);
                if (isError || LogLevel > 0) LogMessage(table + ": " + status, isError);
                LogEnd(status);
            }
        }

        private static List<string> GetTables(DatabaseCore database)
        {
            var table = database.ExecuteDataTable("SHOW TABLES");
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0])).OrderBy(name => name).ToList();
        }

        /// <summary>
        /// The last message of CHECK TABLE's result ("OK" for a sound table).
        /// </summary>
        private static string GetStatus(DataTable result)
        {
            if (result.Rows.Count == 0 || !result.Columns.Contains("Msg_text")) return "";
            return Convert.ToString(result.Rows[result.Rows.Count - 1]["Msg_text"]);
        }
    }
}
