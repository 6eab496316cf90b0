using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document.Validation;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// One row of a document's logic check error list.
    /// </summary>
    public class BdErrorItem : OrmEntityRowCore
    {
        public BdErrorItem()
        {
        }

        public BdErrorItem(MuitineMessage errorMessage)
        {
            ErrorMessage = errorMessage;
            // The row names the box the message is about.
            var box = errorMessage?.DataSource?.Name;
            Message = string.IsNullOrEmpty(box) ? errorMessage?.Text : box + ": " + errorMessage.Text;
        }

        public string Message { get; set; }

        /// <summary>
        /// The row is highlighted in the error list.
        /// </summary>
        public bool Marked { get; set; }

        /// <summary>
        /// The check's message, with the field it is about.
        /// </summary>
        public MuitineMessage ErrorMessage { get; set; }
    }
}
