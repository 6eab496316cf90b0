using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Core.Archive
{
    /// <summary>
    /// Runs an operation with the SVS warehouse system (sending a declaration) through a client of
    /// the factory.
    /// </summary>
    public class SvsOperationsRunner : SimpleDataTaskRunner
    {
        private readonly ISvsClientFactory factory;

        public SvsOperationsRunner(ISvsClientFactory factory)
            : base(MuitineApplication.Environment)
        {
            this.factory = factory;
        }

        public SvsOperation Operation { get; set; }

        public BDDocument Document { get; set; }

        /// <summary>
        /// The kind of SVS document the declaration is sent as.
        /// </summary>
        public string SvsDocumentKind { get; set; }

        /// <summary>
        /// The SVS client's calls are not in the repository (ISvsClientFactory has none), so no
        /// operation can be run; the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException($"{nameof(SvsOperationsRunner)}.{Operation}");
        }
    }
}
