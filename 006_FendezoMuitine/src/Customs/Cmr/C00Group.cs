/*
 * Groups the C00 fields of the Cmr document: five text items and three nested subgroups, all owned
 * by this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C00Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent so a group without a parent still builds all its items.
        /// </summary>
        public C00Group() : this(null)
        {
        }

        public C00Group(IDocument parent) : base(parent)
        {
            C00_1 = new DocumentItem<string>(this, nameof(C00_1));
            C00_2 = new DocumentItem<string>(this, nameof(C00_2));
            C00_3 = new DocumentItem<string>(this, nameof(C00_3));
            // Subgroups take only this group as owner and no name, whereas each item is given its
            // property name through nameof.
            C00_11 = new C00_11Group(this);
            C00_12 = new DocumentItem<string>(this, nameof(C00_12));
            C00_13 = new DocumentItem<string>(this, nameof(C00_13));
            C00_14 = new C00_14Group(this);
            C00_16 = new C00_16Group(this);
        }

        public DocumentItem<string> C00_1 { get; }

        public DocumentItem<string> C00_2 { get; }

        public DocumentItem<string> C00_3 { get; }

        public C00_11Group C00_11 { get; }

        public DocumentItem<string> C00_12 { get; }

        public DocumentItem<string> C00_13 { get; }

        public C00_14Group C00_14 { get; }

        public C00_16Group C00_16 { get; }
    }
}
