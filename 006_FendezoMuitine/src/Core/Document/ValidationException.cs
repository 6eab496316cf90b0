using System;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Carries validation messages to a control (SetError) or up to the caller.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(MessagesCollection messages) : base(messages?.ToString())
        {
            Messages = messages ?? new MessagesCollection();
        }

        public ValidationException(string message) : base(message)
        {
            Messages = new MessagesCollection { new Validation.MuitineMessage(message) };
        }

        public MessagesCollection Messages { get; }
    }
}
