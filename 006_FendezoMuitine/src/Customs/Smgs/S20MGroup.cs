/*
 * Document group of nine S20DocumentItem items, S20M0 through S20M8. Unlike most groups here it
 * does not use DocumentItem<string>, but each item is still built from this group and its
 * property's name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S20MGroup : DocumentGroup
    {
        /// <summary>
        /// Chains to the parent overload with null, so a group made this way has no parent
        /// document.
        /// </summary>
        public S20MGroup() : this(null)
        {
        }

        public S20MGroup(IDocument parent) : base(parent)
        {
            // The items are created in declared order, S20M0 first. nameof ties each name to its
            // property, so a rename moves the name with it.
            S20M0 = new S20DocumentItem(this, nameof(S20M0));
            S20M1 = new S20DocumentItem(this, nameof(S20M1));
            S20M2 = new S20DocumentItem(this, nameof(S20M2));
            S20M3 = new S20DocumentItem(this, nameof(S20M3));
            S20M4 = new S20DocumentItem(this, nameof(S20M4));
            S20M5 = new S20DocumentItem(this, nameof(S20M5));
            S20M6 = new S20DocumentItem(this, nameof(S20M6));
            S20M7 = new S20DocumentItem(this, nameof(S20M7));
            S20M8 = new S20DocumentItem(this, nameof(S20M8));
        }

        /// <summary>
        /// Get-only and set only in the constructor, so the same nine items stay in place for the
        /// group's lifetime.
        /// </summary>
        public S20DocumentItem S20M0 { get; }

        public S20DocumentItem S20M1 { get; }

        public S20DocumentItem S20M2 { get; }

        public S20DocumentItem S20M3 { get; }

        public S20DocumentItem S20M4 { get; }

        public S20DocumentItem S20M5 { get; }

        public S20DocumentItem S20M6 { get; }

        public S20DocumentItem S20M7 { get; }

        public S20DocumentItem S20M8 { get; }
    }
}
