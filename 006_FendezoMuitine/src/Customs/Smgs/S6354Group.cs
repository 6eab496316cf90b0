using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S63541 to S63543, created in the constructor from this
    /// group and their property names.
    /// </summary>
    public class S6354Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S6354Group() : this(null)
        {
        }

        public S6354Group(IDocument parent) : base(parent)
        {
            // Names come from nameof and so match the properties; creation starts with S63541.
            S63541 = new DocumentItem<string>(this, nameof(S63541));
            S63542 = new DocumentItem<string>(this, nameof(S63542));
            S63543 = new DocumentItem<string>(this, nameof(S63543));
        }

        public DocumentItem<string> S63541 { get; }

        public DocumentItem<string> S63542 { get; }

        public DocumentItem<string> S63543 { get; }
    }
}
