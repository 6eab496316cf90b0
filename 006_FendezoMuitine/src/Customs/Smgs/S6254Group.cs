using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S62541 to S62543, created in the constructor from this
    /// group and their property names.
    /// </summary>
    public class S6254Group : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent, leaving the group without a parent document.
        /// </summary>
        public S6254Group() : this(null)
        {
        }

        public S6254Group(IDocument parent) : base(parent)
        {
            // nameof ties each item name to its property; the items are created in order from
            // S62541.
            S62541 = new DocumentItem<string>(this, nameof(S62541));
            S62542 = new DocumentItem<string>(this, nameof(S62542));
            S62543 = new DocumentItem<string>(this, nameof(S62543));
        }

        public DocumentItem<string> S62541 { get; }

        public DocumentItem<string> S62542 { get; }

        public DocumentItem<string> S62543 { get; }
    }
}
