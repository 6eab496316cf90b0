using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of five items, S741 to S745. Unlike the string groups, these items are typed
    /// as decimal, and each is built in the constructor from this group and its property name.
    /// </summary>
    public class S74Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so a group made this way has no parent document.
        /// </summary>
        public S74Group() : this(null)
        {
        }

        public S74Group(IDocument parent) : base(parent)
        {
            // The items are created in declared order from S741, and nameof keeps each name equal
            // to its property name.
            S741 = new DocumentItem<decimal>(this, nameof(S741));
            S742 = new DocumentItem<decimal>(this, nameof(S742));
            S743 = new DocumentItem<decimal>(this, nameof(S743));
            S744 = new DocumentItem<decimal>(this, nameof(S744));
            S745 = new DocumentItem<decimal>(this, nameof(S745));
        }

        /// <summary>
        /// Get-only and set only in the constructor, so each decimal item stays the same object for
        /// the group's lifetime.
        /// </summary>
        public DocumentItem<decimal> S741 { get; }

        public DocumentItem<decimal> S742 { get; }

        public DocumentItem<decimal> S743 { get; }

        public DocumentItem<decimal> S744 { get; }

        public DocumentItem<decimal> S745 { get; }
    }
}
