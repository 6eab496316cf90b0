using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Application.DataDispatcher;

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
        /// No conversion of the warehouses' data is known from the code; the run has nothing to
        /// change.
        /// </summary>
        protected override void RunAction()
        {
        }
    }
}
