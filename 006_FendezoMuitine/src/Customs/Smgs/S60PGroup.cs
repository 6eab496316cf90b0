using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S60P1 to S60P3, numbered from one and built in the
    /// constructor with this group.
    /// </summary>
    public class S60PGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S60PGroup() : this(null)
        {
        }

        public S60PGroup(IDocument parent) : base(parent)
        {
            // Each item receives this group and its nameof-derived name.
            S60P1 = new DocumentItem<string>(this, nameof(S60P1));
            S60P2 = new DocumentItem<string>(this, nameof(S60P2));
            S60P3 = new DocumentItem<string>(this, nameof(S60P3));
        }

        public DocumentItem<string> S60P1 { get; }

        public DocumentItem<string> S60P2 { get; }

        public DocumentItem<string> S60P3 { get; }
    }
}
