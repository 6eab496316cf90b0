/*
 * Document group of four string items, S26Z1 to S26Z4, numbered from one and created in the
 * constructor.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S26ZGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S26ZGroup() : this(null)
        {
        }

        public S26ZGroup(IDocument parent) : base(parent)
        {
            // Each item gets this group and, through nameof, its own property name, so renaming a
            // property renames the item.
            S26Z1 = new DocumentItem<string>(this, nameof(S26Z1));
            S26Z2 = new DocumentItem<string>(this, nameof(S26Z2));
            S26Z3 = new DocumentItem<string>(this, nameof(S26Z3));
            S26Z4 = new DocumentItem<string>(this, nameof(S26Z4));
        }

        public DocumentItem<string> S26Z1 { get; }

        public DocumentItem<string> S26Z2 { get; }

        public DocumentItem<string> S26Z3 { get; }

        public DocumentItem<string> S26Z4 { get; }
    }
}
