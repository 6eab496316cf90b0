using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S61541 to S61543, created in the constructor from this
    /// group and their property names.
    /// </summary>
    public class S6154Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S6154Group() : this(null)
        {
        }

        public S6154Group(IDocument parent) : base(parent)
        {
            // Names come from nameof and always match the properties; S61541 is created first.
            S61541 = new DocumentItem<string>(this, nameof(S61541));
            S61542 = new DocumentItem<string>(this, nameof(S61542));
            S61543 = new DocumentItem<string>(this, nameof(S61543));
        }

        public DocumentItem<string> S61541 { get; }

        public DocumentItem<string> S61542 { get; }

        public DocumentItem<string> S61543 { get; }
    }
}
