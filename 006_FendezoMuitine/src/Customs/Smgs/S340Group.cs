using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of twelve string items, S33 through S44. Their names do not share the group's
    /// own name, and each is created once in the constructor from this group and its property name.
    /// </summary>
    public class S340Group : DocumentGroup
    {
        /// <summary>
        /// Delegates to the parent overload with null, so a group made this way has no parent
        /// document.
        /// </summary>
        public S340Group() : this(null)
        {
        }

        public S340Group(IDocument parent) : base(parent)
        {
            // The twelve items are created in declared order, S33 first and S44 last. Because the
            // names come from nameof, renaming a property changes its item's name to match.
            S33 = new DocumentItem<string>(this, nameof(S33));
            S34 = new DocumentItem<string>(this, nameof(S34));
            S35 = new DocumentItem<string>(this, nameof(S35));
            S36 = new DocumentItem<string>(this, nameof(S36));
            S37 = new DocumentItem<string>(this, nameof(S37));
            S38 = new DocumentItem<string>(this, nameof(S38));
            S39 = new DocumentItem<string>(this, nameof(S39));
            S40 = new DocumentItem<string>(this, nameof(S40));
            S41 = new DocumentItem<string>(this, nameof(S41));
            S42 = new DocumentItem<string>(this, nameof(S42));
            S43 = new DocumentItem<string>(this, nameof(S43));
            S44 = new DocumentItem<string>(this, nameof(S44));
        }

        /// <summary>
        /// Every property here is get-only and assigned only in the constructor, so the group
        /// always holds the same twelve items.
        /// </summary>
        public DocumentItem<string> S33 { get; }

        public DocumentItem<string> S34 { get; }

        public DocumentItem<string> S35 { get; }

        public DocumentItem<string> S36 { get; }

        public DocumentItem<string> S37 { get; }

        public DocumentItem<string> S38 { get; }

        public DocumentItem<string> S39 { get; }

        public DocumentItem<string> S40 { get; }

        public DocumentItem<string> S41 { get; }

        public DocumentItem<string> S42 { get; }

        public DocumentItem<string> S43 { get; }

        public DocumentItem<string> S44 { get; }
    }
}
