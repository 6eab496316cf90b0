using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of five string items, S54PM11, S54PM21, S54PM22, S54PM31 and S54PM51, whose
    /// numbers are not consecutive, each built in the constructor with this group.
    /// </summary>
    public class S54PM11Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S54PM11Group() : this(null)
        {
        }

        public S54PM11Group(IDocument parent) : base(parent)
        {
            S54PM11 = new DocumentItem<string>(this, nameof(S54PM11));
            // S54PM21 is also a property name in S54PM21Group, but the item created here is a
            // separate object that belongs to this group.
            S54PM21 = new DocumentItem<string>(this, nameof(S54PM21));
            S54PM22 = new DocumentItem<string>(this, nameof(S54PM22));
            S54PM31 = new DocumentItem<string>(this, nameof(S54PM31));
            S54PM51 = new DocumentItem<string>(this, nameof(S54PM51));
        }

        public DocumentItem<string> S54PM11 { get; }

        public DocumentItem<string> S54PM21 { get; }

        public DocumentItem<string> S54PM22 { get; }

        public DocumentItem<string> S54PM31 { get; }

        public DocumentItem<string> S54PM51 { get; }
    }
}
