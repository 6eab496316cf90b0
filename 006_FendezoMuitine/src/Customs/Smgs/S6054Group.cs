using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S60541 to S60543, created in the constructor from this
    /// group and their property names.
    /// </summary>
    public class S6054Group : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent, so the group has no parent document.
        /// </summary>
        public S6054Group() : this(null)
        {
        }

        public S6054Group(IDocument parent) : base(parent)
        {
            // nameof keeps each item's name equal to its property name, and creation order runs
            // from S60541.
            S60541 = new DocumentItem<string>(this, nameof(S60541));
            S60542 = new DocumentItem<string>(this, nameof(S60542));
            S60543 = new DocumentItem<string>(this, nameof(S60543));
        }

        public DocumentItem<string> S60541 { get; }

        public DocumentItem<string> S60542 { get; }

        public DocumentItem<string> S60543 { get; }
    }
}
