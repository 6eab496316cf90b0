/*
 * Document group of six string items, S04P0 through S04P5, all created in the constructor and
 * handed this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S04PGroup : DocumentGroup
    {
        /// <summary>
        /// Passes null as the parent, so a group built this way stands without a parent document.
        /// </summary>
        public S04PGroup() : this(null)
        {
        }

        public S04PGroup(IDocument parent) : base(parent)
        {
            // nameof gives each item the name of its own property, so renaming a property renames
            // its item as well; the items are created in declared order, S04P0 first.
            S04P0 = new DocumentItem<string>(this, nameof(S04P0));
            S04P1 = new DocumentItem<string>(this, nameof(S04P1));
            S04P2 = new DocumentItem<string>(this, nameof(S04P2));
            S04P3 = new DocumentItem<string>(this, nameof(S04P3));
            S04P4 = new DocumentItem<string>(this, nameof(S04P4));
            S04P5 = new DocumentItem<string>(this, nameof(S04P5));
        }

        /// <summary>
        /// The properties are get-only and assigned only in the constructor, so each one keeps a
        /// single item for the group's lifetime.
        /// </summary>
        public DocumentItem<string> S04P0 { get; }

        public DocumentItem<string> S04P1 { get; }

        public DocumentItem<string> S04P2 { get; }

        public DocumentItem<string> S04P3 { get; }

        public DocumentItem<string> S04P4 { get; }

        public DocumentItem<string> S04P5 { get; }
    }
}
