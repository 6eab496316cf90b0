using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// A line of a multi-line box that knows whether its control has the focus.
    /// </summary>
    public class S23DDocumentItem : DocumentItem<string>
    {
        public S23DDocumentItem()
        {
        }

        public S23DDocumentItem(IDocument parent, string name) : base(parent, name)
        {
        }

        public bool IsFocus { get; set; }

        public bool IsLastFocus { get; set; }
    }
}
