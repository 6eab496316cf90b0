using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of five string items, S28K1 to S28K5, created in the constructor from this
    /// group and their property names.
    /// </summary>
    public class S28KGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so a group made this way has no parent document.
        /// </summary>
        public S28KGroup() : this(null)
        {
        }

        public S28KGroup(IDocument parent) : base(parent)
        {
            // Created in declared order from S28K1; nameof keeps each item name matched to its
            // property, even after a rename.
            S28K1 = new DocumentItem<string>(this, nameof(S28K1));
            S28K2 = new DocumentItem<string>(this, nameof(S28K2));
            S28K3 = new DocumentItem<string>(this, nameof(S28K3));
            S28K4 = new DocumentItem<string>(this, nameof(S28K4));
            S28K5 = new DocumentItem<string>(this, nameof(S28K5));
        }

        /// <summary>
        /// Assigned only in the constructor and read-only afterwards.
        /// </summary>
        public DocumentItem<string> S28K1 { get; }

        public DocumentItem<string> S28K2 { get; }

        public DocumentItem<string> S28K3 { get; }

        public DocumentItem<string> S28K4 { get; }

        public DocumentItem<string> S28K5 { get; }
    }
}
