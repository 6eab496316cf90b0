using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S53S1 to S53S3, built in the constructor from this
    /// group and their property names.
    /// </summary>
    public class S53SGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S53SGroup() : this(null)
        {
        }

        public S53SGroup(IDocument parent) : base(parent)
        {
            // Created in declared order from S53S1; nameof keeps names in step with the
            // properties.
            S53S1 = new DocumentItem<string>(this, nameof(S53S1));
            S53S2 = new DocumentItem<string>(this, nameof(S53S2));
            S53S3 = new DocumentItem<string>(this, nameof(S53S3));
        }

        public DocumentItem<string> S53S1 { get; }

        public DocumentItem<string> S53S2 { get; }

        public DocumentItem<string> S53S3 { get; }
    }
}
