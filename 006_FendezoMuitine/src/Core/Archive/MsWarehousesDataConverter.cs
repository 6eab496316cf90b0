using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Application.DataDispatcher;
using Fendezo.Muitine.Warehouse;
using System;

namespace Fendezo.Muitine.Core.Archive
{
    /// <summary>
    /// Brings the warehouses' data up to the program's version (Mode MustUpdate) after the
    /// program connects; DisableOnStartup keeps it from running then.
    /// </summary>
    public class MsWarehousesDataConverter : ModuleDataDispatcher
    {
        public MsWarehousesDataConverter(ApplicationEnvironmentCore environment) : base(environment)
        {
        }

        public static bool DisableOnStartup { get; set; }

        /// <summary>
        /// The warehouses' tables that an earlier version made take the columns the program's
        /// version has added to them.
        /// </summary>
        protected override void RunAction()
        {
            var types = new[] { typeof(MsWarehouses), typeof(MsStorageHead), typeof(MsStorageDetail), typeof(MsStorageDocuments), typeof(MsReleaseHead), typeof(MsReleaseDetail) };
            LogHeader(nameof(MsWarehousesDataConverter));
            for (int i = 0; i < types.Length; i++)
            {
                if (IsCancellationRequested)
                    throw new OperationCanceledException();
                LogBegin(types[i].Name.PadRight(Math.Max(0, LogWidth - 20)), i * 100m / types.Length);
                var added = Environment.Database.AddMissingColumns(types[i]);
                if (LogLevel > 0 && added.Count > 0)
                    LogMessage(types[i].Name + ": " + string.Join(", ", added));
                LogEnd(added.Count.ToString());
            }
        }
    }
}
