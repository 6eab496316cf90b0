using System;
using System.Collections.Generic;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// What a run of the EMV system communicator did: the trader log records it updated, the
    /// message it generated, its log and its error.
    /// </summary>
    public class EmvSystemCommunicatorResult
    {
        public bool IsError => Exception != null;

        /// <summary>
        /// The result was shown to the user already.
        /// </summary>
        public bool IsLoaded { get; set; }

        public Exception Exception { get; set; }

        /// <summary>
        /// The log of the run, and the log with every detail.
        /// </summary>
        public string ExecuteLog { get; set; }

        public string FullExecuteLog { get; set; }

        /// <summary>
        /// The message XML the run generated.
        /// </summary>
        public byte[] GeneratedXmlContents { get; set; }

        /// <summary>
        /// The differences found between the generated and the expected XML, or null.
        /// </summary>
        public XmlCompareInfo XmlCompareInfo { get; set; }

        /// <summary>
        /// Trader log records whose messages changed in the run.
        /// </summary>
        public List<TraderLog> LastUpdated { get; set; } = new List<TraderLog>();

        /// <summary>
        /// Trader log records whose declarations must be updated from the log.
        /// </summary>
        public List<TraderLog> MustUpdateDocuments { get; set; } = new List<TraderLog>();

        /// <summary>
        /// The declaration (BD) record the run updated last, or null.
        /// </summary>
        public TraderLog LastUpdatedBd { get; set; }
    }
}
