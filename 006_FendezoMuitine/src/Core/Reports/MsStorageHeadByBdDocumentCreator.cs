using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse;
using Microsoft.Extensions.Logging;
using System;

namespace Fendezo.Muitine.Core.Reports
{
    /// <summary>
    /// Makes or synchronizes a stored consignment from the declaration (BD) it came in by.
    /// </summary>
    public class MsStorageHeadByBdDocumentCreator : SimpleDataTaskRunner
    {
        public MsStorageHeadByBdDocumentCreator(ApplicationEnvironmentCore environment, ILogger logger)
            : base(environment)
        {
            Logger = logger;
        }

        public MsHead MsHead { get; set; }

        public BDDocument Bd { get; set; }

        public MsHeadByBdDocumentMode Mode { get; set; }

        /// <summary>
        /// How a declaration's goods become warehouse goods lines is not in the repository, so
        /// nothing can be made; the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException($"{nameof(MsStorageHeadByBdDocumentCreator)}.{Mode}");
        }
    }
}
