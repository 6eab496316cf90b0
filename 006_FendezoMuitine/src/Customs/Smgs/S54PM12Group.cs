using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of four string items, S54PM12, S54PM32, S54PM42 and S54PM52, created in the
    /// constructor from this group and their property names.
    /// </summary>
    public class S54PM12Group : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent, leaving the group without a parent document.
        /// </summary>
        public S54PM12Group() : this(null)
        {
        }

        public S54PM12Group(IDocument parent) : base(parent)
        {
            // Created in the order declared; nameof keeps each item name identical to its property
            // name.
            S54PM12 = new DocumentItem<string>(this, nameof(S54PM12));
            S54PM32 = new DocumentItem<string>(this, nameof(S54PM32));
            S54PM42 = new DocumentItem<string>(this, nameof(S54PM42));
            S54PM52 = new DocumentItem<string>(this, nameof(S54PM52));
        }

        public DocumentItem<string> S54PM12 { get; }

        public DocumentItem<string> S54PM32 { get; }

        public DocumentItem<string> S54PM42 { get; }

        public DocumentItem<string> S54PM52 { get; }
    }
}
