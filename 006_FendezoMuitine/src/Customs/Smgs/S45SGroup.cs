using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of four string items, S45S1 to S45S4, created in the constructor with this
    /// group and their property names.
    /// </summary>
    public class S45SGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S45SGroup() : this(null)
        {
        }

        public S45SGroup(IDocument parent) : base(parent)
        {
            // The names come from nameof and always match the properties; creation order runs from
            // S45S1.
            S45S1 = new DocumentItem<string>(this, nameof(S45S1));
            S45S2 = new DocumentItem<string>(this, nameof(S45S2));
            S45S3 = new DocumentItem<string>(this, nameof(S45S3));
            S45S4 = new DocumentItem<string>(this, nameof(S45S4));
        }

        public DocumentItem<string> S45S1 { get; }

        public DocumentItem<string> S45S2 { get; }

        public DocumentItem<string> S45S3 { get; }

        public DocumentItem<string> S45S4 { get; }
    }
}
