using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Microsoft.Extensions.Logging;
using System;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// Imports the warehouse data of an old Muitine installation (its folder).
    /// </summary>
    public class WarehouseDataImporter : SimpleDataTaskRunner
    {
        public WarehouseDataImporter(ApplicationEnvironmentCore environment, string oldMuitinePath, ILogger logger)
            : base(environment)
        {
            OldMuitinePath = oldMuitinePath;
            Logger = logger;
        }

        public string OldMuitinePath { get; }

        public int LogWidth { get; set; }

        public int LogLevel { get; set; }

        /// <summary>
        /// The old installation's data layout is not in the repository, so nothing can be
        /// imported; the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException(nameof(WarehouseDataImporter));
        }
    }
}
