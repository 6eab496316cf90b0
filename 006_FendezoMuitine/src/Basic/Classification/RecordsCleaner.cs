/*
 * RunAction works in steps. It selects every row of Properties.ArchiveRecordType whose date column
 * is earlier than the cut-off date, and asks for confirmation through ShowWarning with an answer
 * that starts out cancelled. It then deletes the rows one at a time, logs progress for each and
 * counts them in RemovedCount.
 */
using System;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Removes the archive rows dated before the given date. The user is asked first (through
    /// ShowWarningRequest); a refusal removes nothing.
    /// </summary>
    public class RecordsCleaner : SimpleDataTaskRunner
    {
        public RecordsCleaner(RecordsCleanerProperties properties) : base(MuitineApplication.Environment, false)
        {
            Properties = properties;
        }

        public RecordsCleanerProperties Properties { get; }

        /// <summary>
        /// The number of rows the last run removed.
        /// </summary>
        public int RemovedCount { get; private set; }

        protected override void RunAction()
        {
            // RemovedCount is reset first, so a run that ends early (no rows, a refusal, a cancel
            // or a failed Delete) reports only the rows it actually removed.
            RemovedCount = 0;
            var database = Environment.Database;
            if (database == null)
                throw new InvalidOperationException(Lang.GetString("NeraRysioSuDuomenuBaze"));

            // The record type must have a public parameterless constructor and must implement
            // IDocumentDateNameHolder, otherwise this line throws. The instance serves only to
            // supply the name of the date column.
            var holder = (IDocumentDateNameHolder)Activator.CreateInstance(Properties.ArchiveRecordType);
            // When DateTo is null, the cut-off is today at midnight, so rows dated today are kept.
            var filter = new Expression().Lt(holder.DocumentDateName, Properties.DateTo ?? DateTime.Today);
            var rows = database.Select(Properties.ArchiveRecordType, filter).Cast<OrmEntityRowCore>().ToList();
            if (rows.Count == 0)
                return;

            // Without an answer (no handler) nothing is removed.
            var answer = new DataSourceEventArgs(Properties) { Cancel = true };
            ShowWarning($"{Lang.GetString("BusPasalintosDeklaracijos")} {Properties.DocumentType.GetTitle()}: {rows.Count}", LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning, answer);
            if (answer.Cancel)
                return;

            LogHeader(Lang.GetString("SalinamiDokumentai"));
            // Cancellation is checked before each row. Rows already deleted stay deleted, and the
            // exception ends the run.
            for (int i = 0; i < rows.Count; i++)
            {
                if (IsCancellationRequested)
                    throw new OperationCanceledException();
                var row = rows[i];
                // Each selected row is given this environment and flagged as existing and loaded
                // before its Delete.
                row.EnvironmentCore = Environment;
                row.IsNew = false;
                row.IsLoaded = true;
                // Progress is the share of rows done before this one. With 4 rows it reports 0,
                // 25, 50 and 75, and the decimal cast keeps fractions, so row 1 of 3 gives 33.33.
                LogBegin(Convert.ToString(row.Identity), (decimal)i * 100 / rows.Count);
                row.Delete();
                RemovedCount++;
            }
            // The total is logged only when the loop finishes; a cancel or a failed Delete skips
            // it.
            LogEnd(RemovedCount.ToString());
        }
    }
}
