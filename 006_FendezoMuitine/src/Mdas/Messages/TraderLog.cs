using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// A record of the trader log: one declaration sent to a customs system, with its state and
    /// the messages exchanged for it.
    /// </summary>
    [Table("tradlog1")]
    public class TraderLog : OrmEntityRow
    {
        private List<TraderLogMessages> messagesList;

        /// <summary>
        /// Raised when the record was refreshed from the customs system, so that the declaration
        /// it belongs to can reread its state.
        /// </summary>
        public static event Action<TraderLog> BdDocumentUpdated;

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ilogid { get; set; }

        public string LRN { get; set; }

        public string MRN { get; set; }

        public string cbdidnr { get; set; }

        public string clrnnum { get; set; }

        /// <summary>
        /// The MRN customs gave; trimmed by the lists, so never null, as a new record starts.
        /// </summary>
        public string cmrnnum { get; set; } = "";

        /// <summary>
        /// Letters of the messages that may be sent next (P, A, S, E).
        /// </summary>
        public string cbuttons { get; set; }

        /// <summary>
        /// State text, the state of the last message (E error, W warning) and the first state.
        /// </summary>
        public string cstatus { get; set; }

        public string claststat { get; set; }

        public string corigstat { get; set; }

        /// <summary>
        /// Messages are still awaited for the record; the record is still in work.
        /// </summary>
        public bool lreceive { get; set; }

        public bool lactive { get; set; }

        /// <summary>
        /// When the MRN was given, and the last term.
        /// </summary>
        public DateTime? dmrn { get; set; }

        public DateTime? dlsterm { get; set; }

        /// <summary>
        /// When the last state came, and its name.
        /// </summary>
        public DateTime? tlaststat { get; set; }

        public string clastname { get; set; }

        /// <summary>
        /// Date of the declaration, and the user who sent it.
        /// </summary>
        public DateTime? ddekl { get; set; }

        public string user_code { get; set; }

        /// <summary>
        /// Name of the customs system the record was sent to.
        /// </summary>
        public string extsyst { get; set; }

        [NotMapped]
        public CustomsSystemName ExternalSystem
        {
            get { return Enum.TryParse(extsyst, true, out CustomsSystemName system) ? system : CustomsSystemName.EMV; }
            set { extsyst = value.ToString(); }
        }

        /// <summary>
        /// The messages of the record, read on first use.
        /// </summary>
        [NotMapped]
        public List<TraderLogMessages> MessagesList
        {
            get
            {
                if (messagesList == null)
                    messagesList = ilogid == 0 ? new List<TraderLogMessages>()
                        : CreateList<TraderLogMessages>(MuitineApplication.Environment, new Expression().Eq(nameof(TraderLogMessages.ilogid), ilogid)).ToList();
                return messagesList;
            }
            set { messagesList = value; }
        }

        /// <summary>
        /// The message the declaration was registered by, when known.
        /// </summary>
        [NotMapped]
        public TraderLogMessages iMainMessRecord { get; set; }

        /// <summary>
        /// The last message that tells the state of the record.
        /// </summary>
        [NotMapped]
        public TraderLogMessages StatusMessage { get; private set; }

        public void SetStatusMessage()
        {
            StatusMessage = MessagesList.Where(item => item.Info?.IsStatus == true && !item.IsDeleted)
                .OrderBy(item => item.tmessage).LastOrDefault();
        }

        /// <summary>
        /// Reads the messages anew and finds the state message.
        /// </summary>
        public void FillStatus()
        {
            messagesList = null;
            SetStatusMessage();
        }

        public void PerformNotifyBdDocumentUpdated()
        {
            BdDocumentUpdated?.Invoke(this);
        }

        /// <summary>
        /// Tells the authorised trader's document that its record was refreshed.
        /// </summary>
        public void UpdateAuthorizedTraderDocument()
        {
            FillStatus();
            // The arrivals (IE07) sent under the record's MRN take its state.
            foreach (var arrival in new OrmEntityRow().GetList<TraderRegister.IE07.ie07_1>(MuitineApplication.Environment, new Expression().Eq(nameof(TraderRegister.IE07.ie07_1.cmrn), cmrnnum)).ToList())
            {
                arrival.lsend = true;
                arrival.cntksstat = cstatus;
                arrival.Save();
            }
            PerformNotifyBdDocumentUpdated();
        }
    }
}
