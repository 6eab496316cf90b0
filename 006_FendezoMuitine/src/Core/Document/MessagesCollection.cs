/*
 * A list of MuitineMessage that prints as the texts of its messages, one to a line, using the
 * platform newline.
 */
using Fendezo.Muitine.Core.Document.Validation;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
    public class MessagesCollection : List<MuitineMessage>
    {
        public MessagesCollection()
        {
        }

        public MessagesCollection(IEnumerable<MuitineMessage> messages) : base(messages)
        {
        }

        public override string ToString()
        {
            // An empty collection gives an empty string. A message with null Text gives an empty
            // line.
            return string.Join(System.Environment.NewLine, this.Select(item => item.Text));
        }
    }
}
