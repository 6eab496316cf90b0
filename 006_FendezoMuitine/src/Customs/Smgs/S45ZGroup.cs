using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of four string items, S45Z1 to S45Z4, created in the constructor with this
    /// group and their property names.
    /// </summary>
    public class S45ZGroup : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent, so the group has no parent document.
        /// </summary>
        public S45ZGroup() : this(null)
        {
        }

        public S45ZGroup(IDocument parent) : base(parent)
        {
            // nameof ties each item name to its property; the items are created in order from
            // S45Z1.
            S45Z1 = new DocumentItem<string>(this, nameof(S45Z1));
            S45Z2 = new DocumentItem<string>(this, nameof(S45Z2));
            S45Z3 = new DocumentItem<string>(this, nameof(S45Z3));
            S45Z4 = new DocumentItem<string>(this, nameof(S45Z4));
        }

        public DocumentItem<string> S45Z1 { get; }

        public DocumentItem<string> S45Z2 { get; }

        public DocumentItem<string> S45Z3 { get; }

        public DocumentItem<string> S45Z4 { get; }
    }
}
