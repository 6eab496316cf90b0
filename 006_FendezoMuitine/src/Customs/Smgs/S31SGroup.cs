using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of five string items, S31S1 to S31S5, built in the constructor with this
    /// group.
    /// </summary>
    public class S31SGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S31SGroup() : this(null)
        {
        }

        public S31SGroup(IDocument parent) : base(parent)
        {
            // Each item gets this group and its own property name through nameof, created in order
            // from S31S1.
            S31S1 = new DocumentItem<string>(this, nameof(S31S1));
            S31S2 = new DocumentItem<string>(this, nameof(S31S2));
            S31S3 = new DocumentItem<string>(this, nameof(S31S3));
            S31S4 = new DocumentItem<string>(this, nameof(S31S4));
            S31S5 = new DocumentItem<string>(this, nameof(S31S5));
        }

        /// <summary>
        /// Read-only; set only by the constructor above.
        /// </summary>
        public DocumentItem<string> S31S1 { get; }

        public DocumentItem<string> S31S2 { get; }

        public DocumentItem<string> S31S3 { get; }

        public DocumentItem<string> S31S4 { get; }

        public DocumentItem<string> S31S5 { get; }
    }
}
