using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of five string items, S29A1 to S29A5, each built in the constructor with this
    /// group.
    /// </summary>
    public class S29AGroup : DocumentGroup
    {
        /// <summary>
        /// Delegates with a null parent, so no parent document is set.
        /// </summary>
        public S29AGroup() : this(null)
        {
        }

        public S29AGroup(IDocument parent) : base(parent)
        {
            // The items are handed this group and their nameof-derived names, created in order
            // from S29A1.
            S29A1 = new DocumentItem<string>(this, nameof(S29A1));
            S29A2 = new DocumentItem<string>(this, nameof(S29A2));
            S29A3 = new DocumentItem<string>(this, nameof(S29A3));
            S29A4 = new DocumentItem<string>(this, nameof(S29A4));
            S29A5 = new DocumentItem<string>(this, nameof(S29A5));
        }

        /// <summary>
        /// Read-only; the same item is returned for the group's whole lifetime.
        /// </summary>
        public DocumentItem<string> S29A1 { get; }

        public DocumentItem<string> S29A2 { get; }

        public DocumentItem<string> S29A3 { get; }

        public DocumentItem<string> S29A4 { get; }

        public DocumentItem<string> S29A5 { get; }
    }
}
