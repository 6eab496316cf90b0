using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of eight S23DDocumentItem items, S23D1 through S23D8, numbered from one. Each
    /// is built in the constructor from this group and its property name, the same way the string
    /// items in the other groups are.
    /// </summary>
    public class S23DGroup : DocumentGroup
    {
        /// <summary>
        /// Delegates with a null parent, leaving the group without a parent document.
        /// </summary>
        public S23DGroup() : this(null)
        {
        }

        public S23DGroup(IDocument parent) : base(parent)
        {
            // Creation follows declared order, S23D1 first; nameof keeps every item name equal to
            // its property name.
            S23D1 = new S23DDocumentItem(this, nameof(S23D1));
            S23D2 = new S23DDocumentItem(this, nameof(S23D2));
            S23D3 = new S23DDocumentItem(this, nameof(S23D3));
            S23D4 = new S23DDocumentItem(this, nameof(S23D4));
            S23D5 = new S23DDocumentItem(this, nameof(S23D5));
            S23D6 = new S23DDocumentItem(this, nameof(S23D6));
            S23D7 = new S23DDocumentItem(this, nameof(S23D7));
            S23D8 = new S23DDocumentItem(this, nameof(S23D8));
        }

        /// <summary>
        /// Read-only properties assigned only in the constructor, so each item is fixed once the
        /// group exists.
        /// </summary>
        public S23DDocumentItem S23D1 { get; }

        public S23DDocumentItem S23D2 { get; }

        public S23DDocumentItem S23D3 { get; }

        public S23DDocumentItem S23D4 { get; }

        public S23DDocumentItem S23D5 { get; }

        public S23DDocumentItem S23D6 { get; }

        public S23DDocumentItem S23D7 { get; }

        public S23DDocumentItem S23D8 { get; }
    }
}
