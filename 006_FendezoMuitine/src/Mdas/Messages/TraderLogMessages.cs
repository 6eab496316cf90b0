using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// A message of a trader log record (sent to or received from the customs), shown as a node
    /// of the message tree.
    /// </summary>
    public class TraderLogMessages : OrmEntityRow, ITreeNode, IQueryViewTreeCollectionItem
    {
        private readonly List<ITreeNode> childNodes = new List<ITreeNode>();

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int imessid { get; set; }

        /// <summary>
        /// The trader log record the message belongs to.
        /// </summary>
        public int ilogid { get; set; }

        /// <summary>
        /// When the message was sent or received.
        /// </summary>
        public DateTime? tmessage { get; set; }

        /// <summary>
        /// Identity of the message in the gateway, and of the message it answers.
        /// </summary>
        public string cmetaid { get; set; }

        public string cmetarel { get; set; }

        /// <summary>
        /// Format of the attachment (file type).
        /// </summary>
        public string cattformat { get; set; }

        /// <summary>
        /// The message file and the attachment file as stored.
        /// </summary>
        public string cfile { get; set; }

        public string cattfile { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsFinal { get; set; }

        [NotMapped]
        public bool EnableMessageDownload { get; set; }

        /// <summary>
        /// Name of the message's class.
        /// </summary>
        public string cmessage { get; set; }

        private CustomsMessageInfo info;

        /// <summary>
        /// What the message is: the registered message class of cmessage; a message of no class (the
        /// EMV gateway's own, kept as it was exchanged) is an EMV message.
        /// </summary>
        [NotMapped]
        public CustomsMessageInfo Info
        {
            get { return info ?? (info = CustomsMessageInfo.Registered.FirstOrDefault(item => item.Type?.Name == cmessage) ?? new CustomsMessageInfo { System = CustomsSystemName.EMV }); }
            set { info = value; }
        }

        /// <summary>
        /// The message read from its file, or null.
        /// </summary>
        [NotMapped]
        public ICustomsMessage CustomsMessage { get; set; }

        /// <summary>
        /// The message this one answers, when it is shown under it.
        /// </summary>
        [NotMapped]
        public TraderLogMessages ResponseToMessage { get; set; }

        [NotMapped]
        public TraderLogMessageFile Storage => string.IsNullOrEmpty(cfile) ? null : new TraderLogMessageFile(cfile);

        [NotMapped]
        public TraderLogMessageFile Attachment => new TraderLogMessageFile(cattfile);

        [NotMapped]
        public string Key => string.IsNullOrEmpty(cmetaid) ? imessid.ToString() : cmetaid;

        private string caption;

        /// <summary>
        /// The message's name in the tree: its kind (cmessage) unless given.
        /// </summary>
        [NotMapped]
        public string Caption { get { return caption ?? cmessage; } set { caption = value; } }

        public IEnumerable<ITreeNode> TreeNodes => childNodes;

        public bool HasChildNodes => childNodes.Count > 0;

        [NotMapped]
        public bool IsChecked { get; set; }

        [NotMapped]
        public bool IsExpanded { get; set; }

        public bool IsSelectable => true;

        public bool CanCheck => CanCheckAction?.Invoke(this) ?? false;

        [NotMapped]
        public Func<object, bool> CanCheckAction { get; set; }

        /// <summary>
        /// Puts an answer under this message.
        /// </summary>
        public void AddResponse(TraderLogMessages response)
        {
            response.ResponseToMessage = this;
            childNodes.Add(response);
        }

        public TreeNodesCollection GetChildNodes()
        {
            var result = new TreeNodesCollection(this);
            foreach (var node in childNodes)
                result.Add(node);
            return result;
        }

        public void ExecuteForEachNode(NodeAction action)
        {
            action?.Invoke(this);
            foreach (var node in childNodes)
                node.ExecuteForEachNode(action);
        }
    }
}
