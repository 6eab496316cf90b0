using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of nine string items, S91Z1 through S91Z9, numbered from one. All nine are
    /// created once in the constructor, each from this group and the name of the property that
    /// holds it.
    /// </summary>
    public class S91ZGroup : DocumentGroup
    {
        /// <summary>
        /// Delegates to the parent overload with null, so a group built this way has no parent
        /// document.
        /// </summary>
        public S91ZGroup() : this(null)
        {
        }

        public S91ZGroup(IDocument parent) : base(parent)
        {
            // Creation runs in declared order, S91Z1 first and S91Z9 last. nameof means that
            // renaming a property also renames its item, so the two cannot drift apart.
            S91Z1 = new DocumentItem<string>(this, nameof(S91Z1));
            S91Z2 = new DocumentItem<string>(this, nameof(S91Z2));
            S91Z3 = new DocumentItem<string>(this, nameof(S91Z3));
            S91Z4 = new DocumentItem<string>(this, nameof(S91Z4));
            S91Z5 = new DocumentItem<string>(this, nameof(S91Z5));
            S91Z6 = new DocumentItem<string>(this, nameof(S91Z6));
            S91Z7 = new DocumentItem<string>(this, nameof(S91Z7));
            S91Z8 = new DocumentItem<string>(this, nameof(S91Z8));
            S91Z9 = new DocumentItem<string>(this, nameof(S91Z9));
        }

        /// <summary>
        /// All nine properties are read-only and assigned only in the constructor, so the group
        /// never swaps an item for another after it is built.
        /// </summary>
        public DocumentItem<string> S91Z1 { get; }

        public DocumentItem<string> S91Z2 { get; }

        public DocumentItem<string> S91Z3 { get; }

        public DocumentItem<string> S91Z4 { get; }

        public DocumentItem<string> S91Z5 { get; }

        public DocumentItem<string> S91Z6 { get; }

        public DocumentItem<string> S91Z7 { get; }

        public DocumentItem<string> S91Z8 { get; }

        public DocumentItem<string> S91Z9 { get; }
    }
}
