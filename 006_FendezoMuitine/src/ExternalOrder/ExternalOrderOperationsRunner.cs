using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// Runs an operation of the external order service (CCCloud) for a declaration, a list of
    /// declarations or the documents of an order.
    /// </summary>
    public class ExternalOrderOperationsRunner : SimpleDataTaskRunner
    {
        public ExternalOrderOperationsRunner(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        /// <summary>
        /// Raised when the PIN must be corrected before the operation goes on; Cancel stops it.
        /// </summary>
        public event Action<ExternalOrderOperationsRunner, CancelEventArgs> AssignPINformCaller;

        public ExternalOrderOperationMode Mode { get; set; }

        public ExternalOrderDescriptor Source { get; set; }

        public BDDocument Document { get; set; }

        public IEnumerable<string> BdIdentities { get; set; }

        public IEnumerable<ExternalOrderDocument> LrnList { get; set; }

        /// <summary>
        /// Folder the service's answers are imported into.
        /// </summary>
        public string ImportDirectory { get; set; }

        public FoxCommunicatorCommandDescriptor CommandDescriptor { get; set; }

        /// <summary>
        /// The calls of the external order service are not in the repository, so no operation
        /// can be run; the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException($"{nameof(ExternalOrderOperationsRunner)}.{Mode}");
        }
    }
}
