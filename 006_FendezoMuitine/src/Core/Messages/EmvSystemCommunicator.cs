using System;
using System.Collections.Generic;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Sends a document as a customs message through the EMV gateway, or reads the gateway's new
    /// messages, as Mode says; the outcome is in Result.
    /// </summary>
    public class EmvSystemCommunicator : SimpleDataTaskRunner
    {
        public EmvSystemCommunicator() : base(MuitineApplication.Environment, false)
        {
        }

        public EmvSystemCommunicatorCaller Caller { get; set; }

        public TraderApplicationMode Mode { get; set; }

        /// <summary>
        /// The document the message is made from.
        /// </summary>
        public object Source { get; set; }

        /// <summary>
        /// The message class to send the document as.
        /// </summary>
        public Type TargetType { get; set; }

        /// <summary>
        /// Narrows the messages read from the gateway.
        /// </summary>
        public TraderMessagesFilter Filter { get; set; }

        /// <summary>
        /// The file or folder the run writes to (a message saved as XML, an export).
        /// </summary>
        public string FileName { get; set; }

        public object AdditionalData { get; set; }

        /// <summary>
        /// The kind of the documents the run is for.
        /// </summary>
        public MuitineDocumentType DocumentType { get; set; }

        public EmvSystemCommunicatorResult Result { get; private set; } = new EmvSystemCommunicatorResult();

        /// <summary>
        /// The connections of the group of systems: the gateway's own, NTKS and MDAS, each with its
        /// (not yet read) settings.
        /// </summary>
        public IEnumerable<TraderApplicationRunner> GetCommunicators(EmvSystems systems)
        {
            yield return new TraderApplicationRunner(CustomsSystemName.EMV, new EmvParameters());
            yield return new TraderApplicationRunner(CustomsSystemName.NTKS, new NtksParameters());
            yield return new TraderApplicationRunner(CustomsSystemName.MDAS, new MdasParameters());
        }

        /// <summary>
        /// The gateway's message exchange (its message formats and addresses) is not part of the
        /// repository, so the run ends with that error in Result.
        /// </summary>
        protected override void RunAction()
        {
            Result = new EmvSystemCommunicatorResult();
            LogHeader(Lang.GetString("AtnaujintiPranesimuBukle"));
            Result.Exception = new NotSupportedException(Lang.GetString("EmvGatewayExchangeIsNotAvailable"));
            Result.ExecuteLog = Result.Exception.Message;
            Result.FullExecuteLog = Result.ExecuteLog;
            LogMessage(Result.Exception.Message, true);
        }
    }
}
