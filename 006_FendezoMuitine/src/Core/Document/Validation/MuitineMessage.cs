using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Core.Document.Validation
{
    /// <summary>
    /// One validation or logic check message, tied to the document part it is about.
    /// </summary>
    public class MuitineMessage
    {
        public MuitineMessage()
        {
        }

        public MuitineMessage(string text, ValidationStatus status = ValidationStatus.Error, IDocument dataSource = null)
        {
            Text = text;
            Status = status;
            DataSource = dataSource;
        }

        public string Text { get; set; }

        public ValidationStatus Status { get; set; }

        /// <summary>
        /// The field or group the message is about, or null.
        /// </summary>
        public IDocument DataSource { get; set; }

        /// <summary>
        /// The field to put the focus on for this message, when not DataSource itself.
        /// </summary>
        public IDocument FocusField { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
