/*
 * Collects the validation messages of an item or group and works out its status from them. Add
 * ignores null messages, AddRange passes each item through Add, and Clear empties the list before
 * a new validation. Status depends on the ValidationStatus values being ordered OK, then
 * PassedWithWarning, then Error, so that Max picks the worst one.
 */
using Fendezo.Muitine.Core.Document.Validation;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Messages of the last validation of a document item or group; the status is the worst of
    /// them.
    /// </summary>
    public class DocumentValidationResults
    {
        private readonly MessagesCollection messages = new MessagesCollection();

        public MessagesCollection Messages => messages;

        public ValidationStatus Status
        {
            get
            {
                // Max throws on an empty sequence, so the empty case returns OK first.
                if (messages.Count == 0)
                    return ValidationStatus.OK;
                return messages.Max(item => item.Status);
            }
        }

        public bool HasErrors => messages.Any(item => item.Status == ValidationStatus.Error);

        /// <summary>
        /// A new collection is built on every read, so adding to it does not change Messages.
        /// </summary>
        public MessagesCollection ErrorMessages => new MessagesCollection(messages.Where(item => item.Status == ValidationStatus.Error));

        public void Add(MuitineMessage message)
        {
            if (message != null)
                messages.Add(message);
        }

        public void AddRange(IEnumerable<MuitineMessage> items)
        {
            // Null entries in items are dropped by Add.
            foreach (var item in items)
                Add(item);
        }

        public void Clear()
        {
            messages.Clear();
        }
    }
}
