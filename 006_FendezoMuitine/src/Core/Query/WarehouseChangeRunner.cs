/*
 * Data task that sets WarehouseId on the MsStorageHead records with the given identities and saves
 * each record as soon as it is changed. Records that cannot be found are logged as errors and
 * skipped. Successful records are logged only at Debug level.
 */
using System.Collections.Generic;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Core.Query
{
    /// <summary>
    /// Moves the storage documents with the given identities to another warehouse.
    /// </summary>
    public class WarehouseChangeRunner : SimpleDataTaskRunner
    {
        private readonly List<string> identities;
        private readonly string warehouseId;

        public WarehouseChangeRunner(ApplicationEnvironmentCore environment, List<string> identities, string warehouseId, ILogger logger)
            : base(environment)
        {
            // A null list becomes empty, so the run changes nothing.
            this.identities = identities ?? new List<string>();
            this.warehouseId = warehouseId;
            Logger = logger;
        }

        /// <summary>
        /// Width of the log lines, in characters.
        /// </summary>
        public int LogWidth { get; set; } = 80;

        public Klevas.Core.Logging.LogLevel LogLevel { get; set; }

        protected override void RunAction()
        {
            // Parsed once, before any record is touched, so non-numeric text throws before
            // anything is changed.
            int newWarehouseId = int.Parse(warehouseId);
            foreach (var identity in identities)
            {
                // Cancellation is checked between records. Records already saved keep their new
                // warehouse.
                if (IsCancellationRequested) break;
                // Each identity must be integer text; int.Parse throws otherwise.
                var head = new OrmEntityRow().GetRecordByIdentity<MsStorageHead>(Environment, int.Parse(identity));
                if (head == null)
                {
                    LogMessage(identity, true);
                    continue;
                }
                head.WarehouseId = newWarehouseId;
                head.Save();
                if (LogLevel == Klevas.Core.Logging.LogLevel.Debug)
                    LogMessage(identity);
            }
        }
    }
}
