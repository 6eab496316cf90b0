using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Document.Validation;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Core.Controls
{
    /// <summary>
    /// The logic check of a document found errors or warnings.
    /// </summary>
    public class LogicValidationException : Exception
    {
        public LogicValidationException(MuitineDocumentHead headDocument, IEnumerable<MuitineMessage> messages)
            : base(string.Join(Environment.NewLine, (messages ?? Enumerable.Empty<MuitineMessage>()).Select(item => item.Text)))
        {
            HeadDocument = headDocument;
            Messages = new MessagesCollection(messages ?? Enumerable.Empty<MuitineMessage>());
        }

        public MuitineDocumentHead HeadDocument { get; }

        public MessagesCollection Messages { get; }

        /// <summary>
        /// No message is an error.
        /// </summary>
        public bool OnlyWarnings => Messages.All(item => item.Status != ValidationStatus.Error);

        /// <summary>
        /// The messages as markdown: a heading, then the errors and the warnings as lists.
        /// </summary>
        public string ToMarkup()
        {
            var result = new StringBuilder();
            result.AppendLine("# " + Lang.GetString("LoginesKontrolesKlaidos"));
            result.AppendLine();
            foreach (var message in Messages.Where(item => item.Status == ValidationStatus.Error))
                result.AppendLine("- **" + message.Text + "**");
            foreach (var message in Messages.Where(item => item.Status != ValidationStatus.Error))
                result.AppendLine("- " + message.Text);
            return result.ToString();
        }
    }
}
