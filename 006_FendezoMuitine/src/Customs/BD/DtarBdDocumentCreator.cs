using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Dtar;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Makes or updates the declarations (BD) of a DTAR shipment, as Mode says.
    /// </summary>
    public class DtarBdDocumentCreator : SimpleDataTaskRunner
    {
        public DtarBdDocumentCreator(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        public DtarBdDocumentCreator(ApplicationEnvironmentCore environment, ILogger logger)
            : base(environment)
        {
            Logger = logger;
        }

        public DtarHead Source { get; set; }

        public DtarBdDocumentCreatorMode Mode { get; set; }

        /// <summary>
        /// The declarations already open for the shipment.
        /// </summary>
        public IEnumerable<BDDocument> Bd { get; set; }

        /// <summary>
        /// Sequence numbers of the shipment's declarations to make (OneDocument, NewByOldDocument).
        /// </summary>
        public List<int> DeclarationsList { get; set; }

        public bool IsCompleted { get; set; }

        /// <summary>
        /// How the goods lines of a shipment become a declaration's fields is not in the
        /// repository, so no declaration can be made; the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            IsCompleted = false;
            throw new NotSupportedException($"{nameof(DtarBdDocumentCreator)}.{Mode}");
        }
    }
}
