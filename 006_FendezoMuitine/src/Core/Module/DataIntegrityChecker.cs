using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Module
{
    /// <summary>
    /// Checks the data of the program's tables by saving them anew: every row of each table of
    /// the database that a row class of the program stands for is read through its class and
    /// written back (checked by the row's own validation first). A row that can't be read, checked
    /// or written is logged as an error; tables without a key are only read.
    /// </summary>
    public class DataIntegrityChecker : SimpleDataTaskRunner
    {
        public DataIntegrityChecker(MuitineEnvironment environment) : base(environment, false)
        {
        }

        public int LogWidth { get; set; } = 80;

        /// <summary>
        /// The number of rows that failed in the last run.
        /// </summary>
        public int ErrorCount { get; private set; }

        protected override void RunAction()
        {
            ErrorCount = 0;
            var database = Environment.Database;
            if (database == null)
                throw new InvalidOperationException(Lang.GetString("NeraRysioSuDuomenuBaze"));

            var existing = new HashSet<string>(database.ExecuteDataTable("SHOW TABLES").Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0])), StringComparer.OrdinalIgnoreCase);
            var rowTypes = GetType().Assembly.GetTypes()
                .Where(type => type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition
                    && typeof(OrmEntityRowCore).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                .GroupBy(type => new Table(type).Name, StringComparer.OrdinalIgnoreCase)
                .Where(group => existing.Contains(group.Key))
                .OrderBy(group => group.Key)
                .Select(group => group.First())
                .ToList();

            LogHeader(Lang.GetString("Tikrinimas"));
            for (int i = 0; i < rowTypes.Count; i++)
            {
                if (IsCancellationRequested)
                    throw new OperationCanceledException();
                var table = database.GetTable(rowTypes[i]);
                LogBegin(table.Name.PadRight(Math.Max(0, LogWidth - 20)), (decimal)i * 100 / rowTypes.Count);
                CheckTable(database, rowTypes[i], table);
            }
        }

        private void CheckTable(DatabaseCore database, Type rowType, Table table)
        {
            List<object> rows;
            try
            {
                rows = database.Select(rowType, null);
            }
            catch (Exception ex)
            {
                ErrorCount++;
                LogMessage($"{table.Name}: {ex.Message}", true);
                return;
            }

            bool canSave = table.KeyFields.Any();
            int errors = 0;
            foreach (var row in rows.Cast<OrmEntityRowCore>())
            {
                if (!canSave)
                    break;
                try
                {
                    row.EnvironmentCore = Environment;
                    row.IsNew = false;
                    row.IsLoaded = true;
                    row.UpdateDatabase();
                }
                catch (Exception ex)
                {
                    errors++;
                    LogMessage($"{table.Name} {row.Identity}: {ex.Message}", true);
                }
            }
            ErrorCount += errors;
            LogEnd($"{rows.Count}{(errors > 0 ? " / " + errors : "")}");
        }
    }
}
