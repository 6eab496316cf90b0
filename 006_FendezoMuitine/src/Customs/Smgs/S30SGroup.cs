using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of five string items, S30S1 to S30S5, created once in the constructor from
    /// this group and their property names.
    /// </summary>
    public class S30SGroup : DocumentGroup
    {
        /// <summary>
        /// Passes null as the parent, leaving the group without a parent document.
        /// </summary>
        public S30SGroup() : this(null)
        {
        }

        public S30SGroup(IDocument parent) : base(parent)
        {
            // nameof keeps each item's name equal to its property name; creation order runs from
            // S30S1 to S30S5.
            S30S1 = new DocumentItem<string>(this, nameof(S30S1));
            S30S2 = new DocumentItem<string>(this, nameof(S30S2));
            S30S3 = new DocumentItem<string>(this, nameof(S30S3));
            S30S4 = new DocumentItem<string>(this, nameof(S30S4));
            S30S5 = new DocumentItem<string>(this, nameof(S30S5));
        }

        /// <summary>
        /// Get-only, so the item is fixed at construction.
        /// </summary>
        public DocumentItem<string> S30S1 { get; }

        public DocumentItem<string> S30S2 { get; }

        public DocumentItem<string> S30S3 { get; }

        public DocumentItem<string> S30S4 { get; }

        public DocumentItem<string> S30S5 { get; }
    }
}
